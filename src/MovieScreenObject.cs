/*
 * A screen that rises while powered: OnConnected shows the light and sets the screen's target
 * height to 6.09, OnDisconnected hides the light and sets 0, and Update eases the screen toward
 * the target every frame.
 */
using UnityEngine;

public class MovieScreenObject : NoBatteryObject
{
    [SerializeField]
    private GameObject screen;

    [SerializeField]
    private GameObject light;

    private float targetY;

    public override void Init()
    {
        base.Init();
        light.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// The screen eases to targetY along its local y.
    /// </summary>
    private void Update()
    {
        Vector3 position = screen.transform.localPosition;
        // Each frame closes 5 × deltaTime of the gap, about 8% a frame at 60 fps, an exponential
        // ease that slows near the target.
        position.y = Mathf.Lerp(position.y, targetY, 5f * Time.deltaTime);
        screen.transform.localPosition = position;
    }

    public override void OnConnected()
    {
        base.OnConnected();
        targetY = 6.09000015f;
        light.GetComponent<MeshRenderer>().enabled = true;
        if (Plug.controller)
        {
            Plug.controller.OnConnected(this);
            Plug.gameObject.SetActive(false);
        }
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        targetY = 0;
        light.GetComponent<MeshRenderer>().enabled = false;
        Plug.gameObject.SetActive(true);
        if (Plug.controller) Plug.controller.OnDisconnected(this);
    }
}
