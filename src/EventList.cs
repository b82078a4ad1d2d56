/// <summary>
/// The game's analytics events: each one's name (its id in the Adjust event list) and parameter name.
/// </summary>
public static class EventList
{
    /// <summary>
    /// Each nested class is one event: adjust holds the event's name, and each parameter_ constant
    /// names one of its parameters.
    /// </summary>
    public static class SkipStage
    {
        public const string adjust = "skip_stage";
        public const string parameter_Stage = "stage";
    }

    /// <summary>
    /// Like SkipStage, PlayAgain reports the stage under the parameter "stage".
    /// </summary>
    public static class PlayAgain
    {
        public const string adjust = "play_again";
        public const string parameter_Stage = "stage";
    }

    /// <summary>
    /// The triple-time start and end events carry no parameter.
    /// </summary>
    public static class StartTripleTime
    {
        public const string adjust = "start_triple_time";
    }

    public static class EndTripleTime
    {
        public const string adjust = "end_triple_time";
    }

    /// <summary>
    /// The three challenge events share the parameter "name".
    /// </summary>
    public static class StartChallenge
    {
        public const string adjust = "start_challenge";
        public const string parameter_Name = "name";
    }

    public static class ChallengeFailed
    {
        public const string adjust = "challenge_failed";
        public const string parameter_Name = "name";
    }

    public static class ChallengeClear
    {
        public const string adjust = "challenge_clear";
        public const string parameter_Name = "name";
    }

    /// <summary>
    /// SpinAgain reports a count under the parameter "count".
    /// </summary>
    public static class SpinAgain
    {
        public const string adjust = "spin_again";
        public const string parameter_Count = "count";
    }
}
