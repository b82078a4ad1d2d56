using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An item of an item group: its thumbnail, a lock cover while its skin is locked and a mark while
/// it is selected. A click hands it to its group.
/// </summary>
public class ItemIcon : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    protected Image thumbnail;

    [SerializeField]
    protected GameObject lockCover;

    [SerializeField]
    protected GameObject selectedMark;

    private Action<ItemIcon> onTap;

    public SkinInfo Info { get; private set; }

    public void Prepare(SkinInfo info, Action<ItemIcon> onTapCallback)
    {
        Info = info;
        onTap = onTapCallback;
        ShowContent();
    }

    public virtual void ShowContent()
    {
        thumbnail.sprite = Info.BaseSprite;
        lockCover.SetActive(!Info.Active);
        ShowObj();
    }

    public virtual void HideContent()
    {
        thumbnail.gameObject.SetActive(false);
    }

    protected virtual void ShowObj()
    {
        thumbnail.gameObject.SetActive(true);
    }

    public void Select(bool selected)
    {
        selectedMark.SetActive(selected);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onTap(this);
    }
}
