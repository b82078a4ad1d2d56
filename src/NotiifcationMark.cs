using UnityEngine;

/// <summary>
/// A notification mark on a button of the item screen.
/// </summary>
public class NotiifcationMark : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
