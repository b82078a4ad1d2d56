/*
 * Singleton component holding the scene's DarkLight and CameraShake references for other code.
 */
using UnityEngine;

public class MyEffector : SolroTix.SingletonMonobehaviour<MyEffector>
{
    public DarkLight DarkLight;
    public CameraShake CameraShake;
}
