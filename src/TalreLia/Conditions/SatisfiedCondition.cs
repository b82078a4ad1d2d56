/*
 * Always answers true, so inside Any the whole rule passes.
 */
namespace TalreLia.Conditions
{
    public class SatisfiedCondition : Condition
    {
        public override bool IsSatisfied()
        {
            return true;
        }
    }
}
