/*
 * Builds the current stage from prefab packs. ApplyStagePattern takes the pack array of the
 * pattern whose ID matches CurrentStagePatternID, using A when that is empty. Init then picks the
 * stage data for the next level, shows one floor table, places the models under a stage parent and
 * wires their StageObjects and Helpers into the StageData. A coroutine then moves the camera and
 * the stage root and calls the onStart callback with the built stage. Pack indexes come from
 * StageData.DataIndex, or from the ad stage in ad mode, and a level maps to its last digit.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class StageGenerator : MonoBehaviour
{
    [System.NonSerialized]
    private StageDataPack[] packs;

    [SerializeField]
    private StagePattern[] stagePatterns;

    [HideInInspector]
    public string CurrentStagePatternID;
    [Space(10)]
    [SerializeField]
    private StageData adStage;

    [SerializeField]
    private bool isAd;

    [SerializeField]
    private Material[] phoneMaterials;

    [SerializeField]
    private Material bonusStageMat;

    [SerializeField]
    private Transform floorParent;

    private Renderer[] currentFloors;

    /// <summary>
    /// Pack count plus one; with 9 packs this is 10.
    /// </summary>
    public int StageDataCount
    {
        get
        {
            var c = packs.GetLength(0) + 1;
            return c;
        }
    }
    public void ApplyStagePattern()
    {
        string stagePatternID = CurrentStagePatternID;
        // A null or empty pattern ID falls back to A; if no pattern matches, packs keeps whatever
        // it held before.
        if (string.IsNullOrEmpty(stagePatternID))
        {
            stagePatternID = "A";
        }

        foreach (var item in stagePatterns)
        {
            if (item.ID.Equals(stagePatternID))
            {
                packs = item.Packs;
                break;
            }
        }
    }

    [SerializeField]
    private float stageDistance;

    [HideInInspector]
    public StageData CurrentStage;

    [System.NonSerialized]
    public string StageTable;

    [SerializeField]
    public Transform currentStageParent;

    [SerializeField]
    private BackgroundReplicaSkin backgroundSkinInfo;

    private void Awake()
    {
        ApplyStagePattern();
    }

    public void Init(System.Action<StageData> onStart)
    {
        // StageFacade may call this before this object's Awake has chosen the packs.
        ApplyStagePattern();
        var stageLevel = GameDataManager.instance.saveData.StageLevel;
        // In challenge mode the challenge's current stage is built.
        CurrentStage = ChallengeManager.Instance.IsChallengeMode ? ChallengeManager.Instance.GetCurrentStageData : GetStageData(stageLevel + 1);
        // The floor table is drawn again when none is set yet or when the next level is the first
        // entry of the dash list; the draw casts a float between 1 and packs.Length to an int.
        // With the single-entry table "4" and a saved level of 3, the next level 4 is at index 0,
        // so a new table is drawn.
        if (StageTable == null || GetStageDataIndexByStageTable(stageLevel + 1, StageTable) == 0)
            StageTable = ((int)(Random.Range(1f, packs.Length))).ToString();

        // Data index 3 owns several floor tables. Only the table numbered stageLevel / 10 + 1 is
        // shown and kept as the current floors, and the rest are hidden; with StageLevel 23 that
        // is table 3.
        if (CurrentStage.DataIndex == 3)
            foreach (var item in CurrentStage.StageTableIndex)
            {
                bool isActive = item == stageLevel / 10 + 1;
                if (isActive)
                    currentFloors = packs[CurrentStage.DataIndex].GetTable(item);
                foreach (var renderer in packs[CurrentStage.DataIndex].GetTable(item))
                    renderer.gameObject.SetActive(isActive);
            }
        else
        {
            // The ad stage keeps the floors of its table hidden.
            currentFloors = packs[CurrentStage.DataIndex].GetTable(int.Parse(StageTable));
            foreach (var renderer in currentFloors)
                renderer.gameObject.SetActive(!isAd);
        }

        // The parent is created once and reused by later Init calls.
        if (currentStageParent == null)
        {
            currentStageParent = new GameObject("StageParent").transform;
            // Places the parent on the stage root, which stands one stageDistance back once the
            // camera has moved, so what is placed under it stays on the floors.
            currentStageParent.position = new Vector3(0f, 0f, -stageDistance);
        }
        GenerateStage();
        UIManager.Instance.Panels.Game().currStageTxt.text = (stageLevel + 1).ToString();
        // The callback is deferred to the coroutine, so the stage is already built when onStart
        // runs, but the player sees it only after the camera move.
        StartCoroutine(GotoNextStageAnimation(onStart));

        InitBackgroundInfo();
    }

    /// <summary>
    /// Starts a 0.5 s camera lerp to (0, 15, 3) after a 0.5 s delay, waits 2 s of scaled time,
    /// moves this object's parent to the stage root position, then waits 0.5 s of real time before
    /// calling onStart.
    /// </summary>
    private IEnumerator GotoNextStageAnimation(System.Action<StageData> onStart)
    {
        Transform cameraTransform = Camera.main.transform;
        Vector3 cameraStart = cameraTransform.position;
        Vector3 cameraEnd = new Vector3(0f, 15f, 3f);

        DOTween.To(t =>
            {
                cameraTransform.position = Vector3.Lerp(cameraStart, cameraEnd, t);
            }, 0, 1, 0.5f)
            .SetDelay(0.5f);
        yield return new WaitForSeconds(2f);
        transform.parent.position = new Vector3(0, 0, -stageDistance);
        yield return new WaitForSecondsRealtime(0.5f);
        onStart(CurrentStage);
    }

    private void GenerateStage()
    {
        // The stage data's own objects (gadgets, plugs, sockets) first: Init clears the parent.
        CurrentStage.Init(currentStageParent);
        InitStage(CurrentStage, currentFloors, currentStageParent);
        return;
    }

    /// <summary>
    /// Takes the pack's models for the saved stage level and table index and turns the right
    /// variant parts on. It hands the StageObject in slot 5 of each 7-part model to the data, moves
    /// parts parented to the first floor under parent, and registers helpers for data indexes 4 and
    /// 6. One-part models are handled only as closed doors, and any other length throws. The first
    /// and last floor renderers set the stage's start and end positions.
    /// </summary>
    private void InitStage(StageData data, Renderer[] rends, Transform parent)
    {
        data.StageObjects.Clear();
        System.Array.Clear(data.Helpers, 0, data.Helpers.Length);
        var currentModelsData = packs[data.DataIndex].GetStageModels(
            GameDataManager.instance.saveData.GetStageLevel(),
            GetStageDataIndexByStageTable(GameDataManager.instance.saveData.StageLevel, StageTable));

        // Data index 0 alternates variant parts 2 and 3 across 7-part models. current starts on 2
        // when the first model has 7 parts and on 3 otherwise, and a closed door hides its child
        // renderer at the current index, which is the variant the next model will show.
        int current = -1;
        if (data.DataIndex == 0)
        {
            if (currentModelsData[0].Length == 7)
                current = 2;
            else
                current = 3;
        }

        foreach (var model in currentModelsData)
        {
            if (model.Length == 7)
            {
                if (data.DataIndex == 0)
                {
                    switch (current)
                    {
                        case 2:
                            model[2].gameObject.SetActive(true);
                            model[3].gameObject.SetActive(false);
                            current = 3;
                            break;
                        case 3:
                            model[2].gameObject.SetActive(false);
                            model[3].gameObject.SetActive(true);
                            current = 2;
                            break;
                    }
                }
                else
                {
                    // A slot past the stage's type list stays hidden.
                    for (int i = 0; i < model.Length; i++)
                    {
                        // A slot shows only when the type stored at its own position has that
                        // position's value: an entry 1 with value 1 shows slot 1, and an entry
                        // whose value differs from its position hides that slot.
                        if (i < data.Type.Length && i == (int)data.Type[i])
                            model[i].gameObject.SetActive(true);
                        else
                            model[i].gameObject.SetActive(false);
                    }
                }

                data.StageObjects.Add(model[5].GetComponent<StageObject>());
                foreach (var obj in model)
                {
                    // Only parts that are direct children of the first floor are moved; the others
                    // stay where they are.
                    if (obj.transform.parent == rends[0].transform)
                        obj.transform.parent = parent;
                }

                if (data.DataIndex == 4)
                {
                    model[6].GetComponent<Helper>().OriginTransform = model[6];
                    data.Helpers[0] = model[6].GetComponent<Helper>();
                }
                else if (data.DataIndex == 6)
                {
                    model[4].GetComponent<Helper>().OriginTransform = model[4];
                    data.Helpers[0] = model[4].GetComponent<Helper>();
                    model[6].GetComponent<Helper>().OriginTransform = model[6];
                    data.Helpers[1] = model[6].GetComponent<Helper>();
                }
            }
            else if (model.Length == 1)
            {
                if (data.DataIndex == 0
                    && model[0].name.Contains("ClosedDoor"))
                {
                    var door = model[0].GetComponent<SecurityDoor>();
                    door.renderersInChildren[current].gameObject.SetActive(false);
                }
            }
            else
            {
                throw new System.Exception("Exception");
            }
        }

        data.StageFirstPos = rends[0].transform.position;
        data.StageEndPos = rends[rends.Length - 1].transform.position;
    }

    /// <summary>
    /// The pack index is the level's last digit, or the ad stage's index in ad mode, so level 13
    /// reads pack 3 at position 0; a null result throws with both numbers.
    /// </summary>
    public StageData GetStageData(int stageIndex)
    {
        var stageDataIndex = GetDataIndex(stageIndex);
        StageData data = packs[stageDataIndex].GetStageData(stageIndex, 0);
        if (data == null)
        {
            throw new System.Exception($"StageData is null. StageIndex: {stageIndex}, StageDataIndex: {GetDataIndex(stageIndex)}");
        }
        return data;
    }

    private int LevelToStageDataIndex(int level) => level % 10;

    public int GetDataIndex(int level)
    {
        if (isAd)
            return adStage.DataIndex;
        return LevelToStageDataIndex(level);
    }

    /// <summary>
    /// Returns -1 when the index is not in the dash-separated list, and otherwise its position.
    /// </summary>
    private int GetStageDataIndexByStageTable(int index, string table)
    {
        // The substring test is only a shortcut. For index 2 and table "3-12-7" it passes because
        // of 12, yet no entry equals 2, so the loop still returns -1; index 12 gives 1.
        if (!table.Contains(index.ToString()))
            return -1;
        var entries = table.Split('-');
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i].Equals(index.ToString()))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The colour enum's value indexes phoneMaterials directly, so the two orders must match.
    /// </summary>
    public Material GetPhoneMaterial(PhoneColor color)
    {
        return phoneMaterials[(int)color];
    }

    //for dark
    private bool IsDark(StageData data)
    {
        bool dark = false;
        if (data.Type.Length <= 0)
            return dark;
        for (int i = 0; i < data.Type.Length; i++)
        {
            if (data.Type[i] == StageData.StageType.Dark)
                dark = true;
        }
        return dark;
    }

    public BackgroundReplicaSkin BackgroundSkinInfo => backgroundSkinInfo;

    /// <summary>
    /// Only data index 5 is changed. The first child of floorParent must carry a Helper, and both
    /// its starter material and the last floor's shared material take the material of the current
    /// skin model's first MeshRenderer.
    /// </summary>
    private void InitBackgroundInfo()
    {
        var currentPhoneSkin = GameDataManager.instance.saveData.CurrentSkin;
        if (CurrentStage.DataIndex == 5)
        {
            var helper = floorParent.GetChild(0).GetComponent<Helper>();
            helper.StarterMaterial = currentPhoneSkin.model.GetComponentInChildren<MeshRenderer>().sharedMaterial;
            currentFloors[currentFloors.Length - 1].sharedMaterial = currentPhoneSkin.model.GetComponentInChildren<MeshRenderer>().sharedMaterial;
            helper.StarterMaterial = currentPhoneSkin.model.GetComponentInChildren<MeshRenderer>().sharedMaterial;
        }
    }

    public void UpdateBackgroundSkin(GameObject prefab)
    {
        backgroundSkinInfo.UpdateSkin(prefab);  
    }

    /// <summary>
    /// The helpers stand in for the player's phone, so they take the colour of its skin.
    /// </summary>
    public void UpdatePhoneSkin(PhoneSkin skin)
    {
        // Empty helper slots are skipped; InitStage clears both slots before filling them.
        foreach (var helper in CurrentStage.Helpers)
        {
            if (helper != null)
                helper.StarterMaterial = GetPhoneMaterial(skin.phoneColor);
        }
    }

    /// <summary>
    /// Pairs a pattern ID with the pack array that ApplyStagePattern installs when the ID matches.
    /// </summary>
    [System.Serializable]
    private class StagePattern
    {
        public string ID;
        public StageDataPack[] Packs;
    }
}
