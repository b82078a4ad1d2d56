using UnityEngine;

/// <summary>
/// A screen of the game: Activate shows it, Deactivate hides it.
/// </summary>
public class GameStatePanel : MonoBehaviour
{
    // Set-up hook for panels; the base panel needs none.
    protected virtual void Awake()
    {
    }

    public virtual void Activate()
    {
        gameObject.SetActive(true);
    }

    public virtual void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
