/*
 * Combines any number of conditions into one that holds when at least one child holds.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalreLia.Conditions
{
    public class AnyCondition : Condition
    {

        private List<Condition> conditions;

        public AnyCondition(params Condition[] conditions)
        {
            this.conditions = new List<Condition>(conditions);
        }

        public override bool IsSatisfied()
        {
            // LINQ Any stops at the first child returning true and gives false for an empty list.
            return conditions.Any(c => c.IsSatisfied());
        }

        public override string ToString()
        {
            return string.Join("||", conditions.Select(condition => condition.ToString()));
        }
    }
}
