/*
 * Item group for phone skins that previews the chosen skin's model in the viewer and applies it on
 * decision. For a locked skin, ShowSkinOnViewer shows the unlock buttons and points the ad, jewel
 * and cash buttons at that skin's unlock events. For an unlocked skin, it moves the skin's model
 * into the device view, then places, scales and tilts it. deviceObj remembers the last model
 * shown, so the next preview can hide it.
 */
using UnityEngine;
using Dralavel;
public class PhoneSkinGroup : ItemGroup
{
    [SerializeField]
    GameObject plugView;

    [SerializeField]
    GameObject deviceView;

    [SerializeField]
    GameObject unlockButtons;

    GameObject deviceObj;

    public override void DecideItem()
    {
        base.DecideItem();

        // Applies the skin at the selected index by its Id.
        SkinManager.ApplyPhoneSkin(data.skins[selectedIndex].Id);
    }


    protected override void ShowSkinOnViewer(SkinInfo info)
    {
        // The model shown before goes, so only the previewed skin stands in the viewer.
        if (deviceObj != null)
            deviceObj.SetActive(false);

        if (!info.Active)
        {
            // Unlock 표시

            unlockButtons.SetActive(true);

            // Re-registered on each preview, so the buttons act on the skin shown now.
            adButton.ResistEvent(info.BackAdShowEvent);
            jewelButton.ResistEvent(info.BackJewelUnlockEvent);
            cashButton.ResistEvent(info.BackCashUnlockEvent);
        }
        else
        {
            unlockButtons.SetActive(false);

            ItemManager _holder = info.ItemHolder;

            // Without a holder nothing is placed, and deviceObj still points at the hidden earlier
            // model.
            if (null == _holder)
            {
            }
            else
            {
                // The model stands in the viewer's device view, so it is hidden with the viewer.
                _holder.transform.SetParent(deviceView.transform);

                _holder.ObjectInit();

                // Layer 11 is used for every object this viewer places.
                SetLayerRecursively(_holder.gameObject, 11);

                // Set after parenting, so this is a world position.
                _holder.transform.position = (new Vector3(0f, 0f, -30f));
                _holder.transform.rotation = Quaternion.identity;

                // Scale comes from the holder's own config rather than a shared value.
                _holder.transform.localScale = _holder.GetConfig(_holder.ConfigEnumType).designScale;

                SetRotation(_holder.transform, info.Id);

                deviceObj = _holder.gameObject;
            }
        }
    }

    /// <summary>
    /// Faces the model at 180 degrees on Y, then tilts it on Z by skin id: id 5 gives (0, 180,
    /// -30). Ids outside 1 to 17 keep no tilt.
    /// </summary>
    void SetRotation(Transform device, int id)
    {
        device.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

        if (id == 1 || id == 2 || id == 3)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 30f);
        }
        else if (id == 4 || id == 5 || id == 6)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, -30f);
        }
        else if (id == 7 || id == 8)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, -40f);
        }
        else if (id == 9)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 45);
        }
        else if (id == 10)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 10f);
        }
        else if (id == 11 || id == 12)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 25f);
        }
        else if (id == 13)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 25f);
        }
        else if (id == 14)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, -45f);
        }
        else if (id == 15)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, -40f);
        }
        else if (id == 16)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 60f);
        }
        else if (id == 17)
        {
            device.transform.localEulerAngles = new Vector3(0f, 180f, 15f);
        }
    }
}
