/*
 * Shows one skin in a grid: its thumbnail, or a blurred image while locked, plus a mark when it is
 * the skin in use, tinted by availability with colors from SkinSelector. Clicks and long presses
 * pass the skin back to SkinSelector. SetSkin must run before Refresh or the handlers, since they
 * all read the skin field.
 */
using System;
using TalreLia.User.UI;
using TalreLia.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.User.UI
{
    public class SkinItem : MonoBehaviour
    {
        [SerializeField]
        private Button thumbnail;
        [SerializeField]
        private GameObject selectedMark, newMark;
        // What a locked skin shows in place of its thumbnail.
        [SerializeField]
        private Sprite blurredThumbnail;
        [SerializeField]
        private LongPressButton longPressableButton;

        public Button Button => thumbnail;
        public Image Thumbnail => thumbnail.image;
        public LongPressButton LongPressableButton => longPressableButton;
        public Skin Skin => skin;

        [NonSerialized]
        private Skin skin;
        public void SetSkin(Skin skin)
        {
            this.skin = skin;
            name = skin.Name;
            Refresh();
        }

        public void Refresh()
        {
            if (skin.OnLocked)
            {
                thumbnail.image.sprite = blurredThumbnail;
                // A locked skin never shows the selected mark, even when it matches the skin in
                // use.
                selectedMark.SetActive(false);
            }
            else
            {
                thumbnail.image.sprite = skin.Thumbnail;
                selectedMark.SetActive(this.skin == AppCore.Instance.GetMatchSkin());
            }
        }

        // Called on each change of the skin data, so the marks follow the skin in use.
        public void SetAvailable(bool available)
        {
            Refresh();
            // Refresh only swaps the sprite and mark, so this tint stays until the next
            // SetAvailable.
            thumbnail.image.color = available ? SkinSelector.Instance.AvailableColor : SkinSelector.Instance.UnavailableColor;
        }

        public void OnClickButton()
        {
            SkinSelector.Instance.OnClickSkin(skin);
        }

        public void OnLongPressButton()
        {
            SkinSelector.Instance.OnLongPressSkin(this.skin);
        }
    }
}
