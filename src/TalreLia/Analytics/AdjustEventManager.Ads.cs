// The ads' impressions, as TalreLia.Ads.AdManager reports them: each interstitial counts towards its
// milestones.
using TalreLia.Ads;

namespace TalreLia.Analytics
{
	public partial class AdjustEventManager
	{
		private void OnAdImpression(object sender, AdManager.AdImpressionEventArgs e)
		{
			if (e.AdType == AdType.Interstitial)
			{
				CheckInterstitialImpressionEvent(e.Count);
			}
		}
	}
}
