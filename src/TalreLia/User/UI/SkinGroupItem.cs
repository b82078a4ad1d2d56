using System;
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.User.UI
{
    public class SkinGroupItem : MonoBehaviour
    {
        public SkinGroup SkinGroup => group;

        [SerializeField]
        private Button button;
        [SerializeField]
        private Text label;

        [NonSerialized]
        private SkinGroup group;

        public void SetSkinGroup(SkinGroup group)
        {
            this.group = group;
            // Label shows the group name with its skin count, for example "Hats(4)".
            label.text = $"{group.groupName}({group.skins.Count})";
        }

        public void SetSelected(bool selected)
        {
            // The selected group's button is disabled so it cannot be chosen again.
            button.interactable = !selected;
        }

        public void OnClickButton()
        {
            Panel.skinGroupListPanel.SelectSkinGroup(this);
        }
    }
}
