/*
 * Compares the number of plays since install with the target count.
 */
namespace TalreLia.Conditions
{
    public class PlayCountFromInstallCondition : CountCondition
    {
        public PlayCountFromInstallCondition(int count, Calculator.CompareOperation compare) : base(count, compare)
        {
        }

        public override bool IsSatisfied()
        {
            // One is added first, so 19 recorded plays are compared against the target as 20.
            int playCount = Calculator.PlayCountFromInstall() + 1;
            return Calculator.CompareCount(playCount, count, compare);
        }
    }
}
