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

    // The saved skin: colour, the flags that pick the ball material (StageFacade.UpdateSkin)
    // and the phone skin id (0: the default phone).
    public PhoneColor Item1;
    public bool Item2;
    public bool Item3;
    public bool Item4;
    public int Item5;
}
