using UnityEngine;

/// <summary>
/// Holds three separate images so light, dark and backdrop can be toggled on their own.
/// </summary>
public class DarkLight : MonoBehaviour
{
    [SerializeField]
    private GameObject lightImage;
    [SerializeField]
    private GameObject darkImage;
    [SerializeField]
    private GameObject backImage;

    public void Activate()
    {
    }

    public void LightOn()
    {
    }

    public void LightOff()
    {
    }
}
