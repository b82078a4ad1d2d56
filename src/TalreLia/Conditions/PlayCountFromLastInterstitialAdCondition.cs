/*
 * Compares the number of plays since the last interstitial ad with the target count.
 */
namespace TalreLia.Conditions
{
	public class PlayCountFromLastInterstitialAdCondition : CountCondition
	{
		public PlayCountFromLastInterstitialAdCondition(int count, Calculator.CompareOperation compare) : base(count, compare)
		{
		}

		public override bool IsSatisfied()
		{
			// One is added first, so 1 recorded play compares as 2.
			int playCount = Calculator.PlayCountFromLastInterstitialAd() + 1;
			return Calculator.CompareCount(playCount, count, compare);
		}
	}
}
