/*
 * Scales its object evenly along the shared notification curve, restarting on each StartAnimation
 * call and, when playOnEnable is set, on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NotificationAnimation : MonoBehaviour
{
    private AnimationCurve scaleCurve;
    [SerializeField] private bool playOnEnable;
    

    void Awake()
    {
        scaleCurve = MyAnimationCurves.Instance.GetAnimationCurve(MyAnimationCurveType.Notification);
    }

    public void StartAnimation()
    {
        // Stops any run in progress, so repeated calls restart from the curve's start instead of
        // stacking.
        StopAllCoroutines();
        StartCoroutine(Animation());
    }

    private void OnEnable()
    {
        if (playOnEnable)
            StartAnimation();
    }

    /// <summary>
    /// Pops the scale along the curve, over the curve's length.
    /// </summary>
    IEnumerator Animation()
    {
        // The last key's time sets the duration, so a last key at 0.3 gives about 0.3 seconds of
        // scaled time.
        float end = scaleCurve.keys[scaleCurve.length - 1].time;
        for (float time = 0f; time < end; time += Time.deltaTime)
        {
            transform.localScale = Vector3.one * scaleCurve.Evaluate(time);
            yield return null;
        }
        // Frames seldom land exactly on end, so the final value is set afterwards.
        transform.localScale = Vector3.one * scaleCurve.Evaluate(end);
    }
}
