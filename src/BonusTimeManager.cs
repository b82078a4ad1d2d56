/*
 * Runs a timed bonus period during which CoinManager's IncreaseRate is set to 3, then set back to
 * 1 when the period ends. Start resets the play timer and launches a coroutine that, after every
 * IntervalTime seconds of unpaused play, flips the flag that CanStart returns, resets the label
 * and sends the end-of-bonus analytics event. StartBonusTime launches a second coroutine that
 * counts up to BonusTime, shows the whole seconds left, and then calls EndBonusTime. While IsPose
 * is true, set by Pose and cleared by UnPose, both loops skip their time accumulation, so both
 * timers freeze.
 */
using UnityEngine;
using System.Collections;
using SolroTix;
using System;
using Firebase.Analytics;

/// <summary>
/// ボーナスタイム(コイン増加)を管理するクラス
/// </summary>
public class BonusTimeManager : SingletonMonobehaviour<BonusTimeManager>
{
    #region Inspector
    [SerializeField] AbstractUGUIText timerText = default;
    [SerializeField] GameObject timerUI = default;

    #endregion

    #region private Members
    /// <summary>
    /// Unpaused seconds counted toward IntervalTime; set back to zero by Init and on each flip of
    /// canStart.
    /// </summary>
    private float playTimer;
    /// <summary>
    /// Seconds elapsed in the current bonus period; StartBonusTime sets it back to zero.
    /// </summary>
    private float timer;
    public float BonusTime;
    public float IntervalTime;

    #endregion

    #region property
    /// ボーナスタイム中かどうか
    public bool IsBonusTime { get; private set; }
    public bool IsPose;
    /// <summary>
    /// Starts true, so the first interval makes it false and the next makes it true again.
    /// </summary>
    private bool canStart = true;

    #endregion

    #region public methods

    protected override void Start()
    {
        base.Start();
        Init();
        StartCoroutine(CheckStart());
    }

    public void Init()
    {
        timerText.SetText("時間制限の解除");
        playTimer = 0;
    }
    /// ボーナスタイム開始できるかチェックする。
    private IEnumerator CheckStart()
    {
        while (true)
        {
            if (!IsPose)
            {
                playTimer += Time.deltaTime;

                // With IntervalTime 30, the flag flips at about 30, 60 and 90 unpaused seconds;
                // setting playTimer to 0 drops any overshoot from the last frame.
                if (playTimer >= IntervalTime)
                {
                    canStart = !canStart;
                    playTimer = 0;

                        timerText.SetText("時間制限の解除");
                        
                        MyAnalyticsManager.Instance.SendOnEndTripleTimeEvent();
                }
            }

            yield return null;
        }
    }

    public bool CanStart()
    {
        return canStart;
    }

    /// <summary>
    /// ボーナスタイム開始
    /// </summary>
    public void StartBonusTime()
    {
        IsBonusTime = true;
        CoinManager.Instance.IncreaseRate = 3;
        timer = 0.0f;
        StartCoroutine(UpdateTimer());
        timerText.SetText("ボーナスタイムラスト\nの時間");
        timerUI.SetActive(true);

        if(GoogleAnalyticsManager.Instance)GoogleAnalyticsManager.Instance.SendEvent("Action", "Secret",
            "isSecret", 0.0f);
        
        MyAnalyticsManager.Instance.SendOnStartTripleTimeEvent();
        
    }

    /// ボーナスタイム管理
    private IEnumerator UpdateTimer()
    {
        while (true)
        {
            if (!IsPose)
            {
                timer += Time.deltaTime;
                // With BonusTime 10 and timer 7.2, CeilToInt(2.8) shows 3; Max keeps the display
                // at 0 instead of a negative number on the final frame.
                timerText.SetText("ボーナスタイムラスト\nの時間 " + Mathf.CeilToInt(Mathf.Max(BonusTime - timer, 0f)));

                if (timer >= BonusTime)
                {
                    EndBonusTime();
                    break;
                }
            }


            yield return null;
        }
    }

    /// ボーナスタイム終了
    private void EndBonusTime()
    {
        // Sets the rate to 1 no matter what it was before StartBonusTime raised it.
        CoinManager.Instance.IncreaseRate = 1;
        IsBonusTime = false;
        timerUI.SetActive(false);
        timerText.SetText("時間制限の解除");
        
        MyAnalyticsManager.Instance.SendOnEndTripleTimeEvent();
    }

    public void Pose()
    {
        IsPose = true;
    }

    public void UnPose()
    {
        IsPose = false;
    }
    #endregion
}
