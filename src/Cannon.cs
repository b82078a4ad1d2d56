using UnityEngine;

public class Cannon : NoBatteryObject
{
    [SerializeField]
    private Rigidbody bulletPrefab;
    [SerializeField]
    private Transform nozzle;
    [SerializeField]
    private Transform visualTransform;
    [SerializeField]
    private float power;
    /// <summary>
    /// Kept apart from the serialized nozzle field so the nozzle's parent can be referenced
    /// directly.
    /// </summary>
    private Transform nozzleParent;
    /// <summary>
    /// Flag separate from the connection overrides, so stopping is tracked on its own.
    /// </summary>
    private bool isStop;
    [SerializeField]
    private Animator cannonAnimator;

    private void Start()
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
