/*
 * Item tab button that carries an Id and an icon and reports a tap to its owner, showing on or off
 * with a colour and a cover image.
 */
using UnityEngine;
using UnityEngine.UI;
using Dralavel;

public class ItemTabButton : ButtonParts
{
    [SerializeField]
    private Color onColor;

    [SerializeField]
    private Color offColor;

    [SerializeField]
    private Image thumbnail;

    public int Id { get; set; }

    System.Action<ItemTabButton> onTapAction;
    [SerializeField]
    private Image cover;

    public void Prepare(int _id, Sprite tabIcon, System.Action<ItemTabButton> onTapCallback){
        Id = _id;
        thumbnail.sprite = tabIcon;
        onTapAction = onTapCallback;
    }

    /// <summary>
    /// Replaces the base press rotation; Prepare must come first, or onTapAction is unset.
    /// </summary>
    protected override void OnClick()
    {
        onTapAction(this);
    }

    public void On()
    {
        ChangeColor(onColor);
        cover.gameObject.SetActive(false); 
    }

    /// <summary>
    /// Off shows the cover; On hides it.
    /// </summary>
    public void Off()
    {
        ChangeColor(offColor);
        cover.gameObject.SetActive(true);
    }
}
