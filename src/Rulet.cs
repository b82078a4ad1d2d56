using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The roulette: a spin turns the wheel onto one of its elements and shows that reward in the
/// reward window. The first spin is free; spinning again takes a rewarded ad and is reported.
/// </summary>
public class Rulet : MonoBehaviour
{
    [SerializeField]
    private RuletElement[] elements;

    [SerializeField]
    private RuletRewardWindow rewardWindow;

    [SerializeField]
    private Transform wheel;

    private int spinCount;

    private bool isSpinning;

    public void Spin()
    {
        if (isSpinning)
            return;
        if (spinCount == 0)
        {
            StartCoroutine(SpinAndReward());
            return;
        }
        GoldNinjaManager.Instance.AdManager.ShowRewardedAdOrInterstitial(() =>
        {
            MyAnalyticsManager.Instance.SendSpinAgainEvent(spinCount);
            StartCoroutine(SpinAndReward());
        }, null, null);
    }

    private IEnumerator SpinAndReward()
    {
        isSpinning = true;
        spinCount++;
        int index = Random.Range(0, elements.Length);
        yield return wheel.DOLocalRotate(new Vector3(0f, 0f, 720f + 360f * index / elements.Length), 2f, RotateMode.FastBeyond360).SetEase(Ease.OutQuart).WaitForCompletion();
        RuletElement element = elements[index];
        rewardWindow.Init(element);
        // Coins are offered five times over for an ad; a skin is simply taken.
        yield return rewardWindow.Activate(element.Info.Type == RuletElement.RewardType.Coin);
        rewardWindow.Deactivate();
        yield return new WaitForSeconds(1.1f);
        isSpinning = false;
    }
}
