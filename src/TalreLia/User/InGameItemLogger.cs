/*
 * Lazily created singleton that turns item and coin gains and spends into LogManager entries,
 * adding one tagged entry per unit counted. Callers can fill the two public sets with type names
 * whose gets or spends are not logged. The overloads without a type always log.
 */
using System.Collections.Generic;
using TalreLia.CraftLog;

namespace TalreLia.User
{
	public class InGameItemLogger
	{
		/// <summary>
		/// Created on first access and kept for every later call.
		/// </summary>
		public static InGameItemLogger Instance
		{
			get
			{
				if (InGameItemLogger.instance == null)
				{
					InGameItemLogger.instance = new InGameItemLogger();
				}
				return InGameItemLogger.instance;
			}
		}

		public HashSet<string> LogOmmitTypeForGet
		{
			get
			{
				return this.logOmmitTypeForGet;
			}
		}

		public HashSet<string> LogOmmitTypeForConsume
		{
			get
			{
				return this.logOmmitTypeForConsume;
			}
		}

		/// <summary>
		/// Logs once per unit unless itemType is in the get set. itemId is not used, and a count of
		/// zero or less logs nothing.
		/// </summary>
		public void GetItem(string itemType, string itemId, int count = 1)
		{
			if (!this.logOmmitTypeForGet.Contains(itemType))
			{
				for (int i = 0; i < count; i++)
				{
					LogManager.Instance.AddLogWithTag(LogManager.GetLogTag.StaminaRefill, null);
				}
			}
		}

		public void ConsumeItem(string itemType, string itemId, int count = 1)
		{
		}

		public void GetSkin(string skinId)
		{
		}

		/// <summary>
		/// This untyped overload skips the omit check and adds one entry per coin.
		/// </summary>
		public void GetVirtualCoin(int coin)
		{
			for (int i = 0; i < coin; i++)
			{
				LogManager.Instance.AddLogWithTag(LogManager.GetLogTag.CoinGet, null);
			}
		}

		public void GetVirtualCoin(string coinType, int coin)
		{
			if (!this.logOmmitTypeForGet.Contains(coinType))
			{
				for (int i = 0; i < coin; i++)
				{
					LogManager.Instance.AddLogWithTag(LogManager.GetLogTag.CoinGet, null);
				}
			}
		}

		public void ConsumeVirtualCoin(int coin)
		{
			for (int i = 0; i < coin; i++)
			{
				LogManager.Instance.AddLogWithTag(LogManager.GetLogTag.CoinGet, null);
			}
		}

		/// <summary>
		/// Checks the consume set, not the get set.
		/// </summary>
		public void ConsumeVirtualCoin(string coinType, int coin)
		{
			if (!this.logOmmitTypeForConsume.Contains(coinType))
			{
				for (int i = 0; i < coin; i++)
				{
					LogManager.Instance.AddLogWithTag(LogManager.GetLogTag.CoinGet, null);
				}
			}
		}

		private static InGameItemLogger instance;

		private HashSet<string> logOmmitTypeForGet = new HashSet<string>();

		private HashSet<string> logOmmitTypeForConsume = new HashSet<string>();

		private const string DefaultCoinType = "default";
	}
}
