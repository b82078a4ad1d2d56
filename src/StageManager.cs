/// <summary>
/// Keeps what last called on the stage: the mouse reaching its goal, or eating meat.
/// </summary>
public class StageManager
{
    public enum CallType
    {
        None,
        GetMouse,
        EatMeat
    }

    public static StageManager Current { get; } = new StageManager();

    public CallType StageCallType { get; set; }

    /// <summary>
    /// Forgets the last call, as when a stage starts over.
    /// </summary>
    public void Init()
    {
        StageCallType = CallType.None;
    }

    public void OnEatMeat()
    {
        StageCallType = CallType.EatMeat;
    }
}
