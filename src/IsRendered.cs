using UnityEngine;

public class IsRendered : MonoBehaviour
{
    /// <summary>
    /// True while the object's position is in front of the main camera and on the screen.
    /// </summary>
    public bool IsRenderd
    {
        get
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
            return pos.z > 0 && pos.x >= 0 && pos.x <= Screen.width && pos.y >= 0 && pos.y <= Screen.height;
        }
    }

    /// <summary>
    /// Seen: on the screen, with a renderer of its own or under it.
    /// </summary>
    public bool GetOneRenderer()
    {
        return IsRenderd && GetComponentInChildren<Renderer>() != null;
    }
}
