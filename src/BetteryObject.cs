/// <summary>
/// Battery gadget. Batteries chain through prev/next; only a battery that is powering lets
/// ordinary plugs into its sockets.
/// </summary>
public class BetteryObject : NoBatteryObject
{
    public NoBatteryObject prevBatteryObj;
    public NoBatteryObject nextBatteryObj;

    public bool IsPowering { get; set; }

    private void Awake()
    {
        IsBattery = true;
    }

    /// <summary>
    /// Stops this battery supplying power.
    /// </summary>
    public void DisConnect()
    {
        IsPowering = false;
    }
}
