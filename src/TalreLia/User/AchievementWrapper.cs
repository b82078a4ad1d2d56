using System;
using TalreLia.User.AchievementSystem;

namespace TalreLia.User
{
	/// <summary>
	/// Adapts an AchievementSystem achievement to AchievementBase; it never reports progress or
	/// completion itself.
	/// </summary>
	public class AchievementWrapper : AchievementBase
	{
		public override string GetKey(bool refresh = false)
		{
			return this.NewAchievement.Key;
		}

		public override string GetDescription()
		{
			return this.NewAchievement.Description;
		}

		/// <summary>
		/// Reads save data on every access and looks for the key as a whole quoted string in the raw
		/// JSON, so a longer key that contains it does not match.
		/// </summary>
		public override bool IsUnlocked
		{
			get
			{
				string value = DataManager<SaveData>.Value.Get("AchievementDataKey", "");
				return !string.IsNullOrEmpty(value) && value.Contains("\"" + this.GetKey(false) + "\"");
			}
		}

		public override float GetRatio()
		{
			return 0f;
		}

		public override string GetRatioText()
		{
			return "";
		}

		public override bool IsCompleted(int value, string key)
		{
			return false;
		}

		public AchievementSystem.Achievement NewAchievement;
	}
}
