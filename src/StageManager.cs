/// <summary>
/// Keeps what last called on the stage: the mouse reaching its goal, eating meat, or a failure that
/// a stage object reports.
/// </summary>
public class StageManager
{
    public enum CallType
    {
        None,
        GetMouse,
        EatMeat,
        Failure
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

    public void OnFailure()
    {
        StageCallType = CallType.Failure;
    }
}
