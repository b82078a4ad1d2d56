using System.Runtime.InteropServices;
using UnityEngine;

public class DustCleaner : MonoBehaviour
{
    [SerializeField]
    private float rayRadius;
    /// <summary>
    /// Public delegate; it stays null until something subscribes, so invoke it null-safely.
    /// </summary>
    public System.Action<Collision> OnCollided;
    private Vector3 defaultScale;
    [SerializeField]
    protected AnimationCurve scaleCurve;
    private Vector3 startScale;
    private Vector3 endScale;
    /// <summary>
    /// Holds the running scale coroutine so a new scale change can find the current one.
    /// </summary>
    private Coroutine scaleCor;

    /// <summary>
    /// Only this class can assign Body; other code reads it.
    /// </summary>
    public Rigidbody Body { get; private set; }

    private void Awake()
    {
    }

    private void Update()
    {
    }

    public void OnSucked()
    {
    }

    private void OnCollisionEnter(Collision col)
    {
    }

    public Vector3 MyScale
    {
        get
        {
            // Subclasses may set MyScale because the setter is protected; other code can only read
            // it.
            return default;
        }
        protected set
        {
        }
    }

    private void ChangeScale(AnimationCurve animationCurve, float currentRate)
    {
    }

    public void ChangeScale(Vector3 idealScale)
    {
    }

    /// <summary>
    /// onFinish may be left out by callers because it is marked Optional.
    /// </summary>
    public void ChangeScale(Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
    }

    public void ChangeScale(Vector3 startScale, Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
    }

    /// <summary>
    /// This overload takes its own curve instead of the serialized scaleCurve.
    /// </summary>
    public void ChangeScale(AnimationCurve animationCurve, Vector3 idealScale, float duration, [Optional] System.Action onFinish)
    {
    }
}
