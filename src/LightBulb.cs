/*
 * Bulb gadget: when powered, it lights its DarkLight with the socketLight of the PlugSocket on its
 * own object, hands over to the plug's controller and hides the plug; when cut off, the light goes
 * out and the plug shows again.
 */
using DG.Tweening;
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

public class LightBulb : NoBatteryObject
{
    [SerializeField]
    private RendererColorChanger colorChanger;

    private DarkLight darkLight;

    public override void Init()
    {
        darkLight = GetComponent<DarkLight>();
    }

    public override void OnConnected()
    {
        base.OnConnected();
        darkLight.OnSetUp(GetComponent<PlugSocket>().socketLight);
        if (Plug.controller)
        {
            Plug.controller.OnConnected(this);
            Plug.gameObject.SetActive(false);
        }
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        darkLight.OnLightOut();
        if (Plug.controller) Plug.controller.OnDisconnected(this);
        Plug.gameObject.SetActive(true);
    }
}   
