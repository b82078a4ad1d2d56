/*
 * Sends the game's analytics events through the ApplicationEventSender singleton, which is fetched
 * from DependencyInjector on every call. Each event's key, plus its parameter name where the event
 * has one, comes from EventList and is held in a readonly EventKey field built once per instance.
 * The stage events read MainStageManager's MustClearStageNum at send time. The challenge and spin
 * events take an int from the caller, while the bonus start and end events carry no parameter.
 * Every numeric value is sent as its string form.
 */
using Firebase.Analytics;
using TalreLia.Analytics;
using SolroTix;
using UnityEngine;

/// <summary>
/// Analytics管理クラス
/// </summary>
public class MyAnalyticsManager : Singleton<MyAnalyticsManager>
{
    #region Const
    /// <summary>
    /// EventKey&lt;string&gt; pairs an event key with one parameter name, read back through Key and
    /// Parameter; the non-generic EventKey used below exposes only Key.
    /// </summary>
    private readonly EventKey<string> skipStageEventKey = new EventKey<string>(EventList.SkipStage.adjust,EventList.SkipStage.parameter_Stage);
    private readonly EventKey<string> playAgainStageEventKey = new EventKey<string>(EventList.PlayAgain.adjust,EventList.PlayAgain.parameter_Stage);
    private readonly EventKey startTripleTimeEventKey = new EventKey(EventList.StartTripleTime.adjust);
    private readonly EventKey endTripleTimeEventKey = new EventKey(EventList.EndTripleTime.adjust);
    private readonly EventKey<string> startChallengeEventKey =
        new EventKey<string>(EventList.StartChallenge.adjust, EventList.StartChallenge.parameter_Name);
    private readonly EventKey<string> failedChallengeEventKey =
        new EventKey<string>(EventList.ChallengeFailed.adjust, EventList.ChallengeFailed.parameter_Name);
    private readonly EventKey<string> clearChallengeEventKey =
        new EventKey<string>(EventList.ChallengeClear.adjust, EventList.ChallengeClear.parameter_Name);
    private readonly EventKey<string> SpinAgainEventKey = new EventKey<string>(EventList.SpinAgain.adjust,EventList.SpinAgain.parameter_Count);
    #endregion

    #region SendEvent

    /// <summary>
    /// ゲームスキップイベント
    /// </summary>
    public void SendSkipStageEvent()
    {
        // Read when the event is sent, so the event reports the stage that must be cleared at that
        // moment.
        var stage = MainStageManager.Instance.MustClearStageNum;
        
        // The stage events pass their single parameter inside an array, while the challenge and
        // spin events pass a bare EventParameter.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(skipStageEventKey.Key, new[] { new EventParameter(skipStageEventKey.Parameter,stage.ToString()) });
    }
    
    /// <summary>
    /// プレイアゲインイベント
    /// </summary>
    public void SendPlayAgainEvent()
    {
        var stage = MainStageManager.Instance.MustClearStageNum;
        
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(playAgainStageEventKey.Key, new[] { new EventParameter(playAgainStageEventKey.Parameter,stage.ToString()) });
    }

    /// <summary>
    /// ボーナスタイムイベント(開始時)
    /// </summary>
    public void SendOnStartTripleTimeEvent()
    {
        // BonusTimeManager calls this from StartBonusTime only.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(startTripleTimeEventKey.Key);
    }

    /// <summary>
    /// ボーナスタイムイベント(終了時)
    /// </summary>
    public void SendOnEndTripleTimeEvent()
    {
        // BonusTimeManager calls this both when a bonus period ends and on every interval flip, so
        // it can be sent more often than the start event.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(endTripleTimeEventKey.Key);
    }

    
    /// <summary>
    /// チャレンジングイベント(開始時)
    /// </summary>
    public void SendOnStartChallengeEvent(int id)
    {
        // The id is sent as text, so 12 goes out as "12" under the StartChallenge name parameter.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(startChallengeEventKey.Key, new EventParameter(startChallengeEventKey.Parameter,id.ToString()));
    }

    
    /// <summary>
    /// チャレンジングイベント
    /// </summary>
    public void SendOnFailedChallengeEvent(int id)
    {
        // Uses the ChallengeFailed entry in EventList, so this event is counted apart from starts
        // and clears.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(failedChallengeEventKey.Key, new EventParameter(failedChallengeEventKey.Parameter,id.ToString()));
    }
    
    
    /// <summary>
    /// チャレンジングイベント
    /// </summary>
    public void SendOnClearChallengeEvent(int id)
    {
        // Uses the ChallengeClear entry in EventList, with the same id-to-text conversion as the
        // other challenge events.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(clearChallengeEventKey.Key, new EventParameter(clearChallengeEventKey.Parameter,id.ToString()));
    }

    /// <summary>
    /// ダイスを回したのイベント
    /// </summary>
    public void SendSpinAgainEvent(int spinCount)
    {
        // A spinCount of 3 is sent as "3" under the SpinAgain count parameter.
        DependencyInjector.Instance.GetSingletonObject<ApplicationEventSender>()
            .SendEvent(SpinAgainEventKey.Key, new EventParameter(SpinAgainEventKey.Parameter,spinCount.ToString()));
    }
    #endregion
}
