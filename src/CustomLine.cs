using UnityEngine;

/// <summary>
/// A beam's line, drawn by the LineRenderer on the same object.
/// </summary>
public class CustomLine : MonoBehaviour
{
    private LineRenderer line;

    private LineRenderer Line => line ? line : line = GetComponent<LineRenderer>();

    public void SetMaterial(Material material)
    {
        Line.sharedMaterial = material;
    }

    /// <summary>
    /// The vertex set becomes the line's last one, so a trace written from vertex 0 up replaces a
    /// longer earlier one.
    /// </summary>
    public void SetPosition(int index, Vector3 position)
    {
        Line.positionCount = index + 1;
        Line.SetPosition(index, position);
    }
}
