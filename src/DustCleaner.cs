/*
 * Each frame, finds dust within a sphere around the cleaner and reports itself to it, and plays
 * scale changes. Every public ChangeScale overload stores a start and end scale and goes through
 * StartScaling. StartScaling runs one coroutine that feeds a rate to the private ChangeScale,
 * which lerps between the stored scales along a curve.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class DustCleaner : MonoBehaviour
{
    [SerializeField]
    private float rayRadius;
    public System.Action<Collision> OnCollided;
    private Vector3 defaultScale;
    [SerializeField]
    protected AnimationCurve scaleCurve;
    private Vector3 startScale;
    private Vector3 endScale;
    private Coroutine scaleCor;

    public Rigidbody Body { get; private set; }

    private void Awake()
    {
        Body = GetComponent<Rigidbody>();
        defaultScale = transform.localScale;
    }

    /// <summary>
    /// Sucks in the dust within rayRadius.
    /// </summary>
    private void Update()
    {
        // Dust is found through any collider on it or its children, so a dust with several
        // colliders in the sphere gets Sucked once per collider each frame.
        foreach (var col in Physics.OverlapSphere(transform.position, rayRadius))
        {
            var dust = col.GetComponentInParent<Dust>();
            if (dust != null)
                dust.Sucked(this);
        }
    }

    /// <summary>
    /// A piece of dust went in: the cleaner swells a little and settles back.
    /// </summary>
    public void OnSucked()
    {
        // Jumps to 1.2 times the resting scale and eases back, so a default of 1 goes 1.2 to 1
        // over 0.3 seconds along scaleCurve.
        ChangeScale(defaultScale * 1.2f, defaultScale, 0.3f);
    }

    private void OnCollisionEnter(Collision col)
    {
        OnCollided?.Invoke(col);
    }

    public Vector3 MyScale
    {
        get
        {
            return transform.localScale;
        }
        protected set
        {
            transform.localScale = value;
        }
    }

    private void ChangeScale(AnimationCurve animationCurve, float currentRate)
    {
        // Unclamped, so a curve that goes past 0 or 1 overshoots the start or end scale.
        MyScale = Vector3.LerpUnclamped(startScale, endScale, animationCurve.Evaluate(currentRate));
    }

    public void ChangeScale(Vector3 idealScale)
    {
        // Passes a duration of zero and starts from the current scale.
        ChangeScale(idealScale, 0f);
    }

    public void ChangeScale(Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
        ChangeScale(MyScale, idealScale, duration, onFinish);
    }

    public void ChangeScale(Vector3 startScale, Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
        this.startScale = startScale;
        StartScaling(scaleCurve, idealScale, duration, onFinish);
    }

    /// <summary>
    /// Uses the given curve instead of scaleCurve and starts from the current scale.
    /// </summary>
    public void ChangeScale(AnimationCurve animationCurve, Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
        startScale = MyScale;
        StartScaling(animationCurve, idealScale, duration, onFinish);
    }

    // A new change replaces the running one.
    private void StartScaling(AnimationCurve animationCurve, Vector3 idealScale, float duration, System.Action onFinish)
    {
        endScale = idealScale;
        // The stopped change never reaches its finish callback.
        if (scaleCor != null)
            StopCoroutine(scaleCor);
        scaleCor = StartCoroutine(Dralavel.CorUtil.ChangeValue(rate => ChangeScale(animationCurve, rate), duration, () =>
        {
            // The handle is cleared before onFinish, so a change started inside onFinish keeps its
            // own handle.
            scaleCor = null;
            onFinish?.Invoke();
        }));
    }
}
