// Stand-in for Unity's Social API with the Google Play Games platform behind it: keeps the achievements'
// progress it is told and prints it. No sign-in service, no network. Not Unity's or Google's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The last progress reported per achievement id.</summary>
        public static Dictionary<string, double> Progress { get; } = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Console.WriteLine($"[social] achievement {achievementID} progress {progress}");
            callback?.Invoke(true);
        }
    }
}
