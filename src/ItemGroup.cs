using System.Collections;
using System.Collections.Generic;
using Dralavel;
using TalreLia.Store.Purchase;
using UnityEngine;

/// <summary>
/// An item group of the item screen over a skin table: one item a skin; a tapped item is selected
/// and previewed, a locked one offers its unlock by an ad, coins or a purchase; deciding keeps the
/// selected skin as the group's current one.
/// </summary>
public class ItemGroup : BaseItemGroup
{
    [SerializeField]
    protected SkinTable data;

    [SerializeField]
    protected ButtonParts adButton;

    [SerializeField]
    protected ButtonParts jewelButton;

    [SerializeField]
    protected ButtonParts cashButton;

    // The coins the jewel button takes.
    [SerializeField]
    private int unlockPrice;

    // The store product the cash button buys.
    [SerializeField]
    private string cashProductId;

    protected int selectedIndex;

    public SkinInfo Selected => data.skins[selectedIndex];

    public override void Pepare()
    {
        iconList = new List<ItemIcon>();
        foreach (var info in data.skins)
        {
            var icon = itemSpawner.Spawn().GetComponent<ItemIcon>();
            icon.name = "Item" + info.Id;
            icon.Prepare(info, OnTapItemCallback);
            info.BackAdShowEvent = () => GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(() => Unlock(info), null, null);
            info.BackJewelUnlockEvent = () =>
            {
                if (Purchase.NumOfCoins < unlockPrice)
                    return;
                Purchase.MinusCoins(unlockPrice);
                Unlock(info);
            };
            info.BackCashUnlockEvent = () => PurchaseManager.Instance.Purchase(cashProductId, product => Unlock(info), (product, error) => { });
            iconList.Add(icon);
        }
    }

    // The unlocked skin is previewed from the next frame, once the clicked unlock button is done.
    private void Unlock(SkinInfo info)
    {
        info.UnLock();
        iconList.ForEach(icon => icon.ShowContent());
        StartCoroutine(ShowUnlocked(info));
    }

    private IEnumerator ShowUnlocked(SkinInfo info)
    {
        yield return null;
        ShowSkinOnViewer(info);
    }

    /// <summary>
    /// Selects and previews the group's current skin.
    /// </summary>
    public void ShowCurrent()
    {
        OnTapItemCallback(iconList[data.skins.IndexOf(SkinDataManager.Instance.GetCurrentSkinInfo(data.skinGroup))]);
    }

    protected override void OnTapItemCallback(ItemIcon target)
    {
        selectedIndex = iconList.IndexOf(target);
        iconList.ForEach(icon => icon.Select(icon == target));
        base.OnTapItemCallback(target);
    }

    public override void DecideItem()
    {
        Selected.Save();
    }

    protected void ResistUnlockEvents(SkinInfo info)
    {
        adButton.ResistEvent(info.BackAdShowEvent);
        jewelButton.ResistEvent(info.BackJewelUnlockEvent);
        cashButton.ResistEvent(info.BackCashUnlockEvent);
    }

    protected void SetLayerRecursively(GameObject self, int layer)
    {
        self.layer = layer;

        // Each child's layer is set before recursing, and the recursive call sets it again; the
        // result is the same.
        if (true == self.transform.HasChildren())
        {
            foreach (Transform childTransform in self.transform)
            {
                childTransform.gameObject.layer = layer;

                SetLayerRecursively(childTransform.gameObject, layer);
            }
        }
    }
}
