// Waits out of the build for the ads' TalreLia.Ads.AdManager, whose impressions reach
// CheckInterstitialImpressionEvent through it.
using TalreLia.Ads;

namespace TalreLia.Analytics
{
	public partial class AdjustEventManager
	{
		private void OnAdImpression(object sender, AdManager.AdImpressionEventArgs e)
		{
		}
	}
}
