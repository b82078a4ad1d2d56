using UnityEngine;

/// <summary>
/// Gives its object another tag once something checks it, e.g. an arm that lets go on it.
/// </summary>
public class TagChanger : MonoBehaviour
{
    [SerializeField]
    private string changedTag;

    public void CheckChange()
    {
        if (!CompareTag(changedTag))
            tag = changedTag;
    }
}
