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
    /// Not serialized: the socket the dryer is plugged into while it runs.
    /// </summary>
    private PlugSocket socket;
    /// <summary>
    /// Records that the dryer has reached its end state, separate from connection.
    /// </summary>
    private bool isEnd;

    public override void Init()
    {
        base.Init();
        propeller.enabled = false;
        isEnd = false;
    }

    /// <summary>
    /// Powered, the dryer spins and smokes; once it has ended it stays dead.
    /// </summary>
    public override void OnConnected()
    {
        base.OnConnected();
        if (isEnd)
            return;
        socket = Plug.ConnectingSocket;
        propeller.enabled = true;
        foreach (var smoke in smokeParticles)
            smoke.Play();
    }

    /// <summary>
    /// The first time its plug is pulled out of the socket the dryer sparks and blows up: its end
    /// state.
    /// </summary>
    public override void OnDisconnected()
    {
        base.OnDisconnected();
        if (isEnd)
            return;
        isEnd = true;
        socket = null;
        propeller.enabled = false;
        foreach (var smoke in smokeParticles)
            smoke.Stop();
        thunderParticle.Play();
        explosionParticle.Play();
    }
}
