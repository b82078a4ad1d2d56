/*
 * Shows stage clear points, a value kept in save data, as a fill gauge with a moving tip and a
 * number. AddPoint saves the new total at once and runs AddPointAnimation, which lifts the panel,
 * tweens fill, tip and count, then lowers it and hides the count. Reaching max splits the gain so
 * the full event fires between two animations. Refresh draws the saved value without animation.
 */
using DG.Tweening;
using SolroTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageClearPointGauge : MonoBehaviour
{
	[SerializeField]
	private UGUIImage gaugeImage;

	[SerializeField]
	private UGUIImage gaugeImageFull;

	[SerializeField]
	private AbstractUGUIText text;

	[SerializeField]
	private UGUIImage tipImage;

	[SerializeField]
	private MomentParticle particle;

	public Action OnFullPointEvent;

	public const int max = 100;

	// Kept in the save, so the gauge shows its points again on the next stage.
	public int CurrentPoint
	{
		get => GameDataManager.instance.saveData.StageClearPoint;
		private set => GameDataManager.instance.saveData.StageClearPoint = value;
	}

	public bool IsAvailable { get; private set; }

	private void Start()
	{
		StageSkinResources stageSkinResources = Singleton<StageSkinManager>.Instance.ResourceFromList(-1);
		if (stageSkinResources.defaultInfo.ID == "stageskin_full")
		{
			string nextUnlockSkinID = GetNextUnlockSkinID();
			if (nextUnlockSkinID != null)
			{
				stageSkinResources = Singleton<StageSkinManager>.Instance.Resource(nextUnlockSkinID);
			}
		}
		Refresh();
	}

	/// <summary>
	/// Looks for the skin whose index is one past the number of purchased available skins; with 3
	/// purchased it returns the ID at index 4, or null if there is none.
	/// </summary>
	private string GetNextUnlockSkinID()
	{
		IEnumerable<StageSkinResources> availableSkin = Singleton<StageSkinManager>.Instance.AvailableSkin;
		int nextIndex = availableSkin.Count((StageSkinResources n) => n.purchased) + 1;
		foreach (StageSkinResources item in availableSkin)
		{
			if (item.index == nextIndex)
			{
				return item.defaultInfo.ID;
			}
		}
		return null;
	}

	public Coroutine AddPoint(int value)
	{
		int currentPoint = CurrentPoint;
		// Reaching 100 splits the gain into two animations. With 70 plus 50, it keeps 20, animates
		// 70→100, fires the full event, then animates 0→20.
		if (max <= currentPoint + value)
		{
			int toFull = max - currentPoint;
			int carriedOver = currentPoint + value - max;
			// The total is saved before any tween runs; exactly reaching 100, as 70 plus 30, saves
			// 0 and animates 0 to 0.
			CurrentPoint = carriedOver;
			return StartCoroutine(AddPointAnimation(currentPoint, currentPoint + toFull).Continue(delegate
			{
				IsAvailable = true;
				OnFullPoint();
				return AddPointAnimation(0, carriedOver);
			}));
		}
		CurrentPoint = value + currentPoint;
		return StartCoroutine(AddPointAnimation(currentPoint, value + currentPoint));
	}

	public void Refresh()
	{
		// Fill is the point share clamped to 0..1; 50 points gives 0.5 and puts the tip at x 1275.
		float fill = (CurrentPoint / (float)max).Clamp01();
		gaugeImage.SetFillAmount(fill);
		gaugeImageFull.SetActiveIfNot(fill >= 0.999f);
		tipImage.SetLocalPositionX(2550f * fill);
		// The tip shows only strictly between an empty and a full gauge.
		tipImage.SetActiveIfNot(0f < fill && fill < 0.999f);
		text.SetText(CurrentPoint.ToString());
		if (0.999f <= fill)
		{
			((RectTransform)gaugeImage.transform).sizeDelta = new Vector2(2515f, 225f);
		}
	}

	private IEnumerator AddPointAnimation(int start, int end)
	{
		// Fill values clamp to 0..max, while the count text uses the raw start and end.
		float startGaugeValue = Mathf.Clamp(start, 0, max) / (float)max;
		float endGaugeValue = Mathf.Clamp(end, 0, max) / (float)max;
		Vector2 containerStartPos = ((RectTransform)transform).anchoredPosition;
		Vector2 containerFinalPos = new Vector2(containerStartPos.x, containerStartPos.y + 80f);
		// Every tween shares these params, linked to this object so they are killed when it is
		// destroyed.
		TweenParams openTweenParams = new TweenParams().SetLink(gameObject);
		((RectTransform)transform.Find("Container")).DOAnchorPos(containerFinalPos, 0.35f).SetEase(Ease.OutBack).SetAs(openTweenParams);
		gaugeImage.transform.SetAsLastSibling();
		gaugeImageFull.transform.SetAsLastSibling();
		tipImage.transform.SetAsLastSibling();
		text.transform.SetAsLastSibling();
		text.SetText(start.ToString());
		text.SetActiveIfNot(true);
		DOTween.To(delegate(float t)
		{
			// OutBack can overshoot past the end value, so the fill is clamped to 0..1.
			gaugeImage.SetFillAmount(Mathf.LerpUnclamped(startGaugeValue, endGaugeValue, t).Clamp01());
		}, 0f, 1f, 0.3f).SetDelay(0.1f).SetEase(Ease.OutBack)
			.SetAs(openTweenParams);
		DOTween.To(delegate(float t)
		{
			// The tip reads the current fill rather than its own lerp, so it follows the gauge.
			tipImage.SetLocalPositionX(2550f * gaugeImage.FillAmount);
		}, 0f, 1f, 0.3f).SetDelay(0.1f).SetEase(Ease.OutBack)
			.SetAs(openTweenParams);
		int tweenValue = start;
		// For gains of 100 or more the count starts 100 below the end; 0 to 150 counts from 50.
		if (end - start >= 100)
		{
			tweenValue = end - 100;
		}
		DOTween.To(delegate(float t)
		{
			text.SetText(Mathf.RoundToInt(Mathf.Lerp(tweenValue, end, t)).ToString());
		}, 0f, 1f, 0.6f).SetEase(Ease.OutSine).SetAs(openTweenParams);
		yield return new WaitForSeconds(1f);
		// The parameter runs to the end fill, 0.999 at most, so a full gauge ends on the full image
		// without the tip.
		DOTween.To(delegate(float t)
		{
			gaugeImage.SetActiveIfNot(!Mathf.Approximately(0.999f, t));
			gaugeImageFull.SetActiveIfNot(Mathf.Approximately(0.999f, t));
			tipImage.SetActiveIfNot(!Mathf.Approximately(0.999f, t));
		}, 0f, Mathf.Min(endGaugeValue, 0.999f), 0.1f).SetAs(openTweenParams);
		((RectTransform)transform.Find("Container")).DOAnchorPos(containerStartPos, 0.25f).SetEase(Ease.InSine).SetAs(openTweenParams);
		yield return new WaitForSeconds(0.25f);
		HideText();
	}

	private IEnumerator VibrateCoroutine(float duration)
	{
		// The coroutine ends at once; the tween keeps fading the vibration from 1 to 0 over the
		// duration.
		MyVibrationManager manager = new MyVibrationManager();
		manager.Init(base.gameObject);
		DOTween.To(delegate(float a)
		{
			manager.ApplyVibration(a);
		}, 1f, 0f, duration).SetEase(Ease.OutSine).SetLink(gameObject);
		yield break;
	}

	private void OnFullPoint()
	{
		Action onFullPointEvent = OnFullPointEvent;
		if (onFullPointEvent != null)
		{
			onFullPointEvent();
		}
	}

	public void HideText()
	{
		text.SetActiveIfNot(false);
	}
}
