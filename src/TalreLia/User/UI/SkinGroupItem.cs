/*
 * Shows one skin group as a button labelled with its name and skin count, and sends clicks to the
 * SkinSelector singleton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.User.UI
{
    public class SkinGroupItem : MonoBehaviour
    {
        public SkinGroup SkinGroup => group;
        public SkinGroup Group => group;
        public Button Button => button;

        [SerializeField]
        private Button button;
        [SerializeField]
        private Text label;

        [NonSerialized]
        private SkinGroup group;

        public void SetSkinGroup(SkinGroup group)
        {
            this.group = group;
            name = group.Name;
            // A group named Forest holding 3 skins shows as Forest(3).
            label.text = $"{group.Name}({group.Skins.Count})";
        }

        public void SetSelected(bool selected)
        {
            // The selected group's button is turned off, so it can't be clicked again while
            // selected.
            button.interactable = !selected;
        }

        public void OnClickButton()
        {
            SkinSelector.Instance.OnClickSkinGroup(group);
        }
    }
}
