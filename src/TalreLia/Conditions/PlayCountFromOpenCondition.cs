/*
 * Compares the plays since open with the target count, after adding one to the recorded count, so
 * 0 compares as 1.
 */
namespace TalreLia.Conditions
{
	public class PlayCountFromOpenCondition : CountCondition
	{
		public PlayCountFromOpenCondition(int count, Calculator.CompareOperation compare) : base(count, compare)
		{
		}

		public override bool IsSatisfied()
		{
			int playCount = Calculator.PlayCountFromOpen() + 1;
			return Calculator.CompareCount(playCount, count, compare);
		}
	}
}
