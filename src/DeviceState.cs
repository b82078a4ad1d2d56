/// <summary>
/// How a plug's pin is shown: a normal pin, or one married to its socket.
/// </summary>
public enum DeviceState
{
    NONE = 0,
    NORMAL = 1,
    MARRIED = 2,
}
