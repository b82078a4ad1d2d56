/// <summary>
/// Alarm gadget: a plug of it, or a socket on it, connects without powering anything.
/// </summary>
public class AlarmBlock : NoBatteryObject
{
}
