/*
 * Show reads the skin groups and the matched skin's group from AppCore, then builds the group
 * buttons and the skin buttons for the selected group. It then hooks two AppCore callbacks that
 * refresh the view while the screen is open. Choosing a group rebuilds the skin list, tapping a
 * skin applies it, and long-pressing opens the detail dialog. Both callbacks check for a null skin
 * list, so callbacks arriving after Hide has dropped the lists do nothing.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TalreLia.UI;

namespace TalreLia.User.UI
{
    /// <summary>
    /// Screen singleton that lists skin groups and their skins. Show builds the item lists and
    /// registers AppCore listeners; Hide clears them, destroys the items and closes the screen.
    /// </summary>
    public class SkinSelector : SingletonMonoBehaviour<SkinSelector>
    {
        [Header( "Skingroup" )]
        [SerializeField] private RectTransform skinGroupsContent = default;
        [SerializeField] private GameObject skinGroupItemprefab = default;
        [SerializeField] private Color selectedColor = default;
        [SerializeField] private Color unselectedColor = default;
        [Header( "Skin" )]
        [SerializeField] private RectTransform skinsContent = default;
        [SerializeField] private GameObject skinItemPrefab = default;
        [SerializeField] private Color availableColor = default;
        [SerializeField] private Color unavailableColor = default;
        [SerializeField] private ScrollRect scroll = default;
        [SerializeField] private Gauge skinsGauge = default;
        [Header( "General" )]
        [SerializeField] private SkinSelectorDialog dialog = default;
        [SerializeField] private Text achievementText = default;
        [Header( "Debug" )]
        [SerializeField] private int dragThreshold = 5;

        /// <summary>
        /// Set by Init and null while the screen is hidden.
        /// </summary>
        private List<SkinGroup> skinGroups = default;
        private SkinGroup currentSkinGroup = default;
        private List<SkinGroupItem> skinGroupItems = default;
        /// <summary>
        /// Holds only the items of currentSkinGroup and is rebuilt on every group change. It is
        /// null after DestroyItems, which the callbacks treat as the screen being closed.
        /// </summary>
        private List<SkinItem> skinItems = default;

        public Color SelectedColor { get { return selectedColor; } }
        public Color UnselectedColor { get { return unselectedColor; } }
        public Color AvailableColor { get { return availableColor; } }
        public Color UnavailableColor { get { return unavailableColor; } }

        protected override void AwakeValidly() { }


        public virtual void Show()
        {
            // Init has to run first, because CreateSkinGroupItems reads skinGroups and
            // currentSkinGroup.
            Init();
            CreateSkinGroupItems();

            AppCore.Instance.AddSkinChangeListener( ( skin ) =>
            {
                if ( skinItems == null )
                {
                    return;
                }
                // View Update
                foreach ( var skinGroupItem in skinGroupItems )
                {
                    // When the new skin lives in another group, that group is opened first, which
                    // rebuilds skinItems so the pulse below finds the skin's item. break stops at
                    // the first matching group.
                    if ( skinGroupItem.Group.Skins.Contains( skin ) && skinGroupItem.Group != currentSkinGroup )
                    {
                        OnClickSkinGroup( skinGroupItem.Group );
                        break;
                    }
                }

                foreach ( var skinItem in skinItems )
                {
                    if ( skinItem.Skin == skin )
                    {
                        // Scales the thumbnail to 1.5 over 0.25 s, and the two yoyo loops bring it
                        // back to its starting size.
                        skinItem.Thumbnail.transform.DOScale( Vector3.one * 1.5f, 0.25f ).SetLoops( 2, LoopType.Yoyo );
                    }
                }
            } );

            AppCore.Instance.AddSkinDataUpdateListener( () =>
            {
                if ( skinItems == null )
                {
                    return;
                }
                // Owned count covers only the current group's items. Blind skins are left out of
                // both counts; with zero non-blind skins the gauge is empty.
                int current = 0;
                int max = 0;
                foreach ( var skinItem in skinItems )
                {
                    if ( skinItem.Skin.IsReleased && !skinItem.Skin.Condition.IsBlind )
                    {
                        current++;
                    }

                    if ( !skinItem.Skin.Condition.IsBlind )
                    {
                        max++;
                    }

                    skinItem.SetAvailable( skinItem.Skin.IsReleased );
                }
                // The text reports the matched skin's group, which can differ from the displayed
                // group whose items fill the gauge above.
                SkinGroup group = AppCore.Instance.GetMatchSkin().Group;
                int mainCurrent = 0;
                int mainMax = 0;
                // The header is written first, and descriptions are appended for each visible
                // skin. The group name and percentage are prepended at the end, so that line comes
                // out on top.
                achievementText.text = "出現済み : \n";
                foreach ( var skin in group.Skins )
                {
                    if ( skin.IsReleased && !skin.Condition.IsBlind )
                    {
                        mainCurrent++;
                    }

                    if ( !skin.Condition.IsBlind )
                    {
                        achievementText.text += $"{skin.Description}\n";
                        mainMax++;
                    }

                }

                skinsGauge.SetValue( max > 0 ? (float)current / max : 0f );
                // Truncates rather than rounds: 2 of 3 gives 66; a group with no visible skins
                // gives 0.
                short mainValue = (short)( mainMax > 0 ? (float)mainCurrent / mainMax * 100 : 0 );
                achievementText.text = $"{AppCore.Instance.GetMatchSkin().Group.Name} : {mainValue}%\n" + achievementText.text;
            } );
        }

        public virtual void Hide()
        {
            // Show adds new AppCore listeners on every call, so Hide clears them before the screen
            // closes.
            scroll.onValueChanged.RemoveAllListeners();
            AppCore.Instance.ClearSkinChangeListeners();
            AppCore.Instance.ClearSkinDataUpdateListeners();
            skinGroups = null;
            currentSkinGroup = null;
            DestroyItems();
            // The screen closes; SkinManager.ShowSelector opens it again.
            gameObject.SetActive( false );
        }

        public void Init()
        {
            skinGroups = AppCore.Instance.SkinData;
            currentSkinGroup = AppCore.Instance.GetMatchSkin().Group;
        }

        public void DestroyItems()
        {
            skinGroupItems = null;
            skinItems = null;
            DestroyAllChildren( skinGroupsContent );
            DestroyAllChildren( skinsContent );
        }

        private void CreateSkinGroupItems()
        {
            skinGroupItems = new List<SkinGroupItem>();
            DestroyAllChildren( skinGroupsContent );

            foreach ( var group in skinGroups )
            {
                var skinGroupItem = Instantiate( skinGroupItemprefab, skinGroupsContent ).GetComponent<SkinGroupItem>();
                // Each foreach iteration captures its own group, so every button opens the group
                // it was built for.
                skinGroupItem.Button.onClick.AddListener( () => OnClickSkinGroup( group ) );
                skinGroupItem.SetSkinGroup( group );
                skinGroupItems.Add( skinGroupItem );

                // Selecting the current group here also builds its skin list while the group
                // buttons are still being created.
                if ( group == currentSkinGroup )
                {
                    OnClickSkinGroup( group );
                }
            }
        }

        private void CreateSkinItems( SkinGroup group )
        {
            skinItems = new List<SkinItem>();
            DestroyAllChildren( skinsContent );

            foreach ( var skin in group.Skins )
            {
                var skinItem = Instantiate( skinItemPrefab, skinsContent ).GetComponent<SkinItem>();
                skinItem.Button.onClick.AddListener( () => OnClickSkin( skin ) );
                skinItem.LongPressableButton.AddPressending( () => OnLongPressSkin( skin ) );
                skinItem.SetSkin( skin );
                skinItem.SetAvailable( skin.IsReleased );
                skinItems.Add( skinItem );
            }
        }

        private void DestroyAllChildren( Transform parent )
        {
            // Unity's Destroy takes effect at the end of the frame. Destroying while iterating the
            // transform therefore works, and old items stay in the hierarchy until then, next to
            // new ones instantiated in the same frame.
            foreach ( Transform child in parent )
            {
                Destroy( child.gameObject );
            }
        }

        public void OnClickReturnButton()
        {
            Hide();
        }

        public void OnClickSkinGroup( SkinGroup group )
        {
            // Set before the rebuild so the skin change callback compares against the group now on
            // screen.
            currentSkinGroup = group;

            foreach ( var item in skinGroupItems )
            {
                item.SetSelected( item.Group == group );
            }

            CreateSkinItems( group );
        }

        public void OnClickSkin( Skin skin )
        {
            // Applying the skin is followed by closing the detail dialog, in case it is open.
            skin.SetSkin();
            dialog.Hide();
        }

        public void OnLongPressSkin( Skin skin )
        {
            dialog.Show( skin );
            Debug.Log( "DevOn" );
        }
    }
}
