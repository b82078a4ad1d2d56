using System;

namespace TalreLia.Notification
{
    /// <summary>
    /// The app's life events. The app publishes them; one published before a subscriber came is
    /// handed to it as it subscribes.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// The app is initialized: whether this is its first launch.
        /// </summary>
        public static readonly AppEvent<bool> AppInited = new AppEvent<bool>();

        public static class PostAppActivated
        {
            /// <summary>
            /// The app is active again: how long it was paused (zero when it was not).
            /// </summary>
            public static readonly AppEvent<TimeSpan> AfterAppPaused = new AppEvent<TimeSpan>();
        }
    }

    public class AppEvent<T>
    {
        private event Action<T> handlers;
        private bool isPublished;
        private T last;

        public void Subscribe(Action<T> handler)
        {
            handlers += handler;
            if (isPublished)
            {
                handler(last);
            }
        }

        public void Publish(T value)
        {
            isPublished = true;
            last = value;
            handlers?.Invoke(value);
        }
    }
}
