using UnityEngine;

/// <summary>
/// A "Midium" target: a bullet that hits it activates it, which shows what it sets off.
/// </summary>
public class CollisionMedium : MonoBehaviour
{
    [SerializeField]
    private GameObject activeObject;

    public void Active()
    {
        activeObject.SetActive(true);
    }
}
