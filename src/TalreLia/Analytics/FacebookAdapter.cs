using Facebook.Unity;
using TalreLia.Ads;
using TalreLia.Analytics.Adapters;

namespace TalreLia.Analytics
{
    /// <summary>
    /// The Facebook adapter of the release set: sends once the SDK has initialized and while
    /// activated. Ad revenue comes through SendAdRevenueEvent only, so its event key is filtered out.
    /// </summary>
    public class FacebookAdapter : FacebookAnalyticsAdapter
    {
        public static FacebookAdapter Instance { get; } = new FacebookAdapter();

        private FacebookAdapter()
        {
            AddFilter(new EventNameFilter(new[] { DefaultEventKeys.EventName.PaidAdRevenue }).Not());
        }

        public bool Initialized { get; private set; }

        public bool IsActivated { get; private set; }

        public string UserId { get; private set; }

        public void InitializeFacebook()
        {
            FB.ActivateApp();
            Initialized = true;
        }

        public void Activate(bool active)
        {
            IsActivated = active;
        }

        public void SetUserId(string userId)
        {
            UserId = userId;
        }

        public void SendAdRevenueEvent(AdRevenue revenue)
        {
            if (Initialized && IsActivated)
                Send(new AdRevenueEventKey(revenue), revenue.Revenue, revenue.CurrencyCode, (int)revenue.AdType);
        }

        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters)
        {
            return Initialized && IsActivated && base._SendEvent(eventKey, parameters);
        }
    }
}
