/// <summary>
/// Movement state of the stage's mouse. Idle comes first, so a mouse that has not moved yet is
/// neither walking nor running.
/// </summary>
public enum PlayerState
{
    Idle = 0,
    Walk = 1,
    Run = 2,
}
