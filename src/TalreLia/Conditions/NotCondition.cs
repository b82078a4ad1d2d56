/*
 * Inverts another condition, evaluating it afresh on every call, and prints it as the child's text
 * with a leading exclamation mark.
 */
namespace TalreLia.Conditions
{
    public class NotCondition : Condition
    {
        private Condition condition;

        public NotCondition(Condition condition)
        {
            this.condition = condition;
        }

        public override bool IsSatisfied()
        {
            return !condition.IsSatisfied();
        }

        public override string ToString()
        {
            return $"!{condition}";
        }
    }
}
