/*
 * Re-checks, on each call, the time since the last interstitial ad against the span with the
 * stored operator.
 */
namespace TalreLia.Conditions
{
	public class IntervalFromLastInterstitialAdCondition : IntervalCondition
	{
		public IntervalFromLastInterstitialAdCondition(UnityTimeSpan span, Calculator.CompareOperation compare) : base(span, compare)
		{
		}

		public override bool IsSatisfied()
		{
			return Calculator.CompareFromLastInterstitialAd(span, compare);
		}
	}
}
