using System;
using System.Collections.Generic;
using UnityEngine;

public static class UtilClass
{
    /// <summary>
    /// Reuses wait-until instructions, so coroutines that wait on a condition do not allocate one
    /// per wait.
    /// </summary>
    public static readonly YieldPool yieldPool = new YieldPool();

    public class YieldPool
    {
        private readonly Stack<PooledWaitUntil> pool = new Stack<PooledWaitUntil>();

        public CustomYieldInstruction GetYield(Func<bool> predicate)
        {
            var wait = pool.Count > 0 ? pool.Pop() : new PooledWaitUntil(pool);
            wait.predicate = predicate;
            return wait;
        }
    }

    private class PooledWaitUntil : CustomYieldInstruction
    {
        private readonly Stack<PooledWaitUntil> pool;

        public Func<bool> predicate;

        public PooledWaitUntil(Stack<PooledWaitUntil> pool)
        {
            this.pool = pool;
        }

        // Goes back to the pool once its wait is over.
        public override bool keepWaiting
        {
            get
            {
                if (!predicate())
                    return true;
                pool.Push(this);
                return false;
            }
        }
    }
}
