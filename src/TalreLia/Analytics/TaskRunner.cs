using System;

namespace TalreLia.Analytics
{
    public static class TaskRunner
    {
        /// <summary>
        /// The game and the SDKs' callbacks all run on the main thread, so the action runs at once.
        /// </summary>
        public static void RunOnMainThread(Action action)
        {
            action();
        }
    }
}
