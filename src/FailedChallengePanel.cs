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
    // Any nonzero retry count, including a negative one, resets the shown bonus to +0.00.
    if(DataManager.Instance.Data.ChallengeMegamixRetryChallengeCount != 0){
      this.addTime.text.text = "+0.00";
    }
    base.Activate();
  }

  #region Event Listener

  protected override void OnOk(){
    // With retries left, a watched ad adds 100 stars and 15 seconds and sets the count to 1, so it
    // never drops to zero on this path.
    if(DataManager.Instance.Data.ChallengeMegamixRetryChallengeCount > 0){
      MaxSDKManager.Instance.ShowAd(()=>{
        DataManager.Instance.Data.StarCount += 100;
        // Adds time without restarting the countdown.
        ChallengeTimer.Instance.AddExtraTime(15.0f);
        DataManager.Instance.Data.ChallengeMegamixRetryChallengeCount = 1;
        GPGSManager.Instance.Unlock(GPGSIDS.achievement_rescue);
        ChallengeManager.Instance.Init(ChallengeManager.Instance.CurrentData);
        UIManager.Instance.GetPanel<SuggestStartChallengePanel>().DeActivate();
        this.DeActivate();
      }, ()=>{
      });
    }
    else
    {
      // Without retries the stage objects are reset and the run starts again from stage 0.
      ChallengeManager.Instance.Init(ChallengeManager.Instance.CurrentData);
      AudioManager.Instance.Play("voice", 12);
      this.DeActivate();
      ChallengeManager.Instance.StartChallengeMode();
    }
  }

  protected override void OnNo(){
    // CurrentChallengeID must be a valid index into ChallengeDataList.
    ChallengeManager.Instance.ChallengeDataList[ChallengeManager.Instance.CurrentChallengeID].IsCanceled = true;
    UIManager.Instance.GetPanel<SuggestStartChallengePanel>().Activate();
  }
  #endregion Event Listener
}
