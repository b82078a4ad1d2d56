using System;

namespace TalreLia.Storages
{
    /// <summary>
    /// Wraps one value in a field so it serializes as an object, not a bare value.
    /// </summary>
    [Serializable]
    public class ValueHolder<T>
    {
        public T value;
    }
}
