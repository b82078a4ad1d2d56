using UnityEngine;

/// <summary>
/// Base component that every BaseEffect object carries (BaseEffect requires it).
/// </summary>
public class BaseObject : MonoBehaviour
{
}
