/*
 * Builds each kind of condition, so a caller can compose rules such as
 * All(PlayCountFromInstall(20), Not(Probability(0.5f))) without naming the concrete classes. The
 * count and interval builders all default to LessThanOrEqualTo. Each interval builder also has a
 * float overload that turns seconds into a UnityTimeSpan with FromSeconds and then builds the same
 * class as its span overload. Nothing is evaluated here: each result is checked later through
 * IsSatisfied.
 */
namespace TalreLia.Conditions
{
    public static class ConditionFactory
	{

		public static Condition Satisfied()
		{
			return new SatisfiedCondition();
		}

		public static Condition NonSatisfied()
		{
			return new NonSatisfiedCondition();
		}

		/// <summary>
		/// Calling All() with no arguments gives a condition that is always satisfied.
		/// </summary>
		public static Condition All(params Condition[] conditions)
		{
			return new AllCondition(conditions);
		}

		/// <summary>
		/// Calling Any() with no arguments gives a condition that is never satisfied.
		/// </summary>
		public static Condition Any(params Condition[] conditions)
		{
			return new AnyCondition(conditions);
		}

		/// <summary>
		/// Declared as an extension method, so a rule can also be written as condition.Not().
		/// </summary>
		public static Condition Not(this Condition condition)
		{
			return new NotCondition(condition);
		}

		/// <summary>
		/// A new random draw is made on every check, so the same object can answer differently from
		/// one call to the next.
		/// </summary>
		public static Condition Probability(float rate)
		{
			return new ProbabilityCondition(rate);
		}

		/// <summary>
		/// The default operator is LessThanOrEqualTo, read as "count &lt;= current": it requires a
		/// minimum; pass another operator to require a maximum instead.
		/// </summary>
		public static Condition PlayCountFromInstall(int count, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new PlayCountFromInstallCondition(count, compare);
        }

		public static Condition IntervalFromInstall(UnityTimeSpan span, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromInstallCondition(span, compare);
		}

		public static Condition IntervalFromInstall(float seconds, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			// For example, 100 becomes FromSeconds(100) before it reaches the interval condition.
			return new IntervalFromInstallCondition(UnityTimeSpan.FromSeconds(seconds), compare);
        }

		public static Condition PlayCountFromLastInterstitialAd(int count, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new PlayCountFromLastInterstitialAdCondition(count, compare);
		}

		public static Condition IntervalFromLastInterstitialAd(UnityTimeSpan span, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
        {
			return new IntervalFromLastInterstitialAdCondition(span, compare);
        }

		public static Condition IntervalFromLastInterstitialAd(float seconds, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromLastInterstitialAdCondition(UnityTimeSpan.FromSeconds(seconds), compare);
		}

		public static Condition IntervalFromLastRewardAdSuccess(UnityTimeSpan span, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromLastRewardAdSuccessCondition(span, compare);
		}

		public static Condition IntervalFromLastRewardAdSuccess(float seconds, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromLastRewardAdSuccessCondition(UnityTimeSpan.FromSeconds(seconds), compare);
		}

        public static Condition PlayCountFromOpen(int count, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new PlayCountFromOpenCondition(count, compare);
        }

		public static Condition IntervalFromOpen(UnityTimeSpan span, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromOpenCondition(span, compare);
		}

		public static Condition IntervalFromOpen(float seconds, Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo)
		{
			return new IntervalFromOpenCondition(UnityTimeSpan.FromSeconds(seconds), compare);
		}

        /// <summary>
        /// The delegate is stored, not called here; it runs each time the condition is checked.
        /// </summary>
        public static Condition Wrapped(System.Func<bool> func)
        {
            return new WrappedCondition(func);
        }
    }
}
