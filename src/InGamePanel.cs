using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGamePanel : GameStatePanel
{
    [SerializeField] private StageSkipButton skipButton;
    [SerializeField] private Transform skinIcon;
    private Vector3 defaultIconPos;

    void Start()
    {
    }

    /// <summary>
    /// Overrides the GameStatePanel hook; Deactivate below is its counterpart.
    /// </summary>
    public override void Activate()
    {
    }

    public override void Deactivate()
    {
    }

    /// <summary>
    /// Returns an IEnumerator, so it runs through StartCoroutine.
    /// </summary>
    public IEnumerator IconAnimation(Vector3 origin)
    {
        return null;
    }
}
