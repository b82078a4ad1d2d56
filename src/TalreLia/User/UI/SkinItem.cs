using System;
using TalreLia.User.AchievementSystem;
using TalreLia.User.UI;
using TalreLia.Core;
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

        [NonSerialized]
        private Skin skin;
        public void SetSkin(Skin skin)
        {
            this.skin = skin;
            // Refresh needs a skin, so SetSkin must run before any Refresh call.
            Refresh();
        }

        public void Refresh()
        {
            // Locked skins show the shared blurred thumbnail and never the selected mark.
            if (skin.OnLocked)
            {
                thumbnail.image.sprite = LobbyManager.Instance.Setting.blurredThumbnail;
                selectedMark.SetActive(false);
            }
            else
            {
                thumbnail.image.sprite = skin.SkinInformation.Thumbnail;
                // Reference comparison with the current skin decides the mark.
                selectedMark.SetActive(this.skin == SkinDataManager.Instance.CurrentSkin);
            }
        }

        public void OnClickButton()
        {
            Panel.skinListPanel.SelectSkin(this);
        }

        public void OnLongPressButton()
        {
            // Long press opens details even for a locked skin.
            Panel.skinListPanel.ShowSkinInformation(this.skin);
        }
    }
}
