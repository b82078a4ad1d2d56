/*
 * Runs one stage's play around a StageGenerator. On Awake it finds the generator, passes
 * OnGameStart as the callback fired once the stage is built, and applies the saved skin's ball
 * material. OnGameStart starts the stage objects, the tutorial hand and up to two helpers, applies
 * phone, background and plug skins, and tells GamePlayManager to start; OnGameEnd ends the helpers
 * and clears particles. Ball materials are picked by casting a stage type to an index, so the
 * order of ballMats follows StageData.StageType.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class StageFacade : MonoBehaviour
{
    [SerializeField]
    private GameObject plugPin;

    [SerializeField]
    private Material[] ballMats;

    // What the item screen's plug group shows with a plug skin on this stage.
    [SerializeField]
    private StageInfo info = new StageInfo();

    /// <summary>
    /// Searches the scene for the first StageFacade on every read, so one must exist when this is
    /// used.
    /// </summary>
    public static StageInfo stageInfo => FindObjectOfType<StageFacade>().info;

    public StageGenerator Generator
    {
        get;
        private set;
    }

    /// <summary>
    /// When set, Init skips the last-stage check that shows the lion head.
    /// </summary>
    public bool IsStageCreateMode = false;

    [SerializeField]
    private GameObject connetHole;

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        // UpdateSkin reads the generator's current stage, so InitInfo runs after Generator.Init.
        Generator = FindObjectOfType<StageGenerator>();
        Generator.Init(data => OnGameStart());
        InitInfo();

        if (IsStageCreateMode)
            return;

        // StageDataCount is the pack count plus one, so with nine packs the head shows when the
        // saved level is 10.
        if (Generator.StageDataCount == GameDataManager.instance.saveData.StageLevel)
            UIManager.Instance.Panels.Game().kidLionHead.SetActive(true);
    }

    /// <summary>
    /// Returns the material of the first stage type that is neither Coin nor Skin, used as an index
    /// into ballMats; Coin and Skin only leave the switch, so the loop goes on. With types [Coin,
    /// Dark] the Dark slot is returned; with only Coin and Skin, or no types, the saved skin's
    /// Item1 picks the slot instead. An empty array gives null.
    /// </summary>
    public Material GetBallMat()
    {
        if (ballMats.Length == 0)
            return null;

        for (int i = 0; i < Generator.CurrentStage.Type.Length; i++)
        {
            switch (Generator.CurrentStage.Type[i])
            {
                case StageData.StageType.Coin:
                    break;
                case StageData.StageType.Skin:
                    break;
                default:
                    return ballMats[(int)Generator.CurrentStage.Type[i]];
            }
        }

        return ballMats[(int)GameDataManager.instance.saveData.CurrentSkinInfo.Item1];
    }

    /// <summary>
    /// Starts the tutorial for the stage's DataIndex. The first block runs on every call and shows
    /// the hand sliding from the first tutorial object to the second (when there are more than two
    /// objects) or to TutorialEnd, on unscaled time and repeating without end; the switch then adds
    /// the part for this stage.
    /// </summary>
    void ShowTutorial(StageData data)
    {
        {
            GameObject tutorialObject = UIManager.Instance.Panels.Game().tutorialHand;
            tutorialObject.SetActive(true);
            Vector2 firstPos = Camera.main.WorldToScreenPoint(data.TutorialObjects[0].position);
            Vector2 endPos;
            if (data.TutorialObjects.Length > 2)
                endPos = Camera.main.WorldToScreenPoint(data.TutorialObjects[1].transform.position);
            else
                endPos = Camera.main.WorldToScreenPoint(data.TutorialEnd.position);
            tutorialObject.transform.position = firstPos;
            tutorialObject.transform.DOMove(endPos, 2.2f)
            .SetUpdate(true)
            .OnComplete(() => tutorialObject.transform.DOMove(firstPos, 1.1f))
            .SetLoops(-1);
        }

        switch (data.DataIndex)
        {
            case 0:
                // Stage 0 teaches turning. The touch prompt stays until the player's yaw reads 0,
                // and then the coroutine waits for the yaw to leave 0 and for the camera's
                // rotationY to change before it hides the hand.
                IEnumerator RotateCam()
                {
                    GameObject touchObject = UIManager.Instance.Panels.Game().touchObject;
                    touchObject.SetActive(true);

                    yield return UtilClass.yieldPool.GetYield(() => GamePlayManager.Instance.Mouse.transform.eulerAngles.y == 0);
                    touchObject.SetActive(false);
                    yield return UtilClass.yieldPool.GetYield(() => GamePlayManager.Instance.Mouse.transform.eulerAngles.y != 0);

                    var cameraCompo = GamePlayManager.Instance.CameraCompo;
                    var startRotationY = cameraCompo.rotationY;
                    // startRotationY is read once here, so the wait ends on the first change from this
                    // snapshot.
                    yield return UtilClass.yieldPool.GetYield(() => startRotationY != cameraCompo.rotationY);

                    UIManager.Instance.Panels.Game().tutorialHand.SetActive(false);
                }
                StartCoroutine(RotateCam());
                break;
            case 1:
                // First and end are swapped here: the hand runs from the second tutorial object to
                // the first, and the first is the one that gets pulled back.
                ShowTutorial(data.TutorialObjects[1], data.TutorialObjects[0],
                    ()=> data.TutorialObjects[0].position != data.TutorialEnd.position);
                break;
            default:
                ShowTutorial(data.TutorialObjects[0], data.TutorialEnd, 
                    () => data.TutorialObjects[0].position != data.TutorialEnd.position);
                break;
        }
    }

    /// <summary>
    /// Runs the drag tutorial. After the player first walks, it shows the hand from first to end
    /// until the player runs, then bounces end back onto first's position over 2 seconds. After the
    /// next walk, each run checks predicate again; while it holds, end is bounced back again, and
    /// once it fails the outer loop shows the hand again. The coroutine has no exit.
    /// </summary>
    private void ShowTutorial(Transform first, Transform end, Func<bool> predicate)
    {
        IEnumerator TutorialLoop()
        {
            yield return UtilClass.yieldPool.GetYield
            (() => GamePlayManager.Instance.Mouse.state == PlayerState.Walk);

            while (true)
            {
                GameObject tutorialObject = UIManager.Instance.Panels.Game().tutorialHand;
                tutorialObject.SetActive(true);
                Vector2 firstPos = Camera.main.WorldToScreenPoint(first.position);
                Vector2 endPos = Camera.main.WorldToScreenPoint(end.position);
                tutorialObject.transform.position = firstPos;
                tutorialObject.transform.DOMove(endPos, 2.2f)
                .SetUpdate(true)
                .OnComplete(() => tutorialObject.transform.DOMove(firstPos, 1.1f))
                .SetLoops(-1);
                yield return UtilClass.yieldPool.GetYield(() => GamePlayManager.Instance.Mouse.state == PlayerState.Run);
                // Stops the looping hand tween before hiding the hand; without this the tween
                // keeps moving the hidden object.
                tutorialObject.transform.DOKill();
                tutorialObject.SetActive(false);
                // Tweens the end transform's own position, so the scene object itself moves back
                // to where first stands.
                var dotween = DOTween.To(()=> end.position, ((pos) => end.position = pos), first.position, 2f)
                    .SetEase(Ease.OutBounce);
                yield return UtilClass.yieldPool.GetYield(()=>!dotween.IsPlaying());
                yield return UtilClass.yieldPool.GetYield(() => GamePlayManager.Instance.Mouse.state == PlayerState.Walk);
                while (true)
                {
                    yield return UtilClass.yieldPool.GetYield(() => GamePlayManager.Instance.Mouse.state == PlayerState.Run);
                    if (!predicate())
                        break;
                    dotween = DOTween.To(() => end.position, ((pos) => end.position = pos), first.position, 2f)
                        .SetEase(Ease.OutBounce);
                    yield return UtilClass.yieldPool.GetYield(() => !dotween.IsPlaying());
                }
            }
        }
        StartCoroutine(TutorialLoop());
    }

    /// <summary>
    /// Called by the generator once the stage is built and the camera has moved.
    /// </summary>
    public void OnGameStart()
    {
        UIManager.Instance.Panels.Game().ShowStage();
        foreach (var obj in Generator.CurrentStage.StageObjects)
            obj.OnStageStart();
        ShowTutorial(Generator.CurrentStage);
        // The second helper starts only when the first one exists; InitStage fills slot 0 whenever
        // it fills slot 1.
        if (Generator.CurrentStage.Helpers[0] != null)
        {
            {
                Helper help = Generator.CurrentStage.Helpers[0];
                help.Init();
                help.StartHelp();
            }
            if (Generator.CurrentStage.Helpers[1] != null)
            {
                Helper help = Generator.CurrentStage.Helpers[1];
                help.Init();
                help.StartHelp();
            }
        }

        PhoneSkin skin = GameDataManager.instance.saveData.CurrentSkin;
        Generator.UpdateBackgroundSkin(SkinManager.Background(skin.Background));
        Generator.UpdatePhoneSkin(skin);
        // The plug and socket skin come from the skin data manager's current Plug entry, not from
        // the saved phone skin used above.
        SkinManager.ApplyPlugAndSocket(Dralavel.SkinDataManager.Instance.GetCurrentSkinInfo(SkinGroup.Plug).Id);
        GamePlayManager.Instance.StartStage();
    }

    public void OnGameEnd()
    {
        // Follows the same order as OnGameStart: the second helper is ended only when the first
        // exists.
        if (Generator.CurrentStage.Helpers[0] != null)
        {
            Generator.CurrentStage.Helpers[0].EndHelp();
            if (Generator.CurrentStage.Helpers[1] != null)
                Generator.CurrentStage.Helpers[1].EndHelp();
        }
        GamePlayManager.Instance.ClearParticle();
    }

    void InitInfo()
    {
        UpdateSkin(GameDataManager.instance.saveData.CurrentSkinInfo);
    }

    /// <summary>
    /// Sets this object's renderer material for each stage type that is not Coin or Skin, and with
    /// several such types the last one wins. With Item2 set, Item4 picks the Dark slot and
    /// otherwise the type's own slot is used. Without Item2, a false Item3 picks Plastic, a true
    /// Item3 with a nonzero Item5 picks the type's slot, and otherwise the material stays as it is.
    /// </summary>
    public void UpdateSkin(SkinInfo info)
    {
        // This can run before Init has set Generator, so it finds the generator itself.
        if (Generator == null)
        {
            Generator = FindObjectOfType<StageGenerator>();
        }

        // On the stage with ID B0, a nonzero Item5 is looked up as a phone skin and its colour is
        // written into Item1.
        if (info.Item5 != 0 && Generator.CurrentStage.StageID == "B0")
        {
            PhoneSkin phoneSkin = GameDataManager.instance.skinDataSet.GetSkin(info.Item5);
            info.Item1 = phoneSkin.phoneColor;
        }

        if (ballMats.Length <= 0)
            return;
        for (int i = 0; i < Generator.CurrentStage.Type.Length; i++)
        {
            switch (Generator.CurrentStage.Type[i])
            {
                case StageData.StageType.Coin:
                case StageData.StageType.Skin:
                    break;
                default:
                    if (info.Item2)
                    {
                        if (info.Item4)
                            GetComponent<Renderer>().material = ballMats[(int)StageData.StageType.Dark];
                        else
                            GetComponent<Renderer>().material = ballMats[(int)Generator.CurrentStage.Type[i]];
                    }
                    else
                    {
                        if (!info.Item3)
                            GetComponent<Renderer>().material = ballMats[(int)StageData.StageType.Plastic];
                        else if (info.Item5 != 0)
                            GetComponent<Renderer>().material = ballMats[(int)Generator.CurrentStage.Type[i]];
                    }
                    break;
            }
        }
    }
}
