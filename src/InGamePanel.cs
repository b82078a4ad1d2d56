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

    public GameObject kidLionHead;
    public GameObject tutorialHand;
    public GameObject touchObject;
    public Text currStageTxt;

    protected override void Awake()
    {
        base.Awake();
        // The skip button's Start reads what Init sets, so Init runs here, before any Start.
        skipButton.Init();
    }

    void Start()
    {
        // The icon's place in the layout, where IconAnimation brings it back to.
        defaultIconPos = skinIcon.position;
    }

    /// <summary>
    /// Shows the panel with the stage number when the stage starts.
    /// </summary>
    public void ShowStage()
    {
        Activate();
        currStageTxt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Overrides the GameStatePanel hook; Deactivate below is its counterpart.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        skipButton.Show();
    }

    public override void Deactivate()
    {
        skipButton.gameObject.SetActive(false);
        base.Deactivate();
    }

    /// <summary>
    /// Returns an IEnumerator, so it runs through StartCoroutine.
    /// </summary>
    public IEnumerator IconAnimation(Vector3 origin)
    {
        skinIcon.position = origin;
        yield return skinIcon.DOMove(defaultIconPos, 0.5f).SetEase(Ease.OutBack).WaitForCompletion();
    }
}
