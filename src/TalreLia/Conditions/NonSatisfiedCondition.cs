/*
 * Always answers false, so inside All it blocks the whole rule.
 */
namespace TalreLia.Conditions
{
    public class NonSatisfiedCondition : Condition
    {
        public override bool IsSatisfied()
        {
            return false;
        }
    }
}
