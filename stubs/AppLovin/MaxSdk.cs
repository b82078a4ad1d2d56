// Stand-in for the AppLovin MAX Unity SDK: an ad asked for is loaded a second of frames later; shown,
// it is printed and runs its reward (rewarded ads) and hidden callbacks. Its start is reported at the end
// of the frame, with the consent geography of the device's region; the consent flags it is told are printed (the
// age flag kept). No network. Not AppLovin's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MaxSdk
{
    /// <summary>Frames an ad takes to load.</summary>
    public const int LoadFrames = 60;

    private static readonly Dictionary<string, int> readyAtFrame = new Dictionary<string, int>();

    public static bool IsInitialized { get; private set; }

    public enum ConsentFlowUserGeography { Gdpr, Other }

    public class SdkConfiguration
    {
        public ConsentFlowUserGeography ConsentFlowUserGeography { get; internal set; }
    }

    public static bool? IsAgeRestrictedUser { get; private set; }

    /// <summary>Starts with no ad loaded.</summary>
    public static void InitializeSdk()
    {
        IsInitialized = true;
        readyAtFrame.Clear();
        Console.WriteLine("[ads] MAX initialized");
        var config = new SdkConfiguration { ConsentFlowUserGeography = StandIn.Device.IsInGdprRegion ? ConsentFlowUserGeography.Gdpr : ConsentFlowUserGeography.Other };
        StandIn.Engine.RunWhen(() => true, () => MaxSdkCallbacks.Initialized(config));
    }

    public static void SetHasUserConsent(bool hasUserConsent) => Console.WriteLine($"[ads] MAX user consent {hasUserConsent}");

    public static void SetIsAgeRestrictedUser(bool isAgeRestrictedUser)
    {
        IsAgeRestrictedUser = isAgeRestrictedUser;
        Console.WriteLine($"[ads] MAX age restricted {isAgeRestrictedUser}");
    }

    public static void LoadInterstitial(string adUnitId) => Load(adUnitId);

    public static void LoadRewardedAd(string adUnitId) => Load(adUnitId);

    public static bool IsInterstitialReady(string adUnitId) => IsReady(adUnitId);

    public static bool IsRewardedAdReady(string adUnitId) => IsReady(adUnitId);

    public static void ShowInterstitial(string adUnitId)
    {
        if (!Show(adUnitId, "interstitial"))
            return;
        MaxSdkCallbacks.Interstitial.Hidden(adUnitId);
    }

    public static void ShowRewardedAd(string adUnitId)
    {
        if (!Show(adUnitId, "rewarded"))
            return;
        Console.WriteLine($"[ads] reward given by {adUnitId}");
        MaxSdkCallbacks.Rewarded.ReceivedReward(adUnitId);
        MaxSdkCallbacks.Rewarded.Hidden(adUnitId);
    }

    private static void Load(string adUnitId)
    {
        if (IsInitialized && !readyAtFrame.ContainsKey(adUnitId))
            readyAtFrame[adUnitId] = Time.frameCount + LoadFrames;
    }

    private static bool IsReady(string adUnitId) => readyAtFrame.TryGetValue(adUnitId, out var frame) && Time.frameCount >= frame;

    private static bool Show(string adUnitId, string kind)
    {
        if (!IsReady(adUnitId))
            return false;
        readyAtFrame.Remove(adUnitId);
        Console.WriteLine($"[ads] {kind} ad shown: {adUnitId}");
        return true;
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdk.SdkConfiguration> OnSdkInitializedEvent;

    internal static void Initialized(MaxSdk.SdkConfiguration config) => OnSdkInitializedEvent?.Invoke(config);

    public static class Interstitial
    {
        public static event Action<string> OnAdHiddenEvent;

        internal static void Hidden(string adUnitId) => OnAdHiddenEvent?.Invoke(adUnitId);
    }

    public static class Rewarded
    {
        public static event Action<string> OnAdReceivedRewardEvent;

        public static event Action<string> OnAdHiddenEvent;

        internal static void ReceivedReward(string adUnitId) => OnAdReceivedRewardEvent?.Invoke(adUnitId);

        internal static void Hidden(string adUnitId) => OnAdHiddenEvent?.Invoke(adUnitId);
    }
}
