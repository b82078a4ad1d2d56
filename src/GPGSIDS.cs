/// <summary>
/// The Google Play Games ids of the game's achievements. The plugin writes this class from the
/// console's resources; these ids are placeholders.
/// </summary>
public static class GPGSIDS
{
    public const string achievement_challenge = "achievement_challenge";
    public const string achievement_challenge_clear = "achievement_challenge_clear";
    public const string achievement_rescue = "achievement_rescue";
}
