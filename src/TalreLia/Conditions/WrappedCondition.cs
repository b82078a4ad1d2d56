/*
 * Adapts a bool delegate to the condition type; the delegate runs on every IsSatisfied call.
 */
using System;

namespace TalreLia.Conditions
{
    public class WrappedCondition : Condition {

        private Func<bool> func;

        public WrappedCondition(Func<bool> func) {
            this.func = func;
        }

        public override bool IsSatisfied() {
            return func();
        }

    }
}
