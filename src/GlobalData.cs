using UnityEngine;

/// <summary>
/// Game-wide settings, read once from Resources/GlobalData.
/// </summary>
public class GlobalData : ScriptableObject
{
    public bool Debug;

    private static GlobalData setting;

    public static GlobalData Setting
    {
        get
        {
            if (setting == null)
                setting = Resources.Load<GlobalData>("GlobalData");
            return setting;
        }
    }
}
