using UnityEngine;

[System.Serializable]
public enum SkinGroup
{
    Plug = 0,
    Background = 1,
    Phone = 2,
}

/// <summary>
/// Serializable so Unity can save and show id and skins in the Inspector.
/// </summary>
[System.Serializable]
public class SkinInfo
{
    public int id;
    public System.Collections.Generic.List<GameObject> skins;
}
