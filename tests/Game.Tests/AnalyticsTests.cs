/*
 * Checks how game events reach Firebase, Facebook and Adjust through the analytics adapters, using
 * the events each recorded. It also checks how the key filters combine, how invalid event names
 * are reported and corrected, and how the Adjust stage-clear milestones are sent once each. The
 * two helpers render the newest Firebase or Adjust event as one string, so each assert compares a
 * name and its parameters in one line.
 */
using System.Linq;
using com.adjust.sdk;
using Facebook.Unity;
using Firebase.Analytics;
using TalreLia.Analytics;
using TalreLia.Analytics.Adapters;
using UnityEngine;
using Xunit;

public class AnalyticsTests : SceneTest
{
    /// <summary>
    /// The newest Firebase event as its name followed by its parameters, for example "skip_stage
    /// stage=5".
    /// </summary>
    private static string LastFirebase() => string.Join(" ", FirebaseAnalytics.LoggedEvents.Last().Parameters.Select(p => p.ToString()).Prepend(FirebaseAnalytics.LoggedEvents.Last().Name));

    /// <summary>
    /// The newest Adjust event as its token followed by key=value callback parameters, for example
    /// "tok_spin_again count=3".
    /// </summary>
    private static string LastAdjust() => string.Join(" ", Adjust.TrackedEvents.Last().callbackParameters.Select(p => p.Key + "=" + p.Value).Prepend(Adjust.TrackedEvents.Last().eventToken));

    [Fact]
    public void GameEventsReachFirebaseFacebookAndAdjust()
    {
        StartAt(4, 0.1f);
        var analytics = MyAnalyticsManager.Instance;

        analytics.SendSkipStageEvent();
        // Starting at 4, the events carry stage=5.
        Assert.Equal("skip_stage stage=5", LastFirebase());
        Assert.Equal("skip_stage", FB.LoggedEvents.Last().Name);
        Assert.Equal("5", FB.LoggedEvents.Last().Parameters["stage"]);
        Assert.Equal("tok_skip_stage stage=5", LastAdjust());

        analytics.SendPlayAgainEvent();
        Assert.Equal("tok_play_again stage=5", LastAdjust());
        analytics.SendOnStartTripleTimeEvent();
        Assert.Equal("start_triple_time", LastFirebase());
        analytics.SendOnEndTripleTimeEvent();
        Assert.Equal("tok_end_triple_time", LastAdjust());
        analytics.SendOnStartChallengeEvent(7);
        Assert.Equal("start_challenge name=7", LastFirebase());
        analytics.SendOnFailedChallengeEvent(7);
        Assert.Equal("tok_challenge_failed name=7", LastAdjust());
        analytics.SendOnClearChallengeEvent(8);
        Assert.Equal("challenge_clear name=8", LastFirebase());
        analytics.SendSpinAgainEvent(3);
        Assert.Equal("tok_spin_again count=3", LastAdjust());
    }

    [Fact]
    public void LoggedEventGoesThroughTheAdaptersThatAcceptIt()
    {
        Start(0.1f);
        int adjustCount = Adjust.TrackedEvents.Count, facebookCount = FB.LoggedEvents.Count;

        Assert.True(AnalyticsManager.Default.LogEvent("S3_Play", EventParameter.Empty));

        Assert.Equal("S3_Play", LastFirebase());
        Assert.Equal(facebookCount + 1, FB.LoggedEvents.Count);
        // Not in the Adjust event list: filtered out.
        Assert.Equal(adjustCount, Adjust.TrackedEvents.Count);
    }

    [Fact]
    public void DeactivatedManagerSendsNothing()
    {
        Start(0.1f);
        var firebaseCount = FirebaseAnalytics.LoggedEvents.Count;
        AnalyticsManager.Instance.Activate(false);
        // The finally turns sending back on even if an assert fails.
        try
        {
            Assert.False(AnalyticsManager.Instance.SendEvent(DefaultEventKeys.StartPlaythroughKey));
            Assert.Equal(firebaseCount, FirebaseAnalytics.LoggedEvents.Count);
        }
        finally
        {
            AnalyticsManager.Instance.Activate(true);
        }
    }

