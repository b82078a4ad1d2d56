// Stand-in for the UTNotifications local-notification plugin (the device's notifications): keeps the
// scheduled notifications and the app badge and prints one line for each call. Not the plugin's code.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    public sealed class Manager
    {
        public static Manager Instance { get; } = new Manager();

        /// <summary>Scheduled notifications by id: title, text, when and repeat.</summary>
        public readonly Dictionary<int, (string title, string text, DateTime when, TimeSpan repeat)> Scheduled =
            new Dictionary<int, (string, string, DateTime, TimeSpan)>();

        public int Badge { get; private set; }

        public void ScheduleNotification(int id, string title, string text, DateTime when, int badge, TimeSpan repeat)
        {
            Scheduled[id] = (title, text, when, repeat);
            Console.WriteLine($"[notification] scheduled {id} \"{title}\" \"{text}\" at {when:yyyy-MM-dd HH:mm}, badge {badge}, repeat {repeat}");
        }

        public void HideNotification(int id) => Console.WriteLine($"[notification] hidden {id}");

        public void CancelNotification(int id)
        {
            Scheduled.Remove(id);
            Console.WriteLine($"[notification] cancelled {id}");
        }

        public void CancelAllNotifications()
        {
            Scheduled.Clear();
            Console.WriteLine("[notification] all cleared");
        }

        public void SetBadge(int badge)
        {
            Badge = badge;
            Console.WriteLine($"[notification] badge {badge}");
        }
    }
}
