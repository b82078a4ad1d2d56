using UnityEngine;

/// <summary>
/// Powered device with no battery; its behaviour follows the connect and disconnect overrides.
/// </summary>
public class Blender : NoBatteryObject
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Transform weight;
    [SerializeField]
    private ParticleSystem particle;
    private DG.Tweening.Tweener tweener;
    /// <summary>
    /// Upper bound for currentAnimTime; the constant cannot be changed from the inspector.
    /// </summary>
    private const float maxAnimTime = 0.75f;
    private float currentAnimTime;
    private SolroTix.SoundEffect sound;
    /// <summary>
    /// Tracks whether blending has happened, separately from the connected state.
    /// </summary>
    private bool isBlended;

    private void OnEnable()
    {
    }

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
