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
    }

    protected virtual void OnOk()
    {

    }

    protected virtual void OnNo()
    {

    }
}
