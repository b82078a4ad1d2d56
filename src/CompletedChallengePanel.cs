/*
 * Shows the coin reward after a cleared stage, and on OK either returns to the challenge menu or
 * starts the next stage.
 */
#pragma warning disable 0414
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

public class CompletedChallengePanel : BaseChallengeScenePanel {
  [SerializeField]
  private AbstractUGUIText rewardValue;

  public override void Activate(){
    this.rewardValue.text.text = ChallengeManager.Instance.CurrentData.RewardCoinNum.ToString();
    base.Activate();
  }

  #region Event Listener

  protected override void OnOk(){
    // True when the cleared stage was the last: with three stages, index 2 gives 3 <= 3, so the
    // run ends and challenge mode is left.
    if(ChallengeManager.Instance.CurrentData.StageDataList.Length <= ChallengeManager.Instance.CurrentStageIndex + 1){
      Debug.Log("rewardadshow");
      UIManager.Instance.GetPanel<ChallengeMenu>().Activate();
      ChallengeManager.Instance.IsChallengeMode = false;
      this.DeActivate();
    }
    else{
      // StartChallengeMode resets CurrentStageIndex to 0, so the next stage's index is set after it.
      int nextIndex = ChallengeManager.Instance.CurrentStageIndex + 1;
      ChallengeManager.Instance.StartChallengeMode();
      ChallengeManager.Instance.CurrentStageIndex = nextIndex;
      this.DeActivate();
    }
  }
  #endregion Event Listener
}
