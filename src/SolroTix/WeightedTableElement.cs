/*
 * Table entry that pairs data with a priority and an ignore flag.
 */
namespace SolroTix
{
    public class WeightedTableElement<T>
    {
        public bool Ignore;
        public int Priority;
        public T Data;

        public void SetPriority(int priority)
        {
            Priority = priority;
        }
    }
}
