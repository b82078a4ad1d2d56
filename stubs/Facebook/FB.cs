// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): initializes at once and keeps the app events it
// is told, printing one line for each. No network. Not Facebook's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The app events logged, oldest first.</summary>
        public static List<(string Name, float? ValueToSum, Dictionary<string, object> Parameters)> LoggedEvents { get; } =
            new List<(string, float?, Dictionary<string, object>)>();

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            Console.WriteLine("[facebook] initialized");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("[facebook] app activated");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add((logEvent, valueToSum, parameters));
            var sum = valueToSum.HasValue ? $" value to sum {valueToSum}" : "";
            Console.WriteLine($"[facebook] event {logEvent}{sum} {string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(p => $"{p.Key}={p.Value}"))}".TrimEnd());
        }
    }
}
