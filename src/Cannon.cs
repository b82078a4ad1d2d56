using System.Collections;
using DG.Tweening;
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

    /// <summary>
    /// Seconds between two shots while powered.
    /// </summary>
    private const float interval = 1f;

    private void Start()
    {
        nozzleParent = nozzle.parent;
    }

    public override void Init()
    {
        base.Init();
        isStop = true;
    }

    public override void OnConnected()
    {
        base.OnConnected();
        isStop = false;
        cannonAnimator.SetBool("isFire", true);
        StartCoroutine(Fire());
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        isStop = true;
        StopAllCoroutines();
        cannonAnimator.SetBool("isFire", false);
    }

    /// <summary>
    /// Fires a bullet from the nozzle along its forward, then again each interval until stopped;
    /// the barrel kicks back at each shot.
    /// </summary>
    private IEnumerator Fire()
    {
        while (!isStop)
        {
            var bullet = Instantiate(bulletPrefab, nozzle.position, nozzle.rotation, nozzleParent);
            bullet.AddForce(nozzle.forward * power, ForceMode.Impulse);
            visualTransform.DOLocalMove(-Vector3.forward * 0.2f, 0.1f).SetRelative().SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(interval);
        }
    }
}
