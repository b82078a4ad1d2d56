using UnityEngine;

public static class Constants
{
    // The canvas size the UI is laid out for.
    public static readonly Vector2 REFERENCE_RESOLUTION = new Vector2(1080f, 1920f);
}