    [Fact]
    public void FiltersCombineByNameArgumentCountAndKey()
    {
        var zero = new EventKey("a");
        var one = new EventKey<int>("b", "n");
        var two = new EventKey<int, int>("c", "n", "m");

        Assert.True(new AllFilter().IsTargetEventKey(two));
        Assert.True(new ZeroArgFilter().IsTargetEventKey(zero));
        Assert.False(new ZeroArgFilter().IsTargetEventKey(one));
        Assert.True(new OneArgFilter().IsTargetEventKey(one));
        Assert.True(new EventNameFilter(new[] { "a", "c" }).IsTargetEventKey(two));
        Assert.False(new EventNameFilter(new[] { "a", "c" }).IsTargetEventKey(one));
        Assert.True(new EventKeyListFilter(one).IsTargetEventKey(one));
        // A list filter matches the key object itself. A new key with the same name and parameter
        // is not matched.
        Assert.False(new EventKeyListFilter(one).IsTargetEventKey(new EventKey<int>("b", "n")));
        Assert.False(new EventNameFilter(new[] { "b" }).Not().IsTargetEventKey(one));
        Assert.True(new EventNameFilter(new[] { "b", "c" }).And(new OneArgFilter()).IsTargetEventKey(one));
        Assert.False(new EventNameFilter(new[] { "b", "c" }).And(new OneArgFilter()).IsTargetEventKey(two));
    }

    [Fact]
    public void ValidatorReportsBadNamesAndFirebaseGetsTheValidOne()
    {
        Assert.False(EventKeyValidator.ValidateWithoutAssertion("stage_end").HasError);

        var replaced = EventKeyValidator.ValidateWithoutAssertion("stage end-1.5");
        Assert.False(replaced.HasError);
        // Spaces, hyphens and dots become underscores, and the name still counts as valid.
        Assert.Equal("stage_end_1_5", replaced.validName);

        var bad = EventKeyValidator.ValidateWithoutAssertion("firebase_stage#1" + new string('x', 40));
        Assert.Equal(3, bad.errors.Count);
        // Three errors are found. The valid name shows the matching changes: the firebase_ prefix
        // dropped, the # removed, and the 46 characters of "stage1" plus 40 x cut to 40.
        Assert.Equal(("stage1" + new string('x', 40)).Substring(0, 40), bad.validName);

        Start(0.1f);
        string reported = null;
        var sink = Debug.Sink;
        // Only Assert-type messages are kept, which is how the manager reports an invalid name.
        // The old sink is restored in finally.
        Debug.Sink = (type, message) => reported = type == LogType.Assert ? message : reported;
        try
        {
            AnalyticsManager.Default.LogEvent("clear #2");
        }
        finally
        {
            Debug.Sink = sink;
        }
        // The event still reaches Firebase under its corrected name.
        Assert.Equal("clear_2", LastFirebase());
        Assert.Contains("\"clear #2\" has invalid characters \"#\"", reported);
    }

    [Fact]
    public void FacebookGetsItsOwnNamesAndSumsTheMainValue()
    {
        Start(0.1f);

        AnalyticsManager.Instance.SendEvent(DefaultEventKeys.CompleteTutorialKey, true);
        Assert.Equal("fb_mobile_tutorial_completion", FB.LoggedEvents.Last().Name);
        Assert.Equal(true, FB.LoggedEvents.Last().Parameters["fb_success"]);
        // The tutorial's success flag goes in as a parameter, and no value is summed.
        Assert.Null(FB.LoggedEvents.Last().ValueToSum);

        AnalyticsManager.Instance.SendEvent(DefaultEventKeys.ConversionValueEventKey, 5, "Sessions");
        Assert.Equal("conversion_value", FB.LoggedEvents.Last().Name);
        // For the conversion value, the number 5 becomes Facebook's value to sum.
        Assert.Equal(5f, FB.LoggedEvents.Last().ValueToSum);
    }

    [Fact]
    public void AdjustEventManagerSendsEachEventOnceAtItsCount()
    {
        Start(0.1f);
        var manager = AdjustEventManager.Instance;
        manager.ResetData();
        var sent = Adjust.TrackedEvents.Count;

        manager.CheckStageClearEvent(4);
        // Stage 4 is below every milestone, so nothing is sent.
        Assert.Equal(sent, Adjust.TrackedEvents.Count);

        manager.CheckStageClearEvent(12);
        // Jumping to 12 sends every milestone passed, in order: 5, then 10.
        Assert.Equal(new[] { "tok_stage_clear_5", "tok_stage_clear_10" }, Adjust.TrackedEvents.Skip(sent).Select(e => e.eventToken));

        manager.CheckStageClearEvent(12);
        manager.CheckStageClearEvent(20);
        Assert.Equal("tok_stage_clear_20", Adjust.TrackedEvents.Last().eventToken);
        // Repeating 12 sends nothing. Reaching 20 sends only 20, so three events in all.
        Assert.Equal(sent + 3, Adjust.TrackedEvents.Count);

        // The sent ids are saved, so a restart sends none of them again.
        manager.Init();
        manager.CheckStageClearEvent(20);
        Assert.Equal(sent + 3, Adjust.TrackedEvents.Count);
        Assert.Contains("stage_clear_20", PlayerPrefs.GetString("AdjustEventLog"));
    }
}
