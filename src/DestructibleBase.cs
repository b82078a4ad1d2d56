using UnityEngine;

/// <summary>
/// A stage object that can be destroyed (hidden) and is shown again when a challenge starts over;
/// its effects are its particles.
/// </summary>
public class DestructibleBase : MonoBehaviour
{
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void UnAllEffect()
    {
        foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
            particle.Stop();
    }
}
