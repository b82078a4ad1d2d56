/*
 * Combines any number of conditions into one that holds only when each child holds.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalreLia.Conditions
{
    public class AllCondition : Condition
    {

        private List<Condition> conditions;

        public AllCondition(params Condition[] conditions)
        {
            this.conditions = new List<Condition>(conditions);
        }

        public override bool IsSatisfied()
        {
            // LINQ All stops at the first child returning false and gives true for an empty list.
            return conditions.All(c => c.IsSatisfied());
        }

        public override string ToString()
        {
            return string.Join("&&", conditions.Select(condition => condition.ToString()));
        }
    }
}
