using Dralavel;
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

    // The pin's entry in the fetched material data (plug skins).
    public int MaterialId;

    // The group of the table that holds this skin.
    [System.NonSerialized]
    public SkinGroup group;

    // What the item screen's unlock buttons run for this skin: an ad, coins or a purchase.
    [System.NonSerialized]
    public System.Action BackAdShowEvent, BackJewelUnlockEvent, BackCashUnlockEvent;

    [System.NonSerialized]
    private ItemManager itemHolder;

    public SkinInfo()
    {
    }

    protected SkinInfo(SkinInfo other)
    {
        id = other.id;
        skins = other.skins;
        group = other.group;
        MaterialId = other.MaterialId;
    }

    public int Id => id;

    public bool Active => SkinDataManager.Instance.IsUnlocked(group, id);

    public GameObject phonePrefab => skins[0];

    public virtual Sprite BaseSprite => skins[0].GetComponent<ReplicaSkin>().thumbnail;

    // The skin's model for the item screen's viewer, made once.
    public ItemManager ItemHolder => itemHolder != null ? itemHolder : itemHolder = Object.Instantiate(skins[0]).GetComponent<ItemManager>();

    public virtual void UnLock()
    {
        SkinDataManager.Instance.Unlock(group, id);
    }

    public void Unlock()
    {
        UnLock();
    }

    // Puts the skin on the stage.
    public virtual void ApplySkin()
    {
        if (group == SkinGroup.Phone)
            SkinManager.ApplyPhoneSkin(id);
        else if (group == SkinGroup.Plug)
            SkinManager.ApplyPlugAndSocket(id);
        else
            Object.FindObjectOfType<StageGenerator>().UpdateBackgroundSkin(skins[0]);
    }

    // Keeps the skin as its group's current skin.
    public virtual void Save()
    {
        SkinDataManager.Instance.UpdateCurrentSkin(group, new SkinData { skinId = id });
    }
}
