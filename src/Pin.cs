/*
 * Relays this pin's collisions. When a contact starts or ends, it invokes OnHitSocket or
 * OnExitSocket with the other object, then sends that object OnHitPlug or OnExitPlug with the
 * enclosing Plug, if it handles one.
 */
using System;
using UnityEngine;

public class Pin : MonoBehaviour
{
    public Action<GameObject> OnHitSocket;
    public Action<GameObject> OnExitSocket;

    private void OnCollisionEnter(Collision col)
    {
        OnHitSocket?.Invoke(col.gameObject);
        col.gameObject.SendMessage("OnHitPlug", GetComponentInParent<Plug>(), SendMessageOptions.DontRequireReceiver);
    }

    private void OnCollisionExit(Collision col)
    {
        OnExitSocket?.Invoke(col.gameObject);
        col.gameObject.SendMessage("OnExitPlug", GetComponentInParent<Plug>(), SendMessageOptions.DontRequireReceiver);
    }
}
