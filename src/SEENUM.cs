/// <summary>
/// Sound effects played through AudioManager's static calls.
/// </summary>
public enum SEENUM
{
    Opendoor,
    StrongHit
}
