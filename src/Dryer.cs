using UnityEngine;

public class Dryer : NoBatteryObject
{
    [SerializeField]
    private RotateTransform propeller;
    [SerializeField]
    private ParticleSystem[] smokeParticles;
    [SerializeField]
    private ParticleSystem thunderParticle;
    [SerializeField]
    private ParticleSystem explosionParticle;
    /// <summary>
    /// Not serialized, so this socket reference is never set from the inspector.
    /// </summary>
    private PlugSocket socket;
    /// <summary>
    /// Records that the dryer has reached its end state, separate from connection.
    /// </summary>
    private bool isEnd;

    public override void Init()
    {
    }

    public override void OnConnected()
    {
    }

    public override void OnDisconnected()
    {
    }
}
