/*
 * Wraps the Adjust SDK. Init starts it in the production environment with the given app token and
 * forwards the attribution network to a Firebase user property. The other methods pass event
 * tracking, ad revenue, conversion values and the enabled state straight to the SDK.
 */
using System.Collections.Generic;
using com.adjust.sdk;
using TalreLia.Ads;
using TalreLia.Store.Purchase;

namespace TalreLia.Analytics
{
	public class AdjustObject : SingletonMonoBehaviour<AdjustObject>
	{
		protected override void AwakeValidly()
		{
		}

		public void Init(string token)
		{
			var config = new AdjustConfig(token, AdjustEnvironment.Production);
			config.setAttributionChangedDelegate(OnChangedAttribution);
			Adjust.start(config);
		}

		private void OnChangedAttribution(AdjustAttribution attribution)
		{
			AnalyticsServices.Instance.SetFirebaseUserPropertyAdNetwork(attribution.network);
		}

		public void SetEnabled(bool enabled)
		{
			Adjust.setEnabled(enabled);
		}

		public void SendEvent(string eventToken, Dictionary<string, string> parameters)
		{
			var adjustEvent = new AdjustEvent(eventToken);
			// Parameters may be null, as AdjustEventManager passes, and the event is then tracked
			// with no callback parameters.
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					adjustEvent.addCallbackParameter(parameter.Key, parameter.Value);
				}
			}
			Adjust.trackEvent(adjustEvent);
		}

		public void SendPuchaseEvent(Product product, string transactionId)
		{
		}

		public void SendAdRevenueEvent(AdRevenue revenue)
		{
			// Revenue is reported under the AppLovin MAX source, with amount, currency, network,
			// unit and placement copied from the AdRevenue value.
			var adRevenue = new AdjustAdRevenue(AdjustConfig.AdjustAdRevenueSourceAppLovinMAX);
			adRevenue.setRevenue(revenue.Revenue, revenue.CurrencyCode);
			adRevenue.setAdRevenueNetwork(revenue.AdNetwork);
			adRevenue.setAdRevenueUnit(revenue.AdUnitId);
			adRevenue.setAdRevenuePlacement(revenue.AdPlacementId);
			Adjust.trackAdRevenue(adRevenue);
		}

		public void UpdateConversionValue(int value)
		{
			Adjust.updateConversionValue(value);
		}
	}
}
