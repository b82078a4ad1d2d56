using System;

namespace TalreLia
{
    /// <summary>
    /// The clock the framework reads; a test may set another.
    /// </summary>
    public static class SystemTime
    {
        public static Func<DateTime> Now = () => DateTime.Now;
    }
}
