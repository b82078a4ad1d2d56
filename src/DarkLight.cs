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

    private GameObject socketLight;

    /// <summary>
    /// The lamp went on: its light shines from the lamp socket's light.
    /// </summary>
    public void OnSetUp(GameObject socketLight)
    {
        this.socketLight = socketLight;
        Activate();
        LightOn();
    }

    public void OnLightOut()
    {
        LightOff();
    }

    /// <summary>
    /// The light sits on the socket's light, with the backdrop behind it.
    /// </summary>
    public void Activate()
    {
        lightImage.transform.position = socketLight.transform.position;
        backImage.SetActive(true);
    }

    public void LightOn()
    {
        socketLight.SetActive(true);
        lightImage.SetActive(true);
        darkImage.SetActive(false);
    }

    public void LightOff()
    {
        socketLight?.SetActive(false);
        lightImage.SetActive(false);
        darkImage.SetActive(true);
    }
}
