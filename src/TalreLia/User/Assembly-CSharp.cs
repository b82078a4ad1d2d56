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
	}
	
	[System.Serializable]
	public class SkinGroup
	{
		public string Part;
		public System.Collections.Generic.List<Skin> Skins;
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
			public System.Collections.Generic.List<string> Selected;
			public System.Collections.Generic.List<string> Used;
		}
	}
}
