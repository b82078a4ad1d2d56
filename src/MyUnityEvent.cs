/*
 * A parameterless UnityEvent subclass, marked serializable so Unity can store it as a field.
 */
using UnityEngine.Events;

[System.Serializable]
public class MyUnityEvent : UnityEvent
{
}
