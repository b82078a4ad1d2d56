/*
 * Re-checks, on each call, the time elapsed since install against the span with the stored
 * operator.
 */
namespace TalreLia.Conditions
{
	public class IntervalFromInstallCondition : IntervalCondition
	{
		public IntervalFromInstallCondition(UnityTimeSpan span, Calculator.CompareOperation compare) : base(span, compare)
		{
		}

		public override bool IsSatisfied()
		{
			return Calculator.CompareElapsedFromInstall(span, compare);
		}
    }
}
