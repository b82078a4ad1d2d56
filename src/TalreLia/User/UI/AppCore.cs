using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace TalreLia.User.UI
{
    /// <summary>
    /// What the skin screens read of the app: the skin groups, the skin in use, and listeners for a
    /// changed skin and for changed skin data.
    /// </summary>
    public class AppCore
    {
        public static AppCore Instance { get; } = new AppCore();

        private Action onSkinDataUpdate;

        public List<SkinGroup> SkinData => SkinManager.Instance.SkinGroups;

        public Skin GetMatchSkin()
        {
            return SkinManager.Instance.CurrentSkin;
        }

        public void AddSkinChangeListener(UnityAction<Skin> listener)
        {
            SkinManager.Instance.onChangeSkin.AddListener(listener);
        }

        public void ClearSkinChangeListeners()
        {
            SkinManager.Instance.onChangeSkin.RemoveAllListeners();
        }

        public void AddSkinDataUpdateListener(Action listener)
        {
            onSkinDataUpdate += listener;
        }

        public void ClearSkinDataUpdateListeners()
        {
            onSkinDataUpdate = null;
        }

        public void UpdateSkinData()
        {
            onSkinDataUpdate?.Invoke();
        }
    }
}
