using UnityEngine;

public class StageObject : MonoBehaviour
{
    /// <summary>
    /// Called for each stage object when the stage starts; it does nothing by default.
    /// </summary>
    public virtual void OnStageStart()
    {
    }
}
