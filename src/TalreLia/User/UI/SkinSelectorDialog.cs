using UnityEngine;
using UnityEngine.UI;
using TalreLia.UI;

namespace TalreLia.User.UI
{
    public class SkinSelectorDialog : MonoBehaviour
    {
        [SerializeField] private Image thumbnail = default;
        [SerializeField] private Text label = default;
        [SerializeField] private Gauge gauge = default;

        /// <summary>
        /// Counts across all groups, unlike the screen's per-group gauge. Blind skins are left out
        /// of both counts; with no visible skins the gauge is empty.
        /// </summary>
        public void Show( Skin skin )
        {
            int max = 0;
            int current = 0;
            foreach ( var group in AppCore.Instance.SkinData )
            {
                foreach ( var groupSkin in group.Skins )
                {
                    if ( !groupSkin.Condition.IsBlind )
                    {
                        max++;
                    }

                    if ( groupSkin.IsReleased && !groupSkin.Condition.IsBlind )
                    {
                        current++;
                    }
                }
            }

            thumbnail.sprite = skin.Thumbnail;
            label.text = skin.Description;
            gauge.SetValue( max > 0 ? (float)current / max : 0f );
            gameObject.SetActive( true );
        }

        public void Hide()
        {
            gameObject.SetActive( false );
        }
    }
}
