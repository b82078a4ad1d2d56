using System.Collections.Generic;
using com.adjust.sdk;
using TalreLia.Ads;
using TalreLia.Store.Purchase;

namespace TalreLia.Analytics
{
	/// <summary>
	/// One shared instance wraps the Adjust SDK for the whole game.
	/// </summary>
	public class AdjustObject : SingletonMonoBehaviour<AdjustObject>
	{
		protected override void AwakeValidly()
		{
		}

		public void Init(string token)
		{
		}

		private void OnChangedAttribution(AdjustAttribution attribution)
		{
		}

		public void SetEnabled(bool enabled)
		{
		}

		public void SendEvent(string eventToken, Dictionary<string, string> parameters)
		{
		}

		/// <summary>
		/// The transaction id is passed with the purchase so that the same transaction can be
		/// recognized if reported again.
		/// </summary>
		public void SendPuchaseEvent(Product product, string transactionId)
		{
		}

		public void SendAdRevenueEvent(AdRevenue revenue)
		{
		}

		public void UpdateConversionValue(int value)
		{
		}
	}
}
