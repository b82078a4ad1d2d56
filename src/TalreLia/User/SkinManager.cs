namespace TalreLia.User
{
	[System.Serializable]
	public class Skin
	{
		public AchievementBase Achievement;
		public UnityEngine.Object Obj;
		public UnityEngine.Sprite Thumbnail;
		
		/// <summary>
		/// Private setter; only SkinManager-side code can assign the names.
		/// </summary>
		public string FullName { get; private set; }
		
		public string Name { get; private set; }
		
		public string Part { get; private set; }
		
		public bool IsSelected { get; set; }
		
		public bool IsUsed { get; set; }

		public SkinCondition Condition = new SkinCondition();

		[System.NonSerialized]
		public SkinGroup Group;

		// Released once its achievement is unlocked; a skin without one is released from the start.
		public bool IsReleased => Achievement == null || Achievement.IsUnlocked;

		public bool OnLocked => !IsReleased;

		public string Description => Achievement != null ? Achievement.GetDescription() : Name;

		[System.Serializable]
		public class SkinCondition
		{
			// A blind skin is not counted among the skins to find.
			public bool IsBlind;
		}

		internal void Bind(SkinGroup group)
		{
			Group = group;
			Part = group.Part;
			Name = Obj != null ? Obj.name : "";
			FullName = Part + "/" + Name;
		}

		public void SetSkin()
		{
			SkinManager.Instance.SetSkin(this);
		}
	}
	
	[System.Serializable]
	public class SkinGroup
	{
		public string Part;
		public System.Collections.Generic.List<Skin> Skins;

		public string Name => Part;
	}
	
	public partial class SkinManager : SettingsObject<SkinManager>, IInitializable
	{
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject skinSelectorPrefab;
		/// <summary>
		/// NonSerialized, so the selector reference is never saved with the asset.
		/// </summary>
		[System.NonSerialized]
		private TalreLia.User.UI.SkinSelector selector;
		public SkinManager.ChangeSkinEvent onChangeSkin;
		[UnityEngine.SerializeField]
		private System.Collections.Generic.List<SkinGroup> skinGroups;
		/// <summary>
		/// NonSerialized, so the saved selected and used lists are never stored in the asset and
		/// must be rebuilt at runtime.
		/// </summary>
		[System.NonSerialized]
		private SkinManager.SkinData data;
		/// <summary>
		/// Fixed key for the saved skin data; changing it orphans previously saved selections.
		/// </summary>
		private const string SkinDataKey = "SkinDataKey";
		
		[System.Serializable]
		private class SkinData
		{
			public System.Collections.Generic.List<string> Selected = new System.Collections.Generic.List<string>();
			public System.Collections.Generic.List<string> Used = new System.Collections.Generic.List<string>();
		}

		[System.Serializable]
		public class ChangeSkinEvent : UnityEngine.Events.UnityEvent<Skin>
		{
		}

		public void Init()
		{
			onChangeSkin = onChangeSkin ?? new ChangeSkinEvent();
			skinGroups = skinGroups ?? new System.Collections.Generic.List<SkinGroup>();
			LoadData();
		}

		private void LoadData()
		{
			data = UnityEngine.JsonUtility.FromJson<SkinData>(SaveData.Instance.Get(SkinDataKey, "{}"));
		}

		// Each skin knows its group and whether it is selected or was ever used, from the saved lists.
		public System.Collections.Generic.List<SkinGroup> SkinGroups
		{
			get
			{
				foreach (var group in skinGroups)
				{
					foreach (var skin in group.Skins)
					{
						skin.Bind(group);
						skin.IsSelected = data.Selected.Contains(skin.FullName);
						skin.IsUsed = data.Used.Contains(skin.FullName);
					}
				}
				return skinGroups;
			}
		}

		// The skin selected last; the first skin until one is selected.
		public Skin CurrentSkin
		{
			get
			{
				var groups = SkinGroups;
				string last = data.Selected.Count > 0 ? data.Selected[data.Selected.Count - 1] : null;
				foreach (var group in groups)
				{
					var skin = group.Skins.Find(s => s.FullName == last);
					if (skin != null)
						return skin;
				}
				return groups[0].Skins[0];
			}
		}

		/// <summary>
		/// A released skin becomes the selected one of its part, is marked used and saved; the
		/// listeners hear of it.
		/// </summary>
		public void SetSkin(Skin skin)
		{
			if (!skin.IsReleased)
				return;
			data.Selected.RemoveAll(name => name.StartsWith(skin.Part + "/"));
			data.Selected.Add(skin.FullName);
			if (!data.Used.Contains(skin.FullName))
				data.Used.Add(skin.FullName);
			SaveData.Instance.Set(SkinDataKey, UnityEngine.JsonUtility.ToJson(data));
			onChangeSkin.Invoke(skin);
			TalreLia.User.UI.AppCore.Instance.UpdateSkinData();
		}

		/// <summary>
		/// Opens the skin selector, made from its prefab the first time.
		/// </summary>
		public void ShowSelector()
		{
			LoadData();
			if (selector == null)
				selector = UnityEngine.Object.Instantiate(skinSelectorPrefab).GetComponentInChildren<TalreLia.User.UI.SkinSelector>(true);
			selector.gameObject.SetActive(true);
			selector.Show();
			TalreLia.User.UI.AppCore.Instance.UpdateSkinData();
		}
	}
}
