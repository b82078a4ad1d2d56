// Stand-in for Unity's Social API with the Google Play Games platform behind it: prints the achievements'
// progress it is told. No sign-in service, no network. Not Unity's or Google's code.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine($"[social] achievement {achievementID} progress {progress}");
            callback?.Invoke(true);
        }
    }
}
