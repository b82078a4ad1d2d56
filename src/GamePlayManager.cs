using UnityEngine;

/// <summary>
/// Reaches the stage's mouse and the camera during play.
/// </summary>
public class GamePlayManager : SolroTix.SingletonMonobehaviour<GamePlayManager>
{
    [SerializeField]
    private CameraController cameraCompo;

    public CameraController CameraCompo => cameraCompo;

    // Each stage keeps its own mouse among its models; only the shown stage's one is active.
    public Mouse Mouse => FindObjectOfType<Mouse>();

    public void ClearParticle()
    {
        foreach (var particle in FindObjectsOfType<ParticleSystem>())
        {
            particle.Stop();
            particle.Clear();
        }
    }
}
