using UnityEngine;
using System;

public class HookUpObject : MonoBehaviour
{
    [HideInInspector]
    public MyRope rope;

    public Transform Anchor;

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

    public virtual void OnConnectPath()
    {
    }

    public virtual void OnDisconnectPath()
    {
    }
}
