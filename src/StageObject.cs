using UnityEngine;

public class StageObject : MonoBehaviour
{
    /// <summary>
    /// The gadget this object stands for when it has no NoBatteryObject of its own.
    /// </summary>
    [SerializeField]
    private NoBatteryObject shareNoBatteryData;
    public NoBatteryObject ShareNoBatteryData => shareNoBatteryData;

    /// <summary>
    /// Called for each stage object when the stage starts; it does nothing by default.
    /// </summary>
    public virtual void OnStageStart()
    {
    }
}
