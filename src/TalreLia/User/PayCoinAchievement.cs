/*
 * Achievement bought with virtual coins. Its key is the item name, its threshold value is the
 * price, and it counts as completed while the chosen coin's balance covers that price.
 */
using System;
using UnityEngine;

namespace TalreLia.User
{
	public class PayCoinAchievement : AchievementBase
	{
		public string ItemName
		{
			get
			{
				return this.itemName;
			}
		}

		public UserDataManager.VirtualCoin TargetCoin
		{
			get
			{
				// Resolved once and cached. The key is converted to a coin type and looked up; if
				// either step fails, the coin named "default" is used.
				if (this._targetCoin == null)
				{
					ConversionValueType coinType;
					UserDataManager.VirtualCoin result;
					if (ConversionValueTypeConverter.Convert(this.key, out coinType) && UserDataManager.Instance.TryGetVirtualCoin(coinType, out result))
					{
						this._targetCoin = result;
					}
					else
					{
						this._targetCoin = UserDataManager.Instance.GetVirtualCoin("default");
					}
				}
				return this._targetCoin;
			}
		}

		public override string GetDescription()
		{
			return LocalizationManager.Instance.Get(this.itemName) + UIUtility.CoinStrFormatted(this.value);
		}

		public override string GetKey(bool refresh)
		{
			return this.itemName;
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
			UserDataManager.VirtualCoin targetCoin = this.TargetCoin;
			// Ignores its arguments. For example, a price of 100 with a balance of 120 gives true,
			// and a balance of 99 gives false.
			return targetCoin != null && targetCoin.GetCount() >= this.value;
		}

		[SerializeField]
		private string itemName;

		[NonSerialized]
		private UserDataManager.VirtualCoin _targetCoin;
	}
}
