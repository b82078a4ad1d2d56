/*
 * Decides whether a value passed in should replace the value already held in storage, by applying
 * a two-argument predicate to the stored value first and the passed value second.
 * WithFuncOverwriteChcker adapts a delegate to the OverwriteChecker interface, and
 * OverwriteCheckers holds shared ready-made instances for int, long, float, double and string. The
 * float and double checkers compare with a small tolerance, so rounding differences alone do not
 * cause an overwrite.
 */
using System;

namespace TalreLia.Storages
{
    public interface OverwriteChecker<T>
    {
        bool NeedOverwrite(T onStorage, T passed);
    }

    public class WithFuncOverwriteChcker<T> : OverwriteChecker<T>
    {
        /// <summary>
        /// Must be assigned before NeedOverwrite is called, as the static instances do through
        /// object initializers; its first argument is the stored value.
        /// </summary>
        internal Func<T, T, bool> func;
        public bool NeedOverwrite(T onStorage, T passed)
        {
            return func(onStorage, passed);
        }
    }

    public class OverwriteCheckers
    {
        /// <summary>
        /// Tolerance for the double checkers; float uses a coarser one because a float holds only
        /// about seven significant digits.
        /// </summary>
        private static double EPSILON = 1e-10;
        private static float EPSILONf = 1e-5f;

        public static OverwriteChecker<int> IntGreater = new WithFuncOverwriteChcker<int>
        {
            func = (a, b) => a > b,
        };

        public static OverwriteChecker<int> IntLess = new WithFuncOverwriteChcker<int>
        {
            func = (a, b) => a < b,
        };

        public static OverwriteChecker<int> IntNotSame = new WithFuncOverwriteChcker<int>
        {
            func = (a, b) => a != b,
        };

        public static OverwriteChecker<long> LongGreater = new WithFuncOverwriteChcker<long>
        {
            func = (a, b) => a > b,
        };

        public static OverwriteChecker<long> LongLess = new WithFuncOverwriteChcker<long>
        {
            func = (a, b) => a < b,
        };

        public static OverwriteChecker<long> LongNotSame = new WithFuncOverwriteChcker<long>
        {
            func = (a, b) => a != b,
        };

        /// <summary>
        /// The stored value must exceed the passed one by more than the tolerance: stored 1.0 and
        /// passed 0.999995 give 0.99999 &gt; 0.999995, which is false, so no overwrite.
        /// </summary>
        public static OverwriteChecker<float> FloatGreater = new WithFuncOverwriteChcker<float>
        {
            func = (a, b) => a - EPSILONf > b,
        };

        public static OverwriteChecker<float> FloatLess = new WithFuncOverwriteChcker<float>
        {
            func = (a, b) => a + EPSILONf < b,
        };

        public static OverwriteChecker<float> FloatNotSame = new WithFuncOverwriteChcker<float>
        {
            func = (a, b) => Math.Abs(a - b) > EPSILONf,
        };

        public static OverwriteChecker<double> DoubleGreater = new WithFuncOverwriteChcker<double>
        {
            func = (a, b) => a - EPSILON > b,
        };

        public static OverwriteChecker<double> DoubleLess = new WithFuncOverwriteChcker<double>
        {
            func = (a, b) => a + EPSILON < b,
        };

        public static OverwriteChecker<double> DoubleNotSame = new WithFuncOverwriteChcker<double>
        {
            func = (a, b) => Math.Abs(a - b) > EPSILON,
        };

        /// <summary>
        /// Compares string values, so two nulls count as the same while null against an empty
        /// string counts as different.
        /// </summary>
        public static OverwriteChecker<string> StringNotSame = new WithFuncOverwriteChcker<string>
        {
            func = (a, b) => a != b,
        };
    }
}
