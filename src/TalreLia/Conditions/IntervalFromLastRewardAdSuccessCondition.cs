/*
 * Re-checks, on each call, the time since the last rewarded ad against the span with the stored
 * operator.
 */
namespace TalreLia.Conditions
{
	public class IntervalFromLastRewardAdSuccessCondition : IntervalCondition
	{
		public IntervalFromLastRewardAdSuccessCondition(UnityTimeSpan span, Calculator.CompareOperation compare) : base(span, compare)
		{
		}

		public override bool IsSatisfied()
		{
			return Calculator.CompareFromLastRewardAd(span, compare);
		}
	}
}
