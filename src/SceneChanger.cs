using System;
using System.Collections;
using DG.Tweening;
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Covers a change of stage: the curtain fades in, the change runs under it, the curtain fades out.
/// </summary>
public class SceneChanger : SingletonMonobehaviour<SceneChanger>
{
    [SerializeField]
    private Image curtain;

    [SerializeField]
    private float fadeTime = 0.3f;

    public void StartTransition(Action onChanged)
    {
        StartCoroutine(Transition(onChanged));
    }

    private IEnumerator Transition(Action onChanged)
    {
        curtain.gameObject.SetActive(true);
        yield return curtain.DOFade(1f, fadeTime).WaitForCompletion();
        onChanged?.Invoke();
        yield return curtain.DOFade(0f, fadeTime).WaitForCompletion();
        curtain.gameObject.SetActive(false);
    }
}
