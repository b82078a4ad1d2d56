// Stand-in for the parts of the Adjust SDK for Unity (com.adjust.sdk) that the game does not ship: starts at
// once with an organic attribution and keeps the events it is told; it prints them, the ad revenue and conversion value too.
// No network. Not Adjust's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Production }

    public class AdjustConfig
    {
        public const string AdjustAdRevenueSourceAppLovinMAX = "applovin_max_sdk";

        internal readonly string appToken;
        internal readonly AdjustEnvironment environment;
        internal Action<AdjustAttribution> attributionChangedDelegate;

        public AdjustConfig(string appToken, AdjustEnvironment environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate) =>
            this.attributionChangedDelegate = attributionChangedDelegate;
    }

    public class AdjustAttribution
    {
        public string network { get; set; }
    }

    public class AdjustEvent
    {
        public readonly string eventToken;
        public readonly Dictionary<string, string> callbackParameters = new Dictionary<string, string>();

        public AdjustEvent(string eventToken) => this.eventToken = eventToken;

        public void addCallbackParameter(string key, string value) => callbackParameters[key] = value;
    }

    public class AdjustAdRevenue
    {
        internal readonly string source;
        internal double? revenue;
        internal string currency, adRevenueNetwork, adRevenueUnit, adRevenuePlacement;

        public AdjustAdRevenue(string source) => this.source = source;

        public void setRevenue(double amount, string currency) { revenue = amount; this.currency = currency; }
        public void setAdRevenueNetwork(string adRevenueNetwork) => this.adRevenueNetwork = adRevenueNetwork;
        public void setAdRevenueUnit(string adRevenueUnit) => this.adRevenueUnit = adRevenueUnit;
        public void setAdRevenuePlacement(string adRevenuePlacement) => this.adRevenuePlacement = adRevenuePlacement;
    }

    public static class Adjust
    {
        public static AdjustConfig Config { get; private set; }
        public static bool Enabled { get; private set; } = true;
        public static List<AdjustEvent> TrackedEvents { get; } = new List<AdjustEvent>();

        public static void start(AdjustConfig config)
        {
            Config = config;
            Console.WriteLine($"[adjust] started app {config.appToken} ({config.environment.ToString().ToLowerInvariant()})");
            // The delegate runs synchronously inside start, before it returns. The real SDK calls
            // it later, once its server has answered with an attribution.
            config.attributionChangedDelegate?.Invoke(new AdjustAttribution { network = "Organic" });
        }

        public static void setEnabled(bool enabled)
        {
            Enabled = enabled;
            Console.WriteLine($"[adjust] {(enabled ? "enabled" : "disabled")}");
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (Config == null || !Enabled)
                return;
            TrackedEvents.Add(adjustEvent);
            Console.WriteLine($"[adjust] event {adjustEvent.eventToken} {string.Join(", ", adjustEvent.callbackParameters.Select(p => $"{p.Key}={p.Value}"))}".TrimEnd());
        }

        public static void trackAdRevenue(AdjustAdRevenue adRevenue)
        {
            if (Config == null || !Enabled)
                return;
            Console.WriteLine($"[adjust] ad revenue {adRevenue.revenue} {adRevenue.currency} from {adRevenue.adRevenueNetwork} ({adRevenue.source}) unit {adRevenue.adRevenueUnit}");
        }

        public static void updateConversionValue(int conversionValue) => Console.WriteLine($"[adjust] conversion value {conversionValue}");
    }

    /// <summary>The SDK's JSON helper: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;.</summary>
    public static class Json
    {
        public static object Deserialize(string json) => json == null ? null : ToObject(JToken.Parse(json));

        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        private static object ToObject(JToken token) => token switch
        {
            JObject o => o.Properties().ToDictionary(p => p.Name, p => ToObject(p.Value)),
            JArray a => a.Select(ToObject).ToList(),
            JValue v => v.Value,
            _ => null,
        };
    }
}
