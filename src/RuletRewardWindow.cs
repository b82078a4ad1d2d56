/*
 * Shows the result of a roulette spin. Init turns the element into a coin or skin reward and
 * unlocks it. Activate hides the widgets, plays ShowAnimation, and waits for either the close or
 * the get button. It then spawns a reward particle, adds coins (five times as many through the get
 * button), and applies and saves the reward. Deactivate fades and shrinks everything, then
 * disables the window.
 */
using UnityEngine;
using Dralavel;
using SolroTix;
using DG.Tweening;
using System.Collections;
using System;
/// <summary>
/// ルーレットの報酬ウインドウ
/// </summary>
public class RuletRewardWindow : MonoBehaviour
{
    [SerializeField] private UGUIImage baseImage;
    [SerializeField] private UGUIButton closeButton;
    [SerializeField] private RewardButton getButton;
    [SerializeField] private UGUIButton noThanksButton;
    [SerializeField] private AbstractUGUIText coinNumText;
    [SerializeField] private Sprite coinSprite;
    [SerializeField] private UGUIImage rewardImage;
    [SerializeField] private GameObject backLight;
    [NonSerialized] public bool IsEndRulet;
    private RuletElement.ElementInfo info;
    private SkinInfo skinInfo;
    public void Init(RuletElement element)
    {
        // Init must run before Activate, because it fills info and skinInfo, which Activate and
        // ShowAnimation read.
        info = element.Info;

        switch (info.Type)
        {
            case RuletElement.RewardType.Coin:
                skinInfo = new IncreaseCoinReward(info.Num);
                break;
            case RuletElement.RewardType.Skin:
                skinInfo = new InadequateSkin(info.Name);
                break;
            default:
                break;
        }

        // The reward is unlocked as soon as Init runs, before the player chooses anything in the
        // window.
        skinInfo.UnLock();
    }

    public IEnumerator Activate(bool needAd)
    {
        // Everything starts at zero scale. The base keeps its 0.96 alpha, and ShowAnimation grows
        // it to full size.
        baseImage.Color = new Color(1, 1, 1, 0.96f);
        baseImage.RectTransform.localScale = Vector3.zero;

        // Close and no-thanks start invisible and at zero scale until ShowAnimation fades them in
        // and grows them.
        closeButton.Color = new Color(1, 1, 1, 0);
        closeButton.RectTransform.localScale = Vector3.zero;

        noThanksButton.Color = new Color(1, 1, 1, 0);
        noThanksButton.RectTransform.localScale = Vector3.zero;

        // A coin result gets the five-times coin button and any other result the skin button; both
        // show the reward's sprite.
        getButton.SetRewardInfo(info.Type == RuletElement.RewardType.Coin?RuletButtonType.CoinX5:RuletButtonType.Skin, skinInfo.BaseSprite);

        // A coin result shows its count, which a skin result hides.
        coinNumText.gameObject.SetActive(info.Type == RuletElement.RewardType.Coin);

        gameObject.SetActive(true);

        // Hides every child of the coin count by zeroing its alpha. ShowAnimation fades them in for a
        // coin result, and Deactivate fades them back to zero.
        foreach (Transform child in coinNumText.TopTransform)
        {
            child.GetComponent<UGUIImage>().Color = new Color(0.4f, 0.3f, 0.2f, 0);
        }
        
        yield return ShowAnimation(needAd);

        // Closing and getting both lead to the grant below: the get button gives five times the
        // coins. The close button does not decline the reward.
        yield return new WaitUntil(() => closeButton.IsTapped || getButton.IsSelected);

        GameObject effect_obj = Instantiate(Resources.Load<GameObject>("Prefabs/Effect/PartiReward"), Vector3.zero, Quaternion.identity);

        // The effect sits at half the width and 60% of the height of the reference resolution:
        // with 1080 by 1920 that is (540, 1152).
        Vector2 pos = new Vector2(Constants.REFERENCE_RESOLUTION.x * 0.5f, Constants.REFERENCE_RESOLUTION.y * 0.6f);

        effect_obj.GetComponent<RectTransform>().SetParent(this.transform);
        effect_obj.GetComponent<RectTransform>().anchoredPosition = pos;
        effect_obj.GetComponent<RectTransform>().localScale = Vector3.one;

        var settings = GameSettings.current;

        if(info.Type == RuletElement.RewardType.Coin)
        {
            // A negative stored balance is treated as zero before the win is added. With -5 stored
            // and 50 won, 50 is saved (250 through the get button).
            settings.SaveProperty(GameSettings.PropertyType.CoinAmount, Mathf.Max(0, settings.GetProperty(GameSettings.PropertyType.CoinAmount)) + info.Num * (getButton.IsSelected ? 5 : 1));
        }
        else
        {
            coinNumText.gameObject.SetActive(false);
        }


        // Both reward types are applied and saved after the grant.
        skinInfo.ApplySkin();
        skinInfo.Save();
    }

    private IEnumerator ShowAnimation(bool needAd)
    {
        yield return null;

        baseImage.DOFade(0.96f, 0.3f);
        // The back light turns a full circle every 20 seconds with no end, until Deactivate kills
        // it.
        backLight.transform.DOLocalRotate(new Vector3(0, 0, 360), 20, RotateMode.FastBeyond360).SetLoops(-1);
        yield return baseImage.RectTransform.DOScale(Vector3.one, 0.3f).WaitForCompletion();

        backLight.SetActive(true);
        rewardImage.Init(skinInfo.BaseSprite);

        if(info.Type == RuletElement.RewardType.Coin)
        {
            coinNumText.Text = "×" + info.Num;

            // The coin count's second child shows the coin sprite, then every child fades in over
            // 0.5 seconds.
            coinNumText.TopTransform.GetChild(1).GetComponent<UGUIImage>().Init(coinSprite);
            foreach (Transform child in coinNumText.TopTransform)
            {
                child.GetComponent<UGUIImage>().DOFade(1, 0.5f);
            }
        }

        rewardImage.RectTransform.DOShakeScale(0.5f, 0.4f, 4).SetLoops(-1);

        closeButton.DOFade(1, 0.5f);
        // No-thanks fades in, and after the get button's animation scales up, only when needAd is
        // true; otherwise its alpha and scale both go to zero.
        noThanksButton.DOFade(needAd?1:0, 0.5f);

        yield return getButton.ShowAnimation(needAd);

        closeButton.RectTransform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
        noThanksButton.RectTransform.DOScale(needAd ? 1 : 0, 0.5f).SetEase(Ease.OutBack);
    }

    public void Deactivate()
    {
        StartCoroutine(DismissAnimation());

        IEnumerator DismissAnimation()
        {
            closeButton.DOFade(0f, 0.5f);
            noThanksButton.DOFade(0f, 0.5f);
            getButton.Dismiss();
            foreach (Transform child in coinNumText.TopTransform)
            {
                child.GetComponent<UGUIImage>().DOFade(0, 0.5f);
            }
            // Each 0.35 second wait lets the previous fades mostly run before the next step. The
            // window is deactivated only after the base's shrink completes.
            yield return new WaitForSeconds(0.35f);
            closeButton.RectTransform.localScale = Vector3.zero;

            // The endless shake of ShowAnimation goes first, so it does not fight the shrink.
            rewardImage.RectTransform.DOKill();
            rewardImage.RectTransform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);
            yield return new WaitForSeconds(0.35f);
            baseImage.DOFade(0, 0.3f);
            backLight.transform.DOKill();
            yield return baseImage.RectTransform.DOScale(Vector3.zero, 0.3f).WaitForCompletion();

            gameObject.SetActive(false);
        }
    }
}
