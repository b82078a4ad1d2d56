/*
 * Base for conditions that compare a play count with a fixed target; it stores the target and
 * operator for subclasses and prints both in ToString.
 */
namespace TalreLia.Conditions
{
    public abstract class CountCondition : Condition
    {
        protected int count;
        /// <summary>
        /// The constructor always overwrites this initializer.
        /// </summary>
        protected Calculator.CompareOperation compare = Calculator.CompareOperation.LessThanOrEqualTo;

        public CountCondition(int count, Calculator.CompareOperation compare)
        {
            this.count = count;
            this.compare = compare;
        }

        public override string ToString()
        {
            return $"{GetType().Name} (count:{count}, compare:{compare})";
        }
    }
}
