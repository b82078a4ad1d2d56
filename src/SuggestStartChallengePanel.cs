/*
 * Asks whether to start the current challenge, showing its coin reward, its target time with two
 * decimals and which kind of ad comes with it; OK starts the run and No goes back to the challenge
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;
using SolroTix;

public class SuggestStartChallengePanel : BaseChallengeScenePanel {
  [SerializeField]
  private AbstractUGUIText rewardValue;
  [SerializeField]
  private AbstractUGUIText targetTime;
  [SerializeField]
  private GameObject rewardAdMessage;
  [SerializeField]
  private GameObject interstitialAd;

  public override void Activate(){
    var data = ChallengeManager.Instance.CurrentData;
    this.rewardValue.text.text = data.RewardCoinNum.ToString();
    this.targetTime.text.text = data.TargetClearTime.ToString("f2");
    // Exactly one of the two ad markers is shown.
    this.rewardAdMessage.SetActive(ChallengeManager.Instance.ShouldShowRewardVideo);
    this.interstitialAd.SetActive(!ChallengeManager.Instance.ShouldShowRewardVideo);
    base.Activate();
  }

  #region Event Listener

  protected override void OnOk(){
    this.DeActivate();
    ChallengeManager.Instance.StartChallengeMode();
  }

  protected override void OnNo(){
    UIManager.Instance.GetPanel<ChallengeMenu>().Activate();
    this.DeActivate();
  }
  #endregion Event Listener
}
