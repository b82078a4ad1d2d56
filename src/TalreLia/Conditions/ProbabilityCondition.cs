/*
 * Passes at random: each check draws UnityEngine.Random.value and succeeds when the rate exceeds
 * it, so 0.25 passes about a quarter of checks and 0 never passes.
 */
namespace TalreLia.Conditions
{
    public class ProbabilityCondition : Condition
    {
        protected float rate = 1.0f;

        public ProbabilityCondition(float rate)
        {
            this.rate = rate;
        }

        public override bool IsSatisfied()
        {
            return rate > UnityEngine.Random.value;
        }

        public override string ToString()
        {
            return $"Probability(rate:{rate:0.00})";
        }
    }
}
