using System;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays popups over the game: a backdrop fades in behind the top popup, and a tap on it runs that
/// popup's backdrop action. ChangePreiod sets the fade's time and the backdrop's alpha.
/// </summary>
public class PopupManager : SingletonMonobehaviour<PopupManager>
{
    [SerializeField]
    private Image backdrop;

    private readonly List<(GameObject popup, Action onBackdrop)> popups = new List<(GameObject, Action)>();

    private float period = 0.3f, alpha = 0.5f;

    protected override void Awake()
    {
        base.Awake();
        backdrop.GetComponent<Button>().onClick.AddListener(() => popups[popups.Count - 1].onBackdrop?.Invoke());
    }

    public void ChangePreiod(float period, float alpha)
    {
        this.period = period;
        this.alpha = alpha;
    }

    public void AttachPopup(GameObject popup, Action onBackdrop)
    {
        popups.Add((popup, onBackdrop));
        backdrop.gameObject.SetActive(true);
        backdrop.color = new Color(0f, 0f, 0f, 0f);
        backdrop.DOFade(alpha, period);
    }

    public void DetachPopup()
    {
        if (popups.Count > 0)
            popups.RemoveAt(popups.Count - 1);
        backdrop.gameObject.SetActive(popups.Count > 0);
    }
}
