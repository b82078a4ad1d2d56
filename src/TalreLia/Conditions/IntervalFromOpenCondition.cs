/*
 * Re-checks, on each call, the time elapsed since open against the span with the stored operator.
 */
namespace TalreLia.Conditions
{
	public class IntervalFromOpenCondition : IntervalCondition
	{
		public IntervalFromOpenCondition(UnityTimeSpan span, Calculator.CompareOperation compare) : base(span, compare)
		{
		}

		public override bool IsSatisfied()
		{
			return Calculator.CompareElapsedFromOpen(span, compare);
		}
	}
}
