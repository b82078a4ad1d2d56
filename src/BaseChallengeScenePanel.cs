using DG.Tweening;
using SolroTix;
using UnityEngine;

/// <summary>
/// BaseChallengeScenePanel
/// </summary>
public class BaseChallengeScenePanel : Panel
{
    [SerializeField] protected UGUIButton okButton;
    [SerializeField] protected UGUIButton noButton;

    protected override void Awake()
    {
        // Keep this call so Panel's own Awake setup still runs.
        base.Awake();
        okButton.AddListener(OnOk);
        // A panel with one button has no No.
        if (noButton != null)
            noButton.AddListener(OnNo);
    }

    /// <summary>
    /// Subclasses override these handlers; the base versions do nothing.
    /// </summary>
    protected virtual void OnOk()
    {

    }

    protected virtual void OnNo()
    {

    }
}
