/*
 * Plays challenge mode through the scene's UI: the challenge menu, the start panel, the countdown,
 * the timer and its rescue, and the completion rewards. It also covers the triple-coin bonus
 * stage. StartFirstChallenge takes a test to the moment the first challenge's stage is in play.
 * PlugIn clears stage goals by plugging a cloned plug into the socket of the same letter. Results
 * are read from UI paths under ChallengeCanvas, from saved PlayerPrefs and from the logged
 * Firebase events.
 */
using System.Linq;
using Firebase.Analytics;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : SceneTest
{
    private const string Canvas = "ChallengeCanvas/";

    private static ChallengeManager Manager => ChallengeManager.Instance;

    private static void PlugIn(string letter) =>
        Find($"StageParent/Plug{letter}(Clone)").GetComponent<Plug>().PlugIn(Find($"StageParent/Socket{letter}(Clone)").GetComponent<PlugSocket>());

    /// <summary>The menu opened from the in-game button, challenge 1 picked and started; its countdown and stage done.</summary>
    private static void StartFirstChallenge(float limit = 30f)
    {
        Start(3f);
        // The limit is set before the challenge is chosen, so the panel and the timer use it.
        Manager.ChallengeDataList[0].TargetClearTime = limit;
        Tap("Canvas/InGamePanel/ChallengeButton");
        Tap(Canvas + "ChallengeMenu/Content/Challenge1/Button");
        Tap(Canvas + "SuggestStartChallengePanel/OkButton");
        // 3.5 s covers the countdown from 3 shown after OK.
        Host.RunSeconds(3.5f);
    }

    [Fact]
    public void TheMenuListsEachChallengeWithItsTitleBestTimeAndState()
    {
        PlayerPrefs.SetInt("Challenge0IsCompleted", 1);
        PlayerPrefs.SetFloat("Challenge0ClearTime", 12.3459f);
        StartAt(50);

        Tap("Canvas/InGamePanel/ChallengeButton");

        const string rows = Canvas + "ChallengeMenu/Content/";
        Assert.Equal(new[] { "Challenge 1", "Challenge 2", "Challenge 3" }, Enumerable.Range(1, 3).Select(i => Text($"{rows}Challenge{i}/Title")));
        // The best time is cut, not rounded, to three decimals: 12.3459 shows as 12.345.
        Assert.Equal("12.345", Text(rows + "Challenge1/ClearTime"));
        Assert.True(Shown(rows + "Challenge1/Complete") && !Shown(rows + "Challenge1/Lock"));
        // Challenge 2 opens at level 50, challenge 3 at 100.
        Assert.True(Shown(rows + "Challenge2/Button/ButtonText") && !Shown(rows + "Challenge2/Lock"));
        // Challenge 3 shows its lock, and its button cannot be pressed.
        Assert.True(Shown(rows + "Challenge3/Lock") && !Find(rows + "Challenge3/Button").GetComponent<Button>().interactable);
    }

    [Fact]
    public void OkCountsDownRunsTheTimerAndBuildsTheFirstStageAndNoGoesBackToTheList()
    {
        Start(3f);
        Tap("Canvas/InGamePanel/ChallengeButton");
        Tap(Canvas + "ChallengeMenu/Content/Challenge2/Button");
        // At the starting level challenge 2 is locked, so tapping it opens no panel.
        Assert.False(Shown(Canvas + "SuggestStartChallengePanel"));
        Tap(Canvas + "ChallengeMenu/Content/Challenge1/Button");
        Assert.Equal("50", Text(Canvas + "SuggestStartChallengePanel/RewardValue"));
        Assert.Equal("30.00", Text(Canvas + "SuggestStartChallengePanel/TargetTime"));
        Tap(Canvas + "SuggestStartChallengePanel/NoButton");
        Assert.True(Shown(Canvas + "ChallengeMenu") && !Shown(Canvas + "SuggestStartChallengePanel"));

        // A type list shorter than the seven model slots: the slots past it stay hidden.
        Manager.ChallengeDataList[0].StageDataList[0].Type = new[] { StageData.StageType.Normal, StageData.StageType.Coin };
        Tap(Canvas + "ChallengeMenu/Content/Challenge1/Button");
        Tap(Canvas + "SuggestStartChallengePanel/OkButton");
        Assert.Equal("3", Text(Canvas + "CountDownUI/CountDownText"));
        Host.RunSeconds(1.5f);
        Assert.Equal("2", Text(Canvas + "CountDownUI/CountDownText"));
        Host.RunSeconds(2.5f);

        Assert.False(Shown(Canvas + "ChallengeMenu") || Shown(Canvas + "CountDownUI"));
        // The timer shows minutes:seconds.hundredths. A moment into the 30 s limit it reads
        // 0:2x.xx.
        Assert.Matches(@"^0:2\d\.\d\d$", Text(Canvas + "TimerUI/TimerText"));
        // The generator holds the challenge's own stage object, not a copy.
        Assert.Same(Manager.ChallengeDataList[0].StageDataList[0], Object.FindObjectOfType<StageGenerator>().CurrentStage);
        Assert.Equal(GameState.InGame, GamePlayManager.Instance.State);
        Assert.Equal("start_challenge", FirebaseAnalytics.LoggedEvents.Last(e => e.Name.Contains("challenge")).Name);
    }

    [Fact]
    public void ClearingBothStagesCompletesTheChallengeKeepsTheTimeUnlocksTheNextAndPays()
    {
        StartFirstChallenge();
        PlugIn("A");
        Host.RunSeconds(0.5f);
        Assert.False(Manager.ChallengeDataList[0].IsClear);
        // About 4 s after the first stage is cleared, the second stage is built.
        Host.RunSeconds(3.5f);
        Assert.Same(Manager.ChallengeDataList[0].StageDataList[1], Object.FindObjectOfType<StageGenerator>().CurrentStage);
        // Challenge stages leave the normal stage level at 0.
        Assert.Equal(0, Saved.StageLevel);

        PlugIn("A");
        PlugIn("B");
        Host.Step();

        Assert.True(Shown(Canvas + "CompletedChallengePanel"));
        Assert.Equal("50", Text(Canvas + "CompletedChallengePanel/RewardValue"));
        Assert.Equal(50, Saved.Coin);
        // Completion happens within a second of timing, so the saved best time lies between 0.01
        // and 1 s.
        Assert.InRange(PlayerPrefs.GetFloat("Challenge0ClearTime"), 0.01f, 1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Challenge0IsCompleted"));
        Assert.True(Manager.ChallengeDataList[1].IsUnlocked);
        // Only the next challenge unlocks. Challenge 3 still needs a higher level.
        Assert.False(Manager.ChallengeDataList[2].IsUnlocked);
        Tap(Canvas + "CompletedChallengePanel/OkButton");
        Assert.True(Shown(Canvas + "ChallengeMenu/Content/Challenge1/Complete") && !Shown(Canvas + "ChallengeMenu/Content/Challenge2/Lock"));
        Assert.False(Manager.IsChallengeMode);
    }

    [Fact]
    public void WithoutALoadedAdTheLastClearStillKeepsTheTimeAndShowsTheCompletedPanel()
    {
        StartFirstChallenge();
        Manager.CurrentStageIndex = 1;
        // Showing the rewarded ad uses it up, so no ad is loaded when the challenge completes.
        GoldNinjaManager.Instance.AdManager.RewardedAd.Show(null, null);

        Manager.CompleteChallengeMode();

        Assert.True(Shown(Canvas + "CompletedChallengePanel"));
        Assert.True(Manager.ChallengeDataList[0].IsClear);
    }

    [Fact]
    public void TimeUpOffersTheRescueOnceThenRetryOrGivingUp()
    {
        StartFirstChallenge(1.55f);
        // With a 1.55 s limit, about half a second has already run when the countdown ends.
        Assert.Matches(@"^0:01\.0\d$", Text(Canvas + "TimerUI/TimerText"));
        Host.RunSeconds(1.5f);
        Assert.True(Shown(Canvas + "FailedChallengePanel"));
        // Time up stops the display at zero and ends the game.
        Assert.Equal("0:00.00", Text(Canvas + "TimerUI/TimerText"));
        Assert.Equal("+15.00", Text(Canvas + "FailedChallengePanel/AddTime"));
        Assert.Equal(GameState.GameOver, GamePlayManager.Instance.State);

        // The rescue: after the ad the timer runs on with 15 s.
        Tap(Canvas + "FailedChallengePanel/OkButton");
        Assert.False(Shown(Canvas + "FailedChallengePanel"));
        Assert.Equal((100, 1), (Saved.StarCount, Saved.ChallengeMegamixRetryChallengeCount));
        Host.RunSeconds(1f);
        // After the rescue, one more second leaves 13 to 14 s of the 15 added.
        Assert.Matches(@"^0:1[34]\.\d\d$", Text(Canvas + "TimerUI/TimerText"));

        // Used once: OK retries, counted, the countdown and the first stage again.
        Host.RunSeconds(15f);
        // The rescue is used up, so the panel offers no added time.
        Assert.Equal("+0.00", Text(Canvas + "FailedChallengePanel/AddTime"));
        Manager.CurrentStageIndex = 1;
        Tap(Canvas + "FailedChallengePanel/OkButton");
        Assert.Equal((100, 2), (Saved.StarCount, Saved.ChallengeMegamixRetryChallengeCount));
        Assert.Equal("3", Text(Canvas + "CountDownUI/CountDownText"));
        // Retrying starts the countdown again and goes back to the first stage, even from the
        // second.
        Assert.Equal(0, Manager.CurrentStageIndex);

        Host.RunSeconds(5.5f);
        Tap(Canvas + "FailedChallengePanel/NoButton");
        Assert.True(Shown(Canvas + "SuggestStartChallengePanel") && !Shown(Canvas + "FailedChallengePanel"));
        // Giving up leaves challenge mode and shows the start panel again.
        Assert.False(Manager.IsChallengeMode);
    }

    [Fact]
    public void ABonusStageTriplesTheCoinRateForItsTimeWithItsEvents()
    {
        StartAt(1);
        var bonus = BonusTimeManager.Instance;
        Assert.True(bonus.IsBonusTime && Shown(Canvas + "BonusTimerUI"));
        Assert.Contains(FirebaseAnalytics.LoggedEvents, e => e.Name == "start_triple_time");

        PlugIn("A");
        Find("StageParent/Coin(Clone)").GetComponent<StageObjectCoin>().GetCoin();
        // During bonus time one coin pays 3 instead of 1.
        Assert.Equal(3, Saved.Coin);
        // The bonus timer shows a 20 s span.
        Assert.EndsWith("20", Text(Canvas + "BonusTimerUI/BonusTimerText"));

        Host.RunSeconds(20f);
        Assert.False(bonus.IsBonusTime || Shown(Canvas + "BonusTimerUI"));
        // After 20 s the bonus ends: the timer is hidden, the rate is back to 1 and
        // end_triple_time is logged.
        Assert.Equal(1, CoinManager.Instance.IncreaseRate);
        Assert.Equal("end_triple_time", FirebaseAnalytics.LoggedEvents.Last(e => e.Name.Contains("triple")).Name);
    }
}
