/*
 * Abstract ScriptableObject base for an achievement asset. Subclasses provide its key,
 * description, completion test and progress ratio. The base keeps the serialized threshold value,
 * parameter name and unlock flag, and the manager sets that flag through Lock and Unlock.
 */
using UnityEngine;

namespace TalreLia.User
{
	public abstract class AchievementBase : ScriptableObject
	{
		public abstract string GetKey(bool refresh = false);

		public string ParamName
		{
			get
			{
				return this.paramName;
			}
			internal set
			{
				this.paramName = value;
			}
		}

		public virtual string GetDescription()
		{
			return "";
		}

		public int Value
		{
			get
			{
				return this.value;
			}
		}

		public virtual bool IsUnlocked
		{
			get
			{
				return this.isUnlocked;
			}
		}

		internal void Lock()
		{
			this.isUnlocked = false;
		}

		internal void Unlock()
		{
			this.isUnlocked = true;
		}

		public abstract bool IsCompleted(int value, string key);

		public abstract string GetRatioText();

		public abstract float GetRatio();

		[SerializeField]
		protected string paramName;

		[SerializeField]
		protected string howToUnlockText;

		[SerializeField]
		protected int value;

		[SerializeField]
		protected bool isUnlocked;

		/// <summary>
		/// Left out of Unity serialization, since it is neither public nor marked SerializeField.
		/// </summary>
		protected string key;
	}
}
