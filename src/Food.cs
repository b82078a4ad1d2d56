using UnityEngine;

/// <summary>
/// Food the mouse walks to; removed once eaten.
/// </summary>
public class Food : MonoBehaviour
{
    private bool isRemoved;

    public bool CanEat()
    {
        return !isRemoved;
    }

    public void Remove()
    {
        isRemoved = true;
        Destroy(gameObject);
    }
}
