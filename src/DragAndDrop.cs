using UnityEngine;

/// <summary>
/// The player's drag of a plug by the pointer: pressed on the plug, it is picked up (out of its
/// socket), follows the pointer at its height and, released, goes into the nearest free socket it
/// overlaps, or falls where it is.
/// </summary>
public class DragAndDrop : MonoBehaviour
{
    private Plug plug;

    private bool isDragging;

    private float height;

    private void Awake()
    {
        plug = GetComponent<Plug>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit)
                && hit.collider.GetComponentInParent<DragAndDrop>() == this)
                PickUp();
        }
        else if (isDragging && Input.GetMouseButton(0))
        {
            Follow();
        }
        else if (isDragging)
        {
            Drop();
        }
    }

    private void PickUp()
    {
        if (plug.IsFixed)
            plug.ConnectingSocket.UnPlug();
        isDragging = true;
        height = transform.position.y;
        plug.Body.isKinematic = true;
        plug.Body.velocity = Vector3.zero;
    }

    private void Follow()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (ray.direction.y < 0f)
            transform.position = ray.GetPoint((height - ray.origin.y) / ray.direction.y);
    }

    private void Drop()
    {
        isDragging = false;
        plug.OverlapSocketList.Clear();
        foreach (var socket in FindObjectsOfType<PlugSocket>())
        {
            if (plug.IsOverlapPlug(socket))
                plug.OnHitSocket(socket.gameObject);
        }

        var nearSocket = plug.GetNearSocket();
        if (nearSocket != null)
            plug.PlugIn(nearSocket);
        else
            plug.Body.isKinematic = false;
    }
}
