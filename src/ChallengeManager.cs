using System;
using System.Collections.Generic;
using UnityEngine;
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

  public StageData GetCurrentStageData { get {
    return this.CurrentData.StageDataList[this.CurrentStageIndex];
  } }

  public void Init(ChallengeData data){
    foreach(var target in InstanceFinder<DestructibleBase>.Instances){
      target.SetActive(true);
    }
    StageManager.Instance.Init();
    ItemManager.Instance.Init();
    RandomItemSetter.Instance.Init();
  }

  public void StartChallengeMode(){
    UIManager.Instance.GetPanel<ChallengeMenu>().DeActivate();
    this.startPanel.DeActivate();
    this.CurrentStageIndex = 0;
    this.IsChallengeMode = true;
    SceneChanger.Instance.StartTransition(null);
    ChallengeTimer.Instance.OnStart();
    MaxSDKManager.Instance.ShowAd(()=>{

    }, ()=>{
    });
    GPGSManager.Instance.Unlock(GPGSIDS.achievement_challenge);
    FBManager.Instance.TryStart();
  }

  public void FailedChallengeMode(){
    #if ZENTANO_DEBUG
    Debug.Log("challenge : Failed");
    #endif
    ChallengeTimer.Instance.OnClear();
    foreach(var target in InstanceFinder<DestructibleBase>.Instances){
      target.UnAllEffect();
    }
    this.failedPanel.Activate();
  }

  public void CompleteChallengeMode(){
    #if ZENTANO_DEBUG
    Debug.Log("challenge : Compelete");
    #endif
    ChallengeTimer.Instance.OnClear();
    this.ShouldShowRewardVideo = true;
    if(CurrentData.Type is ChallengeData.ChallengeType.Megamix){
      CurrentData.IsClear = true;
      FBManager.Instance.Clear(this.CurrentChallengeID, CurrentData.Type);
    }
    else{
      CurrentData.IsClear = true;
      FBManager.Instance.Clear(this.CurrentData.StageDataList[this.CurrentStageIndex].Mode, CurrentData.Type);
    }
    int nextIndex = this.CurrentStageIndex + 1;
    if(CurrentData.StageDataList.Length <= nextIndex){
      if(CurrentData.Type is ChallengeData.ChallengeType.Megamix){
        var currentData = this.GetCurrentUnlockChallenge();
        if(currentData != null){
          currentData.IsUnlocked = true;
        }
      }
      this.CurrentData.RefleshTime(ChallengeTimer.Instance.GetElapsedTime());
      MaxSDKManager.Instance.ShowAd(()=>{
        this.CurrentData.UpdateData(ChallengeTimer.Instance.GetElapsedTime());
        if(HighScoreStarManager.Instance.Data == null){
          HighScoreStarManager.Instance.Data = new List<SaveData.HighScoreStarData>();
        }
        HighScoreStarManager.Instance.Data.Add(new SaveData.HighScoreStarData());
        this.completedPanel.Activate();
      }, ()=>{
        MaxSDKManager.Instance.ShowInterstitial();
      });
      return;
    }
    else{
      this.ShouldShowRewardVideo = false;
    }
    this.IsChallengeMode = false;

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
      if(currentUnlockDataIndex < data.Index){
        currentUnlockDataIndex = data.Index;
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
