using UnityEngine;
using System;

public class HookUpObject : MonoBehaviour
{
    [HideInInspector]
    public MyRope rope;

    public Transform Anchor;

    [HideInInspector]
    public NoBatteryObject NoBatteryObject;

    /// <summary>
    /// コネクトパスの時実行される
    /// </summary>
    public Action OnConnected;

    /// <summary>
    /// Mirrors OnConnected and is meant for when the path is disconnected.
    /// </summary>
    public Action OnDisconnected;

    /// <summary>
    /// Nothing shown ever sets this, so it stays false.
    /// </summary>
    public bool IsConnectingPath { get; private set; }

    /// <summary>
    /// Binds the plug and this hook-up object to the gadget.
    /// </summary>
    public void Init(Plug plug, NoBatteryObject obj)
    {
        obj.SetPlug(plug);
        obj.SetHookUpObject(this);
    }

    public void SetObject(NoBatteryObject obj)
    {
        NoBatteryObject = obj;
    }

    public virtual void OnConnectPath()
    {
    }

    public virtual void OnDisconnectPath()
    {
    }
}
