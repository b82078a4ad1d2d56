using System;
using TalreLia.Ads;

namespace TalreLia.Analytics
{
    /// <summary>
    /// The paid ad revenue event: revenue, currency code and ad type, in that order.
    /// </summary>
    public class AdRevenueEventKey : IEventKey
    {
        public AdRevenueEventKey(AdRevenue revenue)
        {
            Revenue = revenue;
        }

        public AdRevenue Revenue { get; }

        public string EventName => DefaultEventKeys.EventName.PaidAdRevenue;

        public int ParameterCount => ParameterTypes.Length;

        public string[] ParameterNames { get; } = { DefaultEventKeys.ParameterName.Value, DefaultEventKeys.ParameterName.CurrencyCode, DefaultEventKeys.ParameterName.AdType };

        public Type[] ParameterTypes { get; } = { typeof(double), typeof(string), typeof(int) };

        public int MainParamIndex => 0;
    }
}
