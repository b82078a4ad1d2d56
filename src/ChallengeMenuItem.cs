/*
 * Shows one challenge as a row in the menu and, when tapped, leads into the start panel for it.
 * Init stores the data and its list index and fills the title, best time and thumbnail, then
 * Refresh sets the lock, clear and button state from IsUnlocked and IsClear. A tap on an unlocked
 * row makes that challenge current in ChallengeManager and swaps the menu panel for the start
 * panel.
 */
using UnityEngine;
using SolroTix;

public class ChallengeMenuItem : MonoBehaviour {
  [SerializeField]
  private AbstractUGUIText title;
  [SerializeField]
  private UGUIButton button;
  [SerializeField]
  private GameObject lockImage;
  [SerializeField]
  private GameObject completeImage;
  [SerializeField]
  private AbstractUGUIText buttonText;
  [SerializeField]
  private AbstractUGUIText buttonText2;
  [SerializeField]
  private AbstractUGUIText clearTime;
  [SerializeField]
  private UGUIImage thumbnail;
  [SerializeField]
  private GameObject rewardAdMessage;
  [SerializeField]
  private GameObject interstitialAd;
  private ChallengeData data;
  private int index;

  private void Awake(){
    this.button.AddListener(()=>{
      if(!this.data.IsUnlocked){
        return;
      }
      // The reward video is offered unless a timer exists and is paused.
      ChallengeManager.Instance.ShouldShowRewardVideo = (ChallengeTimer.GetInstance() == null) || !ChallengeTimer.Instance.IsPose;
      ChallengeManager.Instance.CurrentData = this.data;
      // The index later picks this entry out of ChallengeDataList again, as when a failed run is
      // canceled.
      ChallengeManager.Instance.CurrentChallengeID = this.index;
      UIManager.Instance.GetPanel<ChallengeMenu>().DeActivate();
      UIManager.Instance.GetPanel<SuggestStartChallengePanel>().Activate();
      ChallengeManager.Instance.IsAvailableChallengeMode = false;
    });
  }

  /// <summary>
  /// The index is the data's place in ChallengeManager.ChallengeDataList.
  /// </summary>
  public void Init(ChallengeData data, int index){
    title.text.text = data.Title;
    // Cuts to thousandths before formatting so the shown time is not rounded up: 12.3456 becomes
    // 12345 / 1000, shown as 12.345.
    clearTime.text.text = (Mathf.Floor(data.ClearTime.Value * 1000)/1000).ToString("f3");
    this.data = data;
    this.index = index;
    thumbnail.Image.sprite = data.Thumbnail;
    this.Refresh();
  }

  public void Refresh(){
    if(data.IsUnlocked){
      lockImage.SetActive(false);
      button.interactable = true;
      button.image.raycastTarget = true;
      if(data.IsClear){
        completeImage.SetActive(true);
        buttonText.gameObject.SetActive(false);
        buttonText2.text.text = TalreLia.User.LocalizationManager.Instance.Get("no.retry");
        buttonText2.gameObject.SetActive(true);
      }
      else{
        // Both branches hide both ad markers; only the button text size differs, 36 with the
        // reward video and 46 without.
        if(ChallengeManager.Instance.ShouldShowRewardVideo){
          rewardAdMessage.SetActive(false);
          interstitialAd.SetActive(false);
          buttonText.text.fontSize = 36;
        }
        else{
          rewardAdMessage.SetActive(false);
          interstitialAd.SetActive(false);
          buttonText.text.fontSize = 46;
        }
        completeImage.SetActive(false);
        buttonText.gameObject.SetActive(true);
        buttonText2.gameObject.SetActive(false);
      }
    }
    else{
      lockImage.SetActive(true);
      buttonText.gameObject.SetActive(false);
      buttonText2.gameObject.SetActive(false);
      button.interactable = false;
      button.image.raycastTarget = false;
      completeImage.SetActive(false);
    }
  }
}
