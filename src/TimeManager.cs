using UnityEngine;

/// <summary>
/// The stage's time: stopped while isStop is set (the freeze at a failure), running otherwise.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public bool isStop;

    private void Update()
    {
        Time.timeScale = isStop ? 0f : 1f;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1f;
    }
}
