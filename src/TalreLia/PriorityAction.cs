/*
 * Wraps a parameterless delegate with an integer priority so that sorting a list of these puts the
 * highest priority first.
 */
namespace TalreLia
{
    using System;

    /// <summary>
    /// Evnet class store delegate & has compare funtion
    /// </summary>
    public class PriorityAction : IComparable<PriorityAction>
    {
        internal static PriorityAction Create(int priority, Action action)
        {
            return new PriorityAction()
            {
                Priority = priority,
                Action = action
            };
        }

        internal int    Priority { get; private set; }
        internal Action Action   { get; private set; }

        /// <summary>
        /// call action
        /// </summary>
        public void Invoke()
        {
            Action();
        }

        public int CompareTo(PriorityAction other)
        {
            // The operands are reversed so sorting is descending: with this at 5 and other at 2,
            // 2.CompareTo(5) is negative, so this sorts first.
            return other.Priority.CompareTo(Priority);
        }
    }
}
