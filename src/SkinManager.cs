using Dralavel;
using UnityEngine;

/// <summary>
/// Puts decided skins on the stage: the phone skin into the save's current skin (ball, phone and
/// background follow it), the plug skin's material onto the plugs.
/// </summary>
public static class SkinManager
{
    public static void ApplyPhoneSkin(int id)
    {
        var save = GameDataManager.instance.saveData;
        save.CurrentSkinInfo.Item5 = id;
        save.CurrentSkinInfo.Item1 = save.CurrentSkin.phoneColor;
        GameDataManager.instance.Save();
        var facade = Object.FindObjectOfType<StageFacade>();
        facade.UpdateSkin(save.CurrentSkinInfo);
        facade.Generator.UpdateBackgroundSkin(Background(save.CurrentSkin.Background));
        facade.Generator.UpdatePhoneSkin(save.CurrentSkin);
    }

    public static void ApplyPlugAndSocket(int id)
    {
        var material = SkinDataManager.Instance.GetTable(SkinGroup.Plug).GetSkin(id).GetComponentInChildren<Renderer>().sharedMaterial;
        foreach (var plug in Object.FindObjectsOfType<Plug>())
            plug.GetComponent<Renderer>().sharedMaterial = material;
    }

    /// <summary>
    /// A decided background stands in for the one that comes with the phone skin.
    /// </summary>
    public static GameObject Background(GameObject phoneBackground)
    {
        return SkinDataManager.Instance.CurrentSkinDict.ContainsKey(SkinGroup.Background) ? SkinDataManager.Instance.GetCurrentSkin(SkinGroup.Background) : phoneBackground;
    }
}
