/*
 * Base for conditions that compare an elapsed time with a fixed UnityTimeSpan; subclasses pick the
 * starting point, and ToString shows span and operator.
 */
namespace TalreLia.Conditions
{
	public abstract class IntervalCondition : Condition
	{
		protected UnityTimeSpan span;
		protected Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo;

		public IntervalCondition(UnityTimeSpan span, Calculator.CompareOperation compare)
		{
			this.span = span;
			this.compare = compare;
		}

		public override string ToString()
		{
			return $"{GetType().Name}(span{span}, compare:{compare})";
		}
	}
}
