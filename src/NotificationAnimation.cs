using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NotificationAnimation : MonoBehaviour
{
    /// <summary>
    /// Private and not marked SerializeField, so the inspector never sets this curve.
    /// </summary>
    private AnimationCurve scaleCurve;
    [SerializeField] private bool playOnEnable;
    

    void Awake()
    {
    }

    public void StartAnimation()
    {
    }

    private void OnEnable()
    {
    }

    IEnumerator Animation()
    {
        return null;
    }
}
