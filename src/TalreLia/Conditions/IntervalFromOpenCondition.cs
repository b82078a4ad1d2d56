namespace TalreLia.Conditions
{
	public class IntervalFromOpenCondition : IntervalCondition
	{
		public override bool IsSatisfied()
		{
			// Compares the time elapsed since the app was opened with span.
			return Calculator.CompareElapsedFromOpen(span, compare);
		}
	}
}
