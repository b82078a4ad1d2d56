/*
 * AnalyticsManager is a single shared adapter that passes each event on to a list of other
 * analytics adapters. The first read of Instance builds the release set of adapters. Nothing is
 * sent until Activate(true) is called. After that, _SendEvent calls every adapter in turn and
 * reports success if any of them accepted the event. The helper methods build an event key and
 * positional values for purchases, ad revenue and named string events, then hand them to
 * SendEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalreLia.Ads;
using TalreLia.Analytics.Adapters;
using TalreLia.Store.Purchase;
using UnityEngine;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Used as an interface adapter for analytics systems.
    /// </summary>
    public class AnalyticsManager : AnalyticsAdapter
    {
        static AnalyticsManager instance;
        public static AnalyticsManager Instance
        {
            get
            {
                // The instance is created lazily on the first read, and later reads return that
                // same object.
                if (instance == null)
                {
                    instance = CreateForRelease();
                }
                return instance;
            }
        }

        public static AnalyticsManager Default => Instance;

        public bool IsActivated { get; protected set; }

        public void Activate(bool active)
        {
            if (IsActivated != active)
            {
                IsActivated = active;
            }
        }

        /// <summary>
        /// Adapters are called in the order they are added here.
        /// </summary>
        static AnalyticsManager CreateForRelease()
        {
            var actual = new AnalyticsManager();
            actual.AddAdapter(LogAdapter.Instance);
            actual.AddAdapter(FacebookAdapter.Instance);
            actual.AddAdapter(FirebaseAdapter.Instance);
            actual.AddAdapter(AdjustAnalyticsAdapter.CreateDefault());

            return actual;
        }

        /// <summary>
        /// This manager has no adapters, so every send on it returns false even when it is
        /// activated.
        /// </summary>
        static AnalyticsManager CreateForDebug()
        {
            return new AnalyticsManager();
        }

        List<AnalyticsAdapter> adapters = new List<AnalyticsAdapter>();

        /// <summary>
        /// An adapter that is not an AnalyticsAdapter is ignored without error, and adding the same
        /// adapter twice keeps a single entry.
        /// </summary>
        void AddAdapter(IAdapter adapter)
        {
            var actualAdapter = adapter as AnalyticsAdapter;
            if (actualAdapter != null && !adapters.Contains(actualAdapter))
                adapters.Add(actualAdapter);
        }

        void RemoveAdapter(IAdapter adapter)
        {
            var actualAdapter = adapter as AnalyticsAdapter;
            if (actualAdapter != null && adapters.Contains(actualAdapter))
                adapters.Remove(actualAdapter);
        }

        protected internal override bool _SendEvent(IEventKey eventKey, params object[] parameters)
        {
            if (!IsActivated) return false;

            var result = false;
            // Every adapter is called, even after one has succeeded. The result is true if at
            // least one of them returned true; for example, results of false, true, false give
            // true. An empty list gives false.
            for (int index = 0; index < adapters.Count; index++)
            {
                var sendingResult = adapters[index]._SendEvent(eventKey, parameters);
                result = sendingResult || result;
            }

            return result;
        }

        public void SendPurchaseEvent(Product product)
        {
            var parameters = new UserDataCustomParameters()
                .Add("content_id", product.Key)
                .Add("content_type", "product")
                .Add("transaction_type", product.IsSubscription ? "subscription" : "purchase");

            // Only subscriptions get this extra parameter.
            if (product.IsSubscription) parameters.Add("subscribe_action", "initial");

            // Price and currency code are passed as positional values after the key.
            SendEvent(new UserDataEventKey(UserDataEventIds.Purchase, parameters), product.Price, product.CurrencyCode);
        }

        public void SendAdRevenueEvent(AdRevenue revenue)
        {
            // The ad type is sent as its integer value, not its name.
            SendEvent(new AdRevenueEventKey(revenue), revenue.Revenue, revenue.CurrencyCode, (int)revenue.AdType);
        }

        /// <summary>
        /// Sends an event given by its name and named string values; Empty parameters are left out.
        /// </summary>
        public bool LogEvent(string eventName, params EventParameter[] parameters)
        {
            // Only parameters with a null name are dropped. Names and values both come from the
            // same filtered array, so they stay paired; for example, (a,"1"), (null,"2"), (b,"3")
            // give names [a,b] and values ["1","3"].
            var named = parameters.Where(p => p.Name != null).ToArray();
            return SendEvent(new LoggedEventKey(eventName, named.Select(p => p.Name).ToArray()), named.Select(p => (object)p.Value).ToArray());
        }

        public bool LogLevelSuccess(string level, float score)
        {
            // The score is formatted with the invariant culture, so 2.5 is always sent as "2.5",
            // never "2,5".
            return LogEvent(DefaultEventKeys.EventName.EndStage,
                new EventParameter(DefaultEventKeys.ParameterName.StageName, level),
                new EventParameter("clear", "true"),
                new EventParameter(DefaultEventKeys.ParameterName.Score, score.ToString(CultureInfo.InvariantCulture)));
        }

        class LoggedEventKey : IEventKey
        {
            public LoggedEventKey(string eventName, string[] parameterNames)
            {
                EventName = eventName;
                ParameterNames = parameterNames;
                // Every parameter is declared as a string, which matches the string values that
                // LogEvent passes.
                ParameterTypes = parameterNames.Select(_ => typeof(string)).ToArray();
            }

            public string EventName { get; }
            public int ParameterCount => ParameterTypes.Length;
            public string[] ParameterNames { get; }
            public Type[] ParameterTypes { get; }
            public int MainParamIndex => -1;
        }
    }
}
