using System.Collections;
using TalreLia.Ads;
using TalreLia.StageSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reaches the stage's mouse and the camera during play, and runs the stage: while the stage is
/// played its checks are read every frame; a clear fills the gauge, saves the next level and builds
/// its stage, a failure ends as game over, retry builds the same level again and a skip moves on.
/// </summary>
public class GamePlayManager : SolroTix.SingletonMonobehaviour<GamePlayManager>
{
    [SerializeField]
    private CameraController cameraCompo;

    public CameraController CameraCompo => cameraCompo;

    [SerializeField]
    private StageClearPointGauge gauge;

    // Points the gauge gains for a cleared stage.
    [SerializeField]
    private int clearPoint;

    // Each stage keeps its own mouse among its models; only the shown stage's one is active.
    public Mouse Mouse => FindObjectOfType<Mouse>();

    public GameState State { get; private set; }

    // The played stage's number, as shown: its scores and counts are kept under it.
    private int StageId => GameDataManager.instance.saveData.StageLevel + 1;

    public void ClearParticle()
    {
        foreach (var particle in FindObjectsOfType<ParticleSystem>())
        {
            particle.Stop();
            particle.Clear();
        }
    }

    /// <summary>
    /// Called by StageFacade once the stage's objects have started.
    /// </summary>
    public void StartStage()
    {
        State = GameState.InGame;
        StageManager.Current.Init();
        StageScoreManager.Default.StartStage(StageId);
        // A bonus stage starts the bonus time when it is allowed.
        var bonusTime = BonusTimeManager.Instance;
        if (FindObjectOfType<StageFacade>().Generator.CurrentStage.IsBonusStage && !bonusTime.IsBonusTime && bonusTime.CanStart())
            bonusTime.StartBonusTime();
        // The stage's mouse goes for each plug put into a socket.
        var mouse = Mouse;
        if (mouse == null)
            return;
        foreach (var socket in FindObjectsOfType<PlugSocket>())
            socket.OnPlugIn += mouse.OnPlugIn;
        foreach (var plug in FindObjectsOfType<Plug>())
            plug.OnFixCallback = p => p.IsFixed;
    }

    private void Update()
    {
        if (State != GameState.InGame)
            return;
        var stage = FindObjectOfType<StageFacade>().Generator.CurrentStage;
        if (stage.IsGameOver())
            GameOver();
        else if (stage.IsClear())
            StageClear();
    }

    public void StageClear()
    {
        EndStage(GameState.StageClear);
        // A challenge's stage leads on in the challenge, not to the next saved level.
        if (ChallengeManager.Instance.IsChallengeMode)
        {
            ChallengeManager.Instance.CompleteChallengeMode();
            return;
        }
        TalreLia.Analytics.AdjustEventManager.Instance.CheckStageClearEvent(StageId);
        StageScoreManager.Default.Success(StageId, clearPoint, 0);
        StartCoroutine(NextLevel(gauge.AddPoint(clearPoint)));
    }

    public void GameOver()
    {
        EndStage(GameState.GameOver);
        StageScoreManager.Default.Fail(StageId);
        AdManager.Instance.ShowInterstitialIfSatisfied();
        UIManager.Instance.Panels.Game().Deactivate();
        UIManager.Instance.Panels.GameOver().Activate();
    }

    /// <summary>
    /// The game over panel's retry: the same level again.
    /// </summary>
    public void Retry()
    {
        MyAnalyticsManager.Instance.SendPlayAgainEvent();
        LoadStage();
    }

    /// <summary>
    /// The skip button's click: a rewarded ad (an interstitial when only that one has loaded), and the
    /// skip once it has given its reward.
    /// </summary>
    public void SkipStageAfterAd()
    {
        GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(SkipStage, null, null);
    }

    /// <summary>
    /// The next level, saved, without clearing this one; in a challenge, its next stage.
    /// </summary>
    public void SkipStage()
    {
        if (State != GameState.InGame)
            return;
        MyAnalyticsManager.Instance.SendSkipStageEvent();
        EndStage(GameState.Ready);
        // A challenge's stage is skipped within the challenge, as its clear leads on.
        if (ChallengeManager.Instance.IsChallengeMode)
        {
            ChallengeManager.Instance.CompleteChallengeMode();
            return;
        }
        StageScoreManager.Default.SkipStage(StageId);
        StartCoroutine(NextLevel(new WaitForSeconds(1f)));
    }

    public void EndStage(GameState state)
    {
        State = state;
        FindObjectOfType<StageFacade>().OnGameEnd();
    }

    // The next level is saved at once, after the interstitial when its rule holds; its stage is built
    // once the wait is over, and after the chest's skin offer when the clear filled the gauge.
    private IEnumerator NextLevel(object wait)
    {
        AdManager.Instance.ShowInterstitialIfSatisfied();
        GameDataManager.instance.saveData.StageLevel++;
        GameDataManager.instance.Save();
        yield return wait;
        if (gauge.IsAvailable)
            yield return UIManager.Instance.Panels.ChestSkinGet().SuggestGetSkin();
        LoadStage();
    }

    // The scene is built again: StageFacade builds the stage of the saved level.
    private void LoadStage()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
