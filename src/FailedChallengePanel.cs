#pragma warning disable 0414
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

public class FailedChallengePanel : BaseChallengeScenePanel {
  [SerializeField]
  private AbstractUGUIText rewardValue;
  [SerializeField]
  private AbstractUGUIText addTime;
  private float extraTime;

  public override void Activate(){
    // OK adds 15 seconds while the rescue is unused, and no time once it is used.
    this.addTime.text.text = GameDataManager.instance.saveData.ChallengeMegamixRetryChallengeCount == 0 ? "+15.00" : "+0.00";
    base.Activate();
  }

  #region Event Listener

  protected override void OnOk(){
    // While the rescue is unused (count 0), a watched ad adds 100 stars and 15 seconds and sets
    // the count to 1, so it is offered once.
    if(GameDataManager.instance.saveData.ChallengeMegamixRetryChallengeCount == 0){
      MaxSDKManager.Instance.ShowAd(()=>{
        GameDataManager.instance.saveData.StarCount += 100;
        // Adds time without a new countdown: the timer runs on.
        ChallengeTimer.Instance.AddExtraTime(15.0f);
        GameDataManager.instance.saveData.ChallengeMegamixRetryChallengeCount = 1;
        GameDataManager.instance.Save();
        GPGSManager.Instance.Unlock(GPGSIDS.achievement_rescue);
        ChallengeManager.Instance.Init(ChallengeManager.Instance.CurrentData);
        UIManager.Instance.GetPanel<SuggestStartChallengePanel>().DeActivate();
        this.DeActivate();
      }, ()=>{
      });
    }
    else
    {
      // Once the rescue is used the stage objects are reset and the run starts again from stage 0;
      // the retry is counted.
      GameDataManager.instance.saveData.ChallengeMegamixRetryChallengeCount++;
      GameDataManager.instance.Save();
      ChallengeManager.Instance.Init(ChallengeManager.Instance.CurrentData);
      AudioManager.Instance.Play("voice", 12);
      this.DeActivate();
      ChallengeManager.Instance.StartChallengeMode();
    }
  }

  protected override void OnNo(){
    // CurrentChallengeID must be a valid index into ChallengeDataList.
    ChallengeManager.Instance.ChallengeDataList[ChallengeManager.Instance.CurrentChallengeID].IsCanceled = true;
    ChallengeManager.Instance.IsChallengeMode = false;
    this.DeActivate();
    UIManager.Instance.GetPanel<SuggestStartChallengePanel>().Activate();
  }
  #endregion Event Listener
}
