namespace TalreLia.Analytics.Adapters {
    using UnityEngine;

    public class AdjustAnalyticsAdapter : FilteredAnalyticsAdapter {
        public static AdjustAnalyticsAdapter CreateDefault() { return null; }

        /// <summary>
        /// Subclasses of FilteredAnalyticsAdapter implement Send as the step that forwards the
        /// event to the attribution service.
        /// </summary>
        protected override void Send(IEventKey eventKey, params object[] parameters) {
            Analytics.TaskRunner.RunOnMainThread(() => { });
        }
    }
}
