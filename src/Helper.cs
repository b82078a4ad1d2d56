using UnityEngine;

/// <summary>
/// A helper model of a stage, started with the stage by StageFacade and put back by EndHelp.
/// </summary>
public class Helper : MonoBehaviour
{
    private Material starterMaterial;

    private Vector3 originPosition;

    private Quaternion originRotation;

    // The transform whose pose EndHelp restores; StageGenerator sets the helper's own model.
    public Transform OriginTransform { get; set; }

    // The helper's model takes this material, e.g. the one of the player's phone skin.
    public Material StarterMaterial
    {
        get { return starterMaterial; }
        set
        {
            starterMaterial = value;
            GetComponentInChildren<Renderer>().sharedMaterial = value;
        }
    }

    public void Init()
    {
        originPosition = OriginTransform.position;
        originRotation = OriginTransform.rotation;
    }

    public void StartHelp()
    {
        gameObject.SetActive(true);
    }

    public void EndHelp()
    {
        OriginTransform.SetPositionAndRotation(originPosition, originRotation);
    }
}
