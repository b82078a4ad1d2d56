using UnityEngine;

/// <summary>
/// Sits on the object a plug's collisions report (the plug's rigidbody object): a socket its pin
/// touches takes the plug from here.
/// </summary>
public class StableColorChanger : MonoBehaviour
{
    public Plug plug;
}
