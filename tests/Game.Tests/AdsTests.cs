/*
 * Drives the game's advertising through its scene and checks the outcome in the recorded Firebase,
 * Adjust and PlayerPrefs data. It covers the rewarded skip button, interstitials gated by the
 * default rule, mediation rewards and impression revenue, the Adjust impression milestone, the
 * advertising id and consent per region. It also pins down how the play-count, interval and
 * combined conditions decide. Tests never read the real clock. SystemTime.Now returns the now
 * field, so a test moves time only by reassigning it, and conditions measured in seconds see
 * exactly the steps the test takes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.adjust.sdk;
using Firebase.Analytics;
using StandIn;
using TalreLia;
using TalreLia.Ads;
using TalreLia.Analytics;
using TalreLia.Conditions;
using TalreLia.Consent;
using TalreLia.User;
using UnityEngine;
using Xunit;
using static TalreLia.Calculator.CompareOperation;

/// <summary>The ads' settings, the user's data and Adjust's milestones start afresh for each test, on a clock the test moves.</summary>
public class AdsTests : SceneTest
{
    /// <summary>
    /// Read when the instance is built, before any test body changes the region, so Dispose can put
    /// the original culture back.
    /// </summary>
    private readonly CultureInfo culture = CultureInfo.CurrentCulture;

    private DateTime now = new DateTime(2024, 3, 1, 12, 0, 0);

    public AdsTests()
    {
        RenewAll();
        // The lambda reads the field each time it is called, so later reassignments of now are
        // seen by all code that asks SystemTime.
        SystemTime.Now = () => now;
    }

    public override void Dispose()
    {
        // The culture goes back first, so the managers renewed next, and the tests that follow,
        // see the original region, not the one a test chose.
        InRegionOf(culture);
        RenewAll();
        base.Dispose();
    }

    /// <summary>The device's region follows its culture.</summary>
    private static void InRegionOf(CultureInfo culture)
    {
        CultureInfo.CurrentCulture = culture;
        // .NET caches region data such as RegionInfo.CurrentRegion; clearing it makes the region
        // follow the culture just set.
        CultureInfo.CurrentCulture.ClearCachedData();
    }

    private static void RenewAll()
    {
        Renew<UserDataManager>();
        Renew<AdManager>();
        Renew<AdjustEventManager>();
    }

    /// <summary>
    /// The saved user data as text; tests look for fragments such as "TotalInterstitials":1, in it.
    /// </summary>
    private static string UserData => PlayerPrefs.GetString("UserData");

    /// <summary>
    /// Counts all ad_impression events logged so far; tests compare the count before and after an
    /// action.
    /// </summary>
    private static int ImpressionsInFirebase => FirebaseAnalytics.LoggedEvents.Count(e => e.Name == FirebaseAnalytics.EventAdImpression);

    /// <summary>
    /// The parameters of the newest ad_impression, joined by spaces as name=value pairs, for
    /// example ad_format=Interstitial. Last throws if no impression has been logged.
    /// </summary>
    private static string LastImpression => string.Join(" ", FirebaseAnalytics.LoggedEvents.Last(e => e.Name == FirebaseAnalytics.EventAdImpression).Parameters.Select(p => p.ToString()));

    [Fact]
    public void TheSkipButtonWaitsForItsAdAndSkipsAfterTheReward()
    {
        Start(0.2f);
        var skip = Find("Canvas/InGamePanel/SkipButton");
        skip.GetComponent<StageSkipButton>().Show();
        Host.RunSeconds(0.5f);
        // Half a second after Show, the button still waits for its ad. By 3 s it is interactable.
        Assert.False(skip.GetComponent<SolroTix.UGUIButton>().interactable);

        Host.RunSeconds(2.5f);
        Assert.True(skip.GetComponent<SolroTix.UGUIButton>().interactable);
        Tap(skip);

        Assert.Contains("\"StageLevel\":1", PlayerPrefs.GetString("SaveData"));
        Assert.Equal(1, UserDataManager.Instance.GetRewardsOfTheDay());
        // The clock never moved, so the time since the reward just granted is exactly zero.
        Assert.Equal(TimeSpan.Zero, UserDataManager.Instance.GetTimeSpanFromLastReward());
    }

    [Fact]
    public void AnInterstitialEndsTheStageOnceTheDefaultRuleHoldsWithTheCountsSaved()
    {
        Start(3f);
        var user = UserDataManager.Instance;
        user.IncrementGamePlayCount(false, 17);
        now = now.AddSeconds(100);
        var impressions = ImpressionsInFirebase;

        GamePlayManager.Instance.GameOver();
        // The first game over shows nothing: the count of impressions is unchanged.
        Assert.Equal(impressions, ImpressionsInFirebase);

        GamePlayManager.Instance.Retry();
        Host.RunSeconds(3f);
        GamePlayManager.Instance.GameOver();
        Assert.Equal(impressions + 1, ImpressionsInFirebase);
        Assert.Contains("ad_format=Interstitial", LastImpression);
        Assert.Equal(0, user.GetGamesFromLastInterstitial());
        Assert.Contains("\"TotalInterstitials\":1,", UserData);
        // Showing the interstitial resets the games counted since the last one to 0. It saves the
        // total and the play count at which it was shown.
        Assert.Contains("\"GamesAtLastInterstitial\":19,", UserData);

        GamePlayManager.Instance.Retry();
        Host.RunSeconds(3f);
        GamePlayManager.Instance.GameOver();
        // Right after, with the clock not moved, a further game over shows no second interstitial.
        Assert.Equal(impressions + 1, ImpressionsInFirebase);
    }

    [Fact]
    public void TheMediationShowsItsAdsAndReportsRevenueRewardsAndImpressions()
    {
        AdjustEventManager.Load();
        Start(2f);
        var ads = AdManager.Instance;
        var mediation = ads.Mediation;
        // Within 2 s of starting, the mediation has loaded both ad kinds.
        Assert.True(mediation.IsInterstitialLoaded && mediation.IsRewardedAdLoaded);
        AdReward reward = null;
        mediation.OnRewardedAdReceivedReward += (unit, given) => reward = given;

        mediation.ShowRewardedAd();
        Assert.Equal(("Reward", 1f), (reward.Label, reward.Amount));
        Assert.Equal(1, UserDataManager.Instance.GetRewardsOfTheDay());
        Assert.Contains("value=0.0015 level=1 level_name=1 ad_unit_name=ca-app-pub-0000000000000000/1000000002 ad_format=Rewarded", LastImpression);
        // A shown rewarded ad is used up. A new one is loaded within the next second.
        Assert.False(mediation.IsRewardedAdLoaded);
        Host.RunSeconds(1f);
        Assert.True(mediation.IsRewardedAdLoaded);

        UserDataManager.Instance.IncrementGamePlayCount(false, 19);
        // Each round moves the clock 100 s, adds a play and waits 1 s for the interstitial to
        // reload. All five rounds must pass the rule. The fifth impression makes Adjust track its
        // milestone token and log it.
        for (int shown = 0; shown < 5; shown++)
        {
            now = now.AddSeconds(100);
            UserDataManager.Instance.IncrementGamePlayCount(false);
            Host.RunSeconds(1f);
            Assert.True(ads.ShowInterstitialIfSatisfied());
        }
        Assert.Equal("tok_interstitial_impression_5", Adjust.TrackedEvents.Last().eventToken);
        Assert.Contains("interstitial_impression_5", PlayerPrefs.GetString("AdjustEventLog"));
    }

    [Fact]
    public void TheAdvertisingIdIsTheDevicesOwn()
    {
        var bridge = new GameObject().AddComponent<AdvertisingIdentifierObject>();
        string id = null;
        bridge.GetAdvertisingIdentifier(given => id = given);
        // The identifier comes back through the callback only after a frame has run.
        Host.Step();

        Assert.Equal("AdvertisingIdentifierObject", bridge.name);
        Assert.Equal(Device.AdvertisingId, id);
    }

    [Fact]
    public void ConsentGivenOrRefusedIsKeptAndReportedAfterARestart()
    {
        // A German culture puts the device in the GDPR region, so the consent form is shown.
        InRegionOf(new CultureInfo("de-DE"));
        ConsentChecker.Status? applovin = null;
        // A zero timeout makes the AppLovin check report Failed at start, before any choice is
        // made.
        ApplovinConsentChecker.Instance.Init(TimeSpan.Zero, status => applovin = status);
        var (stdout, printed) = (Console.Out, new System.IO.StringWriter());
        // Console output is captured only while the game starts, to read the line the mediation
        // prints about MAX consent.
        Console.SetOut(printed);
        Start(1f);
        Console.SetOut(stdout);
        Assert.Equal(ConsentChecker.Status.Failed, applovin);
        Assert.Contains("[ads] MAX user consent False", printed.ToString());
        Tap(Find("ConsentForm/DoNotConsent"));
        Assert.Equal(ConsentChecker.Status.Denied, AdmobConsentChecker.Instance.GetConsent());
        // The refusal reaches AdMob. IronSource stays Failed, since no consent was given.
        Assert.Equal(ConsentChecker.Status.Failed, IronsourceConsentChecker.Instance.GetConsent());

        Restart();
        Assert.Null(Host.FindPath("ConsentForm"));
        Assert.Equal(ConsentChecker.Status.Denied, AdmobConsentChecker.Instance.GetConsent());
        // After a restart the refusal is read back from storage: the form stays closed and the
        // user counts as sensitive.
        Assert.Equal(Ternary.True, AdmobConsentChecker.Instance.GetSensitivity());

        // Pointing persistent data at a new folder leaves nothing saved there, so the next restart
        // asks again.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Application.persistentDataPath + "-other");
        Restart();
        Tap(Find("ConsentForm/Consent"));
        Restart();
        Assert.Equal(ConsentChecker.Status.Consented, AdmobConsentChecker.Instance.GetConsent());
        Assert.Equal(ConsentChecker.Status.Consented, ApplovinConsentChecker.Instance.GetConsent());
        Assert.Equal(ConsentChecker.Status.Consented, IronsourceConsentChecker.Instance.GetConsent());
        // Consent given on the form reaches all three checkers after a restart, and also the
        // IronSource agent. The AppLovin callback registered at the start is called again with
        // Consented.
        Assert.True(IronSource.Agent.Consent);
        Assert.Equal(ConsentChecker.Status.Consented, applovin);
    }

    [Fact]
    public void OutsideTheGdprRegionNoConsentIsAskedAndAppLovinFollowsAdMob()
    {
        // The invariant culture has no country, so the device counts as outside the GDPR region.
        InRegionOf(CultureInfo.InvariantCulture);
        Start(1f);

        Assert.Null(Host.FindPath("ConsentForm"));
        Assert.Equal(Ternary.False, AdmobConsentChecker.Instance.GetSensitivity());
        Assert.Equal(Ternary.False, ApplovinConsentChecker.Instance.GetSensitivity());
        Assert.Equal(ConsentChecker.Status.Consented, ApplovinConsentChecker.Instance.GetConsent());
        Assert.False(MaxSdk.IsAgeRestrictedUser);

        ApplovinConsentChecker.Instance.Reset();
        IronsourceConsentChecker.Instance.Reset();
        ConsentChecker.Status? reported = null;
        IronsourceConsentChecker.Instance.Init(TimeSpan.Zero, status => reported = status);
        // After a reset, a new IronSource check with a zero timeout fails and leaves its
        // sensitivity NotSet. AppLovin, reset too, reports Unknown.
        Assert.Equal((ConsentChecker.Status.Failed, Ternary.NotSet), (reported.Value, IronsourceConsentChecker.Instance.GetSensitivity()));
        Assert.Equal(Ternary.Unknown, ApplovinConsentChecker.Instance.GetSensitivity());
    }

    [Fact]
    public void PlayCountConditionsCountThePlayAboutToStart()
    {
        var user = UserDataManager.Instance;
        user.Login();
        var fromInstall = ConditionFactory.PlayCountFromInstall(3);
        var fromOpen = ConditionFactory.PlayCountFromOpen(2);
        var atMostTwo = ConditionFactory.PlayCountFromInstall(2, GreaterThanOrEqualTo);
        var fromInterstitial = ConditionFactory.PlayCountFromLastInterstitialAd(2);

        user.IncrementGamePlayCount(true);
        // Each condition compares its number with the plays so far plus the one about to start.
        // After one play that is 2. From install: 3 ≤ 2 fails. From open: 2 ≤ 2 holds.
        // GreaterThanOrEqualTo: 2 ≥ 2 holds. With no interstitial yet: 2 ≤ 2 holds.
        Assert.Equal((false, true, true, true), (fromInstall.IsSatisfied(), fromOpen.IsSatisfied(), atMostTwo.IsSatisfied(), fromInterstitial.IsSatisfied()));
        user.IncrementGamePlayCount(false);
        // After two plays the value is 3. So 3 ≤ 3 holds, and 2 ≥ 3 fails.
        Assert.Equal((true, false), (fromInstall.IsSatisfied(), atMostTwo.IsSatisfied()));

        user.IncrementInterstitialCount();
        // An interstitial resets its play count. 2 ≤ 0 + 1 fails until one more play.
        Assert.False(fromInterstitial.IsSatisfied());
        user.IncrementGamePlayCount(false);
        Assert.True(fromInterstitial.IsSatisfied());
    }

    [Fact]
    public void IntervalConditionsMeasureFromInstallOpenAndTheLastAds()
    {
        var user = UserDataManager.Instance;
        user.Login();
        var conditions = new[]
        {
            ConditionFactory.IntervalFromInstall(100), ConditionFactory.IntervalFromOpen(100),
            ConditionFactory.IntervalFromLastInterstitialAd(100), ConditionFactory.IntervalFromLastRewardAdSuccess(100),
        };
        // No ad yet: any time has passed since the last one.
        Assert.Equal(new[] { false, false, true, true }, conditions.Select(c => c.IsSatisfied()));
        user.IncrementInterstitialCount();
        user.IncrementRewardCount();

        now = now.AddSeconds(99);
        // At 99 s since install, open and both ads, no 100 s interval has passed.
        Assert.All(conditions, c => Assert.False(c.IsSatisfied()));
        now = now.AddSeconds(1);
        // At exactly 100 s every interval holds: the bound is inclusive.
        Assert.All(conditions, c => Assert.True(c.IsSatisfied()));
        user.IncrementRewardCount();
        // A new reward restarts only the reward interval.
        Assert.Equal(new[] { true, true, true, false }, conditions.Select(c => c.IsSatisfied()));
        // With GreaterThan the span must exceed the elapsed time, here zero, so it holds.
        Assert.True(ConditionFactory.IntervalFromLastRewardAdSuccess(new UnityTimeSpan(0, 1, 0), GreaterThan).IsSatisfied());
    }

    [Fact]
    public void CombinedConditionsFollowTheirParts()
    {
        bool flag = false;
        var wrapped = ConditionFactory.Wrapped(() => flag);

        // With no parts, All holds and Any fails.
        Assert.True(ConditionFactory.All().IsSatisfied());
        Assert.False(ConditionFactory.Any().IsSatisfied());
        Assert.False(ConditionFactory.All(ConditionFactory.Satisfied(), wrapped).IsSatisfied());
        Assert.True(ConditionFactory.Any(ConditionFactory.NonSatisfied(), wrapped.Not()).IsSatisfied());
        flag = true;
        Assert.True(ConditionFactory.All(ConditionFactory.Satisfied(), wrapped).IsSatisfied());
        Assert.False(wrapped.Not().IsSatisfied());
        Assert.False(ConditionFactory.Probability(0f).IsSatisfied());
        // Probability 1 holds on every one of 100 draws; probability 0 never holds.
        Assert.True(Enumerable.Range(0, 100).All(_ => ConditionFactory.Probability(1f).IsSatisfied()));
        // Only the first two parts of the default interstitial rule are pinned: at least 20 plays
        // and at least 2 plays since the last interstitial, counting the play about to start.
        Assert.Equal("PlayCountFromInstallCondition (count:20, compare:LessThanOrEqualTo)&&PlayCountFromLastInterstitialAdCondition (count:2, compare:LessThanOrEqualTo)",
            string.Join("&&", DefaultConditionFactory.CreateDefaultConditionToShowInterstitalAds().ToString().Split("&&").Take(2)));
    }
}
