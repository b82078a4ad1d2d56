using System.Collections.Generic;
using UnityEngine;

public class Fan : NoBatteryObject
{
    [SerializeField]
    protected RotateTransform propeller;
    /// <summary>
    /// Rigidbodies kept in a list so each paper can be handled as its own physics body.
    /// </summary>
    private List<Rigidbody> papers;
    protected SolroTix.SoundEffect sound;

    public override void Init()
    {
    }

    /// <summary>
    /// Runs when the component is disabled, separately from disconnection.
    /// </summary>
    private void OnDisable()
    {
    }

    public override void OnConnected()
    {
    }

    public override void OnDisconnected()
    {
    }
}
