/*
 * Item group for plugs that previews the chosen skin's pin together with the stage's hole and
 * light, and applies plug and socket on decision. For a locked skin it shows the unlock buttons
 * and wires them to that skin's events. For an unlocked skin it looks up the skin's material: a
 * NORMAL pin or a MARRIED object is placed by the viewer, and other states place none. The hole is
 * then chosen from the stage, taper or not, and the light is parented into it at its origin.
 */
using UnityEngine;
using Dralavel;

public class PlugGroup : ItemGroup
{
    [SerializeField]
    StageFacade stageFacade;

    [SerializeField]
    GameObject unlockButtons;

    [SerializeField]
    GameObject plugView;

    [SerializeField]
    GameObject deviceView;

    [SerializeField, Header("Normal Phone")]
    MapObject plug;

    GameObject pinObj;

    [SerializeField, Header("Taper Phone")]
    MapObject socket;

    [SerializeField]
    Transform holePoint;

    GameObject holeObj;

    public override void DecideItem()
    {
        base.DecideItem();

        // Applies plug and socket for the skin at the selected index.
        SkinManager.ApplyPlugAndSocket(data.skins[selectedIndex].Id);
    }

    protected override void ShowSkinOnViewer(SkinInfo info)
    {
        // The pin shown before goes, so only the previewed skin's pin stands in the viewer.
        if (pinObj != null)
            pinObj.SetActive(false);

        if (!info.Active)
        {
            unlockButtons.SetActive(true);

            adButton.ResistEvent(info.BackAdShowEvent);
            jewelButton.ResistEvent(info.BackJewelUnlockEvent);
            cashButton.ResistEvent(info.BackCashUnlockEvent);
        }
        else
        {
            unlockButtons.SetActive(false);

            // The material record, not the skin itself, holds the holder and decides how the pin
            // is shown.
            TypeInfo typeInfo = DataFetcher.material.Get(info.MaterialId);

            if (typeInfo.State == (int)DeviceState.NORMAL)
            {
                // 핀
                ItemManager _holder = typeInfo.ItemHolder;

                if (null == _holder)
                {
                    // 핀이 없는경우
                }
                else
                {
                    _holder.ObjectInit();

                    SetLayerRecursively(_holder.gameObject, 11);

                    _holder.transform.position = (new Vector3(0f, 0f, -60f));
                    _holder.transform.rotation = Quaternion.identity;
                    // Only the NORMAL pin is enlarged; the MARRIED holder keeps its own scale.
                    _holder.transform.localScale = (Vector3.one * 1.4f);

                    pinObj = _holder.gameObject;
                }
            }
            else if (typeInfo.State == (int)DeviceState.MARRIED)
            {
                ItemManager _holder = typeInfo.ItemHolder;

                if (null == _holder)
                {
                }
                else
                {
                    _holder.ObjectInit();

                    SetLayerRecursively(_holder.gameObject, 11);

                    _holder.transform.position = (new Vector3(0f, 1f, -10f));
                    _holder.transform.rotation = Quaternion.identity;

                    pinObj = _holder.gameObject;
                }
            }


            ItemManager typeHolder;
            // Taper stages always use the taper hole; others use the stage's hole material.
            if (StageFacade.stageInfo.isTaper)
            {
                typeHolder = DataFetcher.material.Get(MaterialName.TAPER_HOLE).ItemHolder;
            }
            else
            {
                typeHolder = DataFetcher.material.Get(StageFacade.stageInfo.HoleMaterialID).ItemHolder;
            }

            if (null == typeHolder)
            {

            }
            else
            {
                typeHolder.ObjectInit();

                // Left under its current parent and placed in world space, 2.5 above the pin's
                // line.
                typeHolder.transform.position = (new Vector3(0f, 2.5f, 0.5f));
                typeHolder.transform.rotation = Quaternion.identity;

                SetLayerRecursively(typeHolder.gameObject, 11);

                holeObj = typeHolder.gameObject;
            }


            int lightID;

            // Taper stages use light 30; otherwise the last three digits of the light material id
            // are added to 20: 1003 gives 23.
            if (StageFacade.stageInfo.isTaper)
            {
                lightID = 30;
            }
            else
            {
                // 조명표시
                lightID = 20 + StageFacade.stageInfo.LightMaterialID % 1000;
            }

            ItemManager _lightHolder = DataFetcher.material.Get(lightID).ItemHolder;
            // The light stands in the hole, so without a hole (none set here or by an earlier call)
            // no light is placed.
            if (null == _lightHolder || null == holeObj)
            {

            }
            else
            {
                _lightHolder.ObjectInit();

                _lightHolder.transform.SetParent(holeObj.transform);

                // The light's local position and angles are zeroed, so it sits at the hole's
                // origin.
                _lightHolder.transform.localPosition = Vector3.zero;
                _lightHolder.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                SetLayerRecursively(_lightHolder.gameObject, 11);
            }
        }
    }
}
