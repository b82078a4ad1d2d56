using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolroTix;

public class ChallengeManager : SingletonMonobehaviour<ChallengeManager> {
  [SerializeField]
  private ChallengeMenu menu;
  [SerializeField]
  private SuggestStartChallengePanel startPanel;
  [SerializeField]
  private FailedChallengePanel failedPanel;
  [SerializeField]
  private CompletedChallengePanel completedPanel;

  public ChallengeData[] ChallengeDataList;

  [System.NonSerialized]
  public bool IsAvailableChallengeMode;
  [System.NonSerialized]
  public bool IsChallengeMode;
  [System.NonSerialized]
  public ChallengeData CurrentData;
  [System.NonSerialized]
  public int CurrentStageIndex;
  [System.NonSerialized]
  public int CurrentChallengeID;
  [System.NonSerialized]
  public bool ShouldShowRewardVideo;

  protected override void Awake(){
    base.Awake();
    foreach(var data in this.ChallengeDataList){
      data.Init();
    }
  }

  public StageData GetCurrentStageData { get {
    return this.CurrentData.StageDataList[this.CurrentStageIndex];
  } }

  public void Init(ChallengeData data){
    this.CurrentData = data;
    foreach(var target in InstanceFinder<DestructibleBase>.Instances){
      target.SetActive(true);
    }
    StageManager.Current.Init();
    ItemManager.Instance.Init();
    RandomItemSetter.Instance.Init();
    // The stage flow builds the challenge's current stage with the scene.
    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }

  public void StartChallengeMode(){
    UIManager.Instance.GetPanel<ChallengeMenu>().DeActivate();
    this.startPanel.DeActivate();
    this.CurrentStageIndex = 0;
    this.IsChallengeMode = true;
    SceneChanger.Instance.StartTransition(()=>this.Init(this.CurrentData));
    ChallengeTimer.Instance.OnStart();
    MaxSDKManager.Instance.ShowAd(()=>{

    }, ()=>{
    });
    GPGSManager.Instance.Unlock(GPGSIDS.achievement_challenge);
    FBManager.Instance.TryStart();
    MyAnalyticsManager.Instance.SendOnStartChallengeEvent(this.CurrentChallengeID);
  }

  public void FailedChallengeMode(){
    #if ZENTANO_DEBUG
    Debug.Log("challenge : Failed");
    #endif
    ChallengeTimer.Instance.OnClear();
    GamePlayManager.Instance.EndStage(GameState.GameOver);
    foreach(var target in InstanceFinder<DestructibleBase>.Instances){
      target.UnAllEffect();
    }
    MyAnalyticsManager.Instance.SendOnFailedChallengeEvent(this.CurrentChallengeID);
    this.failedPanel.Activate();
  }

  public void CompleteChallengeMode(){
    #if ZENTANO_DEBUG
    Debug.Log("challenge : Compelete");
    #endif
    ChallengeTimer.Instance.OnClear();
    this.ShouldShowRewardVideo = true;
    if(CurrentData.Type is ChallengeData.ChallengeType.Megamix){
      FBManager.Instance.Clear(this.CurrentChallengeID, CurrentData.Type);
    }
    else{
      FBManager.Instance.Clear(this.CurrentData.StageDataList[this.CurrentStageIndex].StageID, CurrentData.Type);
    }
    int nextIndex = this.CurrentStageIndex + 1;
    if(CurrentData.StageDataList.Length <= nextIndex){
      if(CurrentData.Type is ChallengeData.ChallengeType.Megamix){
        var nextData = Array.Find(this.ChallengeDataList, data => data.ID == this.CurrentData.ID + 1);
        if(nextData != null){
          nextData.IsUnlocked = true;
        }
      }
      this.CurrentData.RefleshTime(ChallengeTimer.Instance.GetElapsedTime());
      // The time is kept, the reward paid and the panel shown whether the ad is watched or not.
      Action complete = ()=>{
        this.CurrentData.UpdateData(ChallengeTimer.Instance.GetElapsedTime());
        if(HighScoreStarManager.Instance.Data == null){
          HighScoreStarManager.Instance.Data = new List<SaveData.HighScoreStarData>();
        }
        HighScoreStarManager.Instance.Data.Add(new SaveData.HighScoreStarData { ID = this.CurrentData.ID, Time = ChallengeTimer.Instance.GetElapsedTime() });
        CoinManager.Instance.AddCoin(this.CurrentData.RewardCoinNum);
        MyAnalyticsManager.Instance.SendOnClearChallengeEvent(this.CurrentChallengeID);
        this.completedPanel.Activate();
      };
      MaxSDKManager.Instance.ShowAd(complete, ()=>{
        MaxSDKManager.Instance.ShowInterstitial();
        complete();
      });
      return;
    }
    else{
      this.ShouldShowRewardVideo = false;
    }

    SceneChanger.Instance.StartTransition(()=>{
      this.CurrentStageIndex = nextIndex;
      this.Init(this.CurrentData);
      ChallengeTimer.Instance.OnStart();
    });
    GPGSManager.Instance.Unlock(GPGSIDS.achievement_challenge_clear);
  }

  public ChallengeData GetCurrentUnlockChallenge(){
    int currentUnlockDataIndex = -1;
    ChallengeData currentData = null;
    foreach(var data in this.ChallengeDataList){
      if(!data.IsUnlocked){
        continue;
      }
      else if(data.IsClear){
        continue;
      }
      if(currentUnlockDataIndex < data.ID){
        currentUnlockDataIndex = data.ID;
        currentData = data;
      }
    }
    return currentData;
  }

  public bool HasNotPlayChallenge(){
    foreach(var data in this.ChallengeDataList){
      if(data.IsUnlocked && !data.IsClear){
        return true;
      }
    }
    return false;
  }
}
