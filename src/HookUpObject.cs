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
    /// Set while the path is connected.
    /// </summary>
    public bool IsConnectingPath { get; private set; }

    /// <summary>
    /// Binds the plug and this hook-up object to the gadget. The hook-up object stays shown: the
    /// stage's copy of it (a plate to press) is made from it and keeps the gadget.
    /// </summary>
    public void Init(Plug plug, NoBatteryObject obj)
    {
        obj.SetPlug(plug);
        SetObject(obj);
    }

    public void SetObject(NoBatteryObject obj)
    {
        NoBatteryObject = obj;
    }

    /// <summary>
    /// The path through this object is connected: the gadget bound to it gets power.
    /// </summary>
    public virtual void OnConnectPath()
    {
        IsConnectingPath = true;
        if (NoBatteryObject != null)
            NoBatteryObject.SetPower(true);
        OnConnected?.Invoke();
    }

    public virtual void OnDisconnectPath()
    {
        IsConnectingPath = false;
        if (NoBatteryObject != null)
            NoBatteryObject.SetPower(false);
        OnDisconnected?.Invoke();
    }
}
