using UnityEngine;

/// <summary>
/// Counts how often each kind of gadget was switched on or off, kept in PlayerPrefs.
/// </summary>
public static class CountUpUtility
{
    public enum OnOrOffType
    {
        LampBulb,
        VentilationTimeUp
    }

    public static void AddOnOrOffCount(OnOrOffType type)
    {
        string key = "OnOrOffCount_" + type;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
    }
}
