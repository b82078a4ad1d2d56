using UnityEngine;

/// <summary>
/// The stage's time: stopped while isStop is set (the freeze at a failure) in play or at its game over,
/// running otherwise: a crash after a clear or a skip does not stop the way to the next stage.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public bool isStop;

    private void Update()
    {
        var state = GamePlayManager.Instance.State;
        Time.timeScale = isStop && (state == GameState.InGame || state == GameState.GameOver) ? 0f : 1f;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1f;
    }
}
