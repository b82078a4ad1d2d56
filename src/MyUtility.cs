using DG.Tweening;
using UnityEngine;

public static class MyUtility
{
    /// <summary>
    /// Shakes the camera of the player of that colour; there is one player, seen by the main camera.
    /// </summary>
    public static void CameraShakes(PhoneColor color, float duration, float strength, float vibrato, float randomness)
    {
        Camera.main.transform.DOShakePosition(duration, strength, (int)vibrato, randomness);
    }
}
