/*
 * Schedules local re-engagement notifications through the UTNotifications Manager from a JSON
 * config read from RemoteConfigManager, or, when remote config is not in use, from a default JSON
 * string kept on this settings object. Init subscribes to app-start and resume events, then either
 * schedules straight from the fetched config or first validates it and falls back to the default
 * JSON before scheduling. On a first install launch every notification is cancelled; on resume
 * after a real pause the config is revalidated, and a zero-length gap clears the badge. The nested
 * ReengagementNotification parses its delay, time-of-day and repeat strings when validated, and
 * its id comes from its type and hours, so the same entry maps to the same id on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using TalreLia.RemoteConfig;
using UTNotifications;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;

namespace TalreLia.Notification
{
    public partial class ReengagementNotificationManager : SettingsObject<ReengagementNotificationManager>, IInitializable
    {
        /// <summary>
        /// When true, the first launch after install cancels every scheduled notification and then
        /// hides and cancels the ids derived from the current config.
        /// </summary>
        [SerializeField] private bool enablesOnInstall = true;
        /// <summary>
        /// Fallback config, parsed only when remote config is not in use and the fetched config
        /// fails validation; it needs a notifications array with at least one entry that has a body
        /// and a usable delay or time.
        /// </summary>
        [SerializeField, Multiline]
        private string defaultReengagementRemoteConfigJson;
        [SerializeField, Header("Additional Settings Data")] private bool showsDebugLog;
        /// <summary>
        /// Choosing RemoteConfig here makes Init and LoadReengagementNotifications treat remote
        /// config as in use even if it was not refreshed after launch; the field is read the same
        /// way in every build.
        /// </summary>
        [SerializeField] private Mode modeInDevelopmentBuild;

        /// <summary>
        /// Set by InitUTNotifications from RemoteConfigManager; readers check it for null before
        /// use.
        /// </summary>
        [NonSerialized]
        private ReengagementRemoteConfig reengagementConfig;

        private const string ReengagementRemoteConfigKey = "reengagement";
        private const int IdOffset = 1000000000;

        public void Init()
        {
            // Remote config counts as in use when it was refreshed after this run began or when
            // the serialized mode asks for it.
            var useRemoteConfig = Mode.RemoteConfig == modeInDevelopmentBuild
                                  || RemoteConfigManager.Instance.ConfigIsUpdatedAfterAppRuns;

            Events.AppInited.Subscribe((bool isFirstLaunch) =>
            {
                if (enablesOnInstall && isFirstLaunch)
                {
                    ShowLog("Clear All Notifications. (enablesOnInstall is true and this is new install.)");
                    ClearAllNotifications();
                    // If reengagementConfig is still null when this runs, no id is hidden and only
                    // the cancel-all above takes effect.
                    HideAndCancelReengagementNotifications();
                }
            });

            Events.PostAppActivated.AfterAppPaused.Subscribe(gapPausedDuration =>
            {
                // A zero gap means the app was not paused, so only the badge is cleared and the
                // config is not revalidated.
                if (gapPausedDuration == TimeSpan.Zero)
                {
                    ShowLog("Clear App Badges. (It was not paused.)");
                    SetAppBadge(0);
                    return;
                }

                // Only revalidates the config or falls back to the default JSON; nothing is
                // rescheduled here.
                LoadReengagementNotifications();
            });

            // With remote config an invalid fetched config is not replaced:
            // ScheduleReengagementNotifications logs and schedules nothing.
            if (useRemoteConfig)
            {
                ShowLog("Using Remote Config.");
                InitUTNotifications();
                ScheduleReengagementNotifications();
                return;
            }

            ShowLog("Using Default Re-Engagement Remote Config Json.");
            // The callback runs synchronously right after the fetch, so validation and any
            // fallback finish before scheduling reads reengagementConfig.
            InitUTNotifications(delegate
            {
                LoadReengagementNotifications();
                ScheduleReengagementNotifications();
            });
        }

        private void InitUTNotifications(Action inited = null)
        {
            // Each call rereads the stored config, so a default stored by
            // DecodeDefaultReengagementRemoteConfigJson is picked up here.
            reengagementConfig = RemoteConfigManager.Instance.GetConfig<ReengagementRemoteConfig>(ReengagementRemoteConfigKey);
            inited?.Invoke();
        }

        public void LoadReengagementNotifications()
        {
            var useRemoteConfig = Mode.RemoteConfig == modeInDevelopmentBuild
                                  || RemoteConfigManager.Instance.ConfigIsUpdatedAfterAppRuns;

            // ready for notification data
            if (ValidateReengagementRemoteConfig(reengagementConfig, isForCheck: true))
            {
                // A valid config is left as it is; nothing is decoded or stored.
                ShowLogFormat("Reengagement Config Json Validated:\n{0}", reengagementConfig.ToString());
                return;
            }

            // In remote config mode an invalid config is only logged, never replaced by the
            // default.
            if (useRemoteConfig)
            {
                ShowLogFormat(
                    "Invalid Re-engagement Remote Config Json:\n{0}。\nPlease use Remote Config's json value in correct format make notification available.",
                    reengagementConfig?.ToString());
                return;
            }

            ShowLogFormat("Invalid Re-engagement Remote Config Json:\n{0}。\nSet default config.",
                reengagementConfig?.ToString());
            // The result is ignored; when the default JSON is invalid too, reengagementConfig
            // keeps its old value and scheduling later logs and skips.
            DecodeDefaultReengagementRemoteConfigJson();
        }

        private bool ValidateReengagementRemoteConfig(ReengagementRemoteConfig config, bool isForCheck = false)
        {
            if (ReferenceEquals(config, null))
            {
                ShowLog("Invalid Reengagement Remote Config: Json is null or has wrong format.");
                return false;
            }

            // GetValidNotifications returns null when the JSON had no notifications array, and an
            // empty list when no entry passed Validate.
            if (ReferenceEquals(config.GetValidNotifications(), null) || config.GetValidNotifications().Count == 0)
            {
                ShowLog("Invalid Reengagement Remote Config: no notification data.");
                return false;
            }

            return true;
        }

        private void ScheduleReengagementNotifications()
        {
            if (!ValidateReengagementRemoteConfig(reengagementConfig))
            {
                ShowLog("reengagment data is not correct, we can't schedule notification for it");
                return;
            }

            foreach (var n in reengagementConfig.GetValidNotifications())
            {
                // Timed notifications always carry badge 1; only delayed ones use the configured
                // badge.
                var badge = n.Type == ReengagementNotification.NotificationType.Delayed
                    ? n.Badge
                    : 1;

                // Id is the offset plus 0 for delayed or 10 for timed, plus the whole hours of the
                // delay or of the time; a timed 09:30 gives 1000000019. Two notifications in the
                // same type and hour share an id.
                var id = IdOffset
                         + (n.Type == ReengagementNotification.NotificationType.Delayed ? 0 : 10)
                         + n.IdHours;

                // The parsed interval is passed as the repeat, with or without a repeat count; it is
                // zero when no repeat was given.
                var repeat = n.RepeatInterval;

                ShowLogFormat("Schedule Reengagement Notification: {0}", n.ToString());

                SendNotification(id, n.Title, n.Body, n.Schedule, badge, repeat);
            }
        }

        private void HideAndCancelReengagementNotifications()
        {
            // A null config gives null here, and the method returns without touching any id.
            var notifications = reengagementConfig?.GetValidNotifications();
            if (notifications == null)
            {
                return;
            }

            foreach (var n in notifications)
            {
                var id = IdOffset
                         + (n.Type == ReengagementNotification.NotificationType.Delayed ? 0 : 10)
                         + n.IdHours;

                ShowLogFormat("Hide for {0}, id = {1}", n.Schedule, id);
                HideNotification(id);

                ShowLogFormat("Hide for {0}, id = {1} when repeat", n.Schedule + n.RepeatInterval, id + 1000);
                // Also hides the id 1000 above the base, logged against the first repeat time; a
                // delayed entry of "02:00:00" gives ids 1000000002 and 1000001002.
                HideNotification(id + 1000);

                ShowLogFormat("Cancel for {0}, id = {1}", n.Schedule, id);
                // Only the base id is cancelled; the id 1000 above it is hidden but not cancelled.
                CancelNotification(id);
            }
        }

        private void SendNotification(int id, string title, string body, DateTime schedule, int badge, TimeSpan repeat)
        {
            Manager.Instance.ScheduleNotification(id, title, body, schedule, badge, repeat);
        }

        private void HideNotification(int id) => Manager.Instance.HideNotification(id);

        private void CancelNotification(int id) => Manager.Instance.CancelNotification(id);

        private void ClearAllNotifications() => Manager.Instance.CancelAllNotifications();

        private void SetAppBadge(int badge) => Manager.Instance.SetBadge(badge);

        private void ShowLog(string message)
        {
            // Both log helpers do nothing unless showsDebugLog is set, so string.Format is skipped
            // when logging is off, though arguments such as ToString results are still built by
            // the caller.
            if (!showsDebugLog)
            {
                return;
            }

            // The message goes in as a format argument, so braces inside it are printed as they
            // are.
            Debug.LogFormat("<color=#FF7F2A>ReengagementNotificationManager</color> | {0}", message);
        }

        private void ShowLogFormat(string message, params object[] args)
        {
            if (!showsDebugLog)
            {
                return;
            }

            Debug.LogFormat("<color=#FF7F2A>ReengagementNotificationManager</color> | {0}",
                string.Format(message, args));
        }

        public bool DecodeDefaultReengagementRemoteConfigJson()
        {
            // JsonUtility fills only the serialized fields, the strings and badge; the parsed
            // spans and type are set later when GetValidNotifications calls Validate.
            var configInJson = JsonUtility.FromJson<ReengagementRemoteConfig>(defaultReengagementRemoteConfigJson);
            if (!ValidateReengagementRemoteConfig(configInJson, isForCheck: true))
            {
                return false;
            }

            // Stores the parsed default under the same key InitUTNotifications reads, so the call
            // below makes it the current reengagementConfig.
            RemoteConfigManager.Instance.SetConfig(ReengagementRemoteConfigKey, configInJson);
            InitUTNotifications();
            return true;
        }

        [Serializable]
        private class ReengagementRemoteConfig : RemoteConfigJson
        {
            [SerializeField]
            private ReengagementNotification[] notifications;

            public List<ReengagementNotification> GetValidNotifications()
            {
                // Entries already valid are kept without rechecking; every other entry is
                // validated again on each call, and that first validation is what fills the parsed
                // schedule and repeat fields.
                return notifications?.Where(n => n.IsValid || n.Validate()).ToList();
            }

            public override string ToString()
            {
                var sb = new StringBuilder("Reengagement Remote Config:\n");
                var validNotifications = GetValidNotifications();
                if (validNotifications != null)
                {
                    foreach (var n in validNotifications)
                    {
                        sb.AppendFormat("    {0}\n", n.ToString());
                    }
                }

                return sb.ToString();
            }
        }

        [Serializable]
        private class ReengagementNotification
        {
            [SerializeField] private string title;
            [SerializeField] private string body;
            [SerializeField] private int badge;
            [SerializeField] private string delay;
            private TimeSpan _delay;

            [SerializeField] private string time;
            private TimeSpan _time;

            /// <summary>
            /// Written as an interval, optionally followed by 'x' and a count, for example
            /// "1.00:00:00x3" for a daily repeat with count 3.
            /// </summary>
            [SerializeField] private string repeat;
            private TimeSpan _repeatInterval;
            private int _repeatCount;
            private const char RepeatSplitter = 'x';

            /// <summary>
            /// Stays Undefined until Validate runs; Schedule and IdHours treat any type other than
            /// Delayed as timed.
            /// </summary>
            private NotificationType _type = NotificationType.Undefined;
            private bool isValid;
            private bool isValidated;
            public string Title => title;
            public string Body => body;
            public int Badge => badge;
            /// <summary>
            /// Schedule is computed on every read from the current time; a delayed one is now plus
            /// the delay, a timed one is the next coming time of day: today's, or tomorrow's once
            /// today's has passed.
            /// </summary>
            public DateTime Schedule => Type == NotificationType.Delayed
                ? SystemTime.Now().Add(_delay)
                : SystemTime.Now().Date.AddDays(SystemTime.Now().TimeOfDay < _time ? 0 : 1).Add(_time);
            public TimeSpan RepeatInterval => _repeatInterval;
            /// <summary>
            /// Whole hours of the delay or of the time of day, the same on every run.
            /// </summary>
            public int IdHours => (int)(Type == NotificationType.Delayed ? _delay : _time).TotalHours;
            public int RepeatCount => _repeatCount;
            public NotificationType Type => _type;
            public bool IsValid => isValid;

            /// <summary>
            /// Each exit sets isValid and returns it; values parsed by earlier steps keep their
            /// values even when a later step fails.
            /// </summary>
            public bool Validate()
            {
                // 1. Identify type of the notification
                if (string.IsNullOrWhiteSpace(delay) && string.IsNullOrWhiteSpace(time))
                {
                    _type = NotificationType.Undefined;
                    isValid = false;
                    isValidated = true;
                    return isValid;
                }

                // A non-blank delay wins when both delay and time are given, so such an entry is
                // scheduled as delayed.
                if (string.IsNullOrWhiteSpace(delay))
                {
                    _type = NotificationType.Timed;
                }
                else
                {
                    _type = NotificationType.Delayed;
                }

                // 2. Check body
                if (!ValidateBody())
                {
                    isValid = false;
                    isValidated = true;
                    return isValid;
                }

                // 3. Check schedule
                if (!ValidateSchedule())
                {
                    isValid = false;
                    isValidated = true;
                    return isValid;
                }

                // 4. Check repeat setting
                if (string.IsNullOrWhiteSpace(repeat))
                {
                    _repeatCount = 0;
                    _repeatInterval = TimeSpan.Zero;
                    isValid = true;
                    isValidated = true;
                    return isValid;
                }

                if (!ValidateRepeat())
                {
                    isValid = false;
                    isValidated = true;
                    return isValid;
                }

                isValid = true;
                isValidated = true;
                return isValid;
            }

            private bool ValidateBody()
            {
                return !string.IsNullOrWhiteSpace(body);
            }

            private bool ValidateSchedule()
            {
                switch (_type)
                {
                    case NotificationType.Delayed:
                    {
                        // The delay must parse as a TimeSpan and be zero or more; "02:00:00" gives
                        // two hours and "1.00:00:00" one day.
                        if (!TimeSpan.TryParse(delay, out var d)
                            || TimeSpan.Zero > d)
                        {
                            return false;
                        }

                        _delay = d;
                        return true;
                    }

                    case NotificationType.Timed:
                    {
                        // Both ends are allowed: "07:00" and "22:00" pass, while "6:59" and
                        // "22:01" fail.
                        if (!TimeSpan.TryParse(time, out var t)
                            || TimeSpan.FromHours(7) > t // after 7 am
                            || TimeSpan.FromHours(22) < t) // not later than 10 pm
                        {
                            return false;
                        }

                        _time = t;
                        return true;
                    }
                    case NotificationType.Undefined: return false;
                    default: return false;
                }
            }

            private bool ValidateRepeat()
            {
                // Split on 'x': "12:00:00x3" gives a twelve-hour interval and a count of 3, while
                // "12:00:00" alone gives count 0.
                var substr = repeat.Split(RepeatSplitter);
                if (string.IsNullOrWhiteSpace(substr[0]))
                {
                    return false;
                }

                if (!TimeSpan.TryParse(substr[0], out var interval))
                {
                    return false;
                }

                if (TimeSpan.Zero > interval)
                {
                    return false;
                }

                var count = 0;

                // The count is read only when there are exactly two parts; with more parts it
                // stays 0 and the repeat is still accepted.
                if (2 == substr.Length)
                {
                    // An unparsable count, as in "12:00:00xabc", falls back to 0 instead of
                    // failing.
                    if (!int.TryParse(substr[1], out count))
                    {
                        count = 0;
                    }

                    // Only a negative count, as in "12:00:00x-2", rejects the entry.
                    if (0 > count)
                    {
                        return false;
                    }
                }

                _repeatCount = count;
                _repeatInterval = interval;

                return true;
            }

            public override string ToString()
            {
                // The text reads Schedule, so the printed time is worked out at the moment of the
                // call.
                var info = Type == NotificationType.Delayed
                    ? string.Format("delayed: {0}", delay)
                    : string.Format("time: {0}", time);

                if (0 < RepeatCount)
                {
                    return string.Format("[{1}] title: {2}; body: {3}; schedule: next {4}, repeat for {5} times at {6}.",
                        isValid ? "Available" : "Disabled", info, title, body, Schedule.ToString(),
                        _repeatCount > 0 ? _repeatCount.ToString() : "*(infinite)", RepeatInterval.ToString());
                }

                return string.Format("[{1}] title: {2}; body: {3}; schedule: at {4}, no repeat.",
                    isValid ? "Available" : "Disabled", info, title, body, Schedule.ToString());
            }

            /// <summary>
            /// Undefined marks an entry with neither delay nor time, or one not yet validated.
            /// </summary>
            public enum NotificationType
            {
                Undefined = -1,
                Delayed = 0,
                Timed = 1,
            }
        }

        /// <summary>
        /// Only RemoteConfig changes behavior; any other value leaves the choice to
        /// ConfigIsUpdatedAfterAppRuns.
        /// </summary>
        private enum Mode
        {
            DefaultJson = 0,
            RemoteConfig = 1,
        }
    }
}
