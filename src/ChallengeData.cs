using UnityEngine;
using SolroTix;

/// <summary>
/// チャレンジデータ
/// </summary>
public class ChallengeData : ScriptableObject
{
    public enum ChallengeType
    {
        Normal,
        // Its clear unlocks the next challenge.
        Megamix,
    }

    /// <summary>
    /// Saved state with private setters, so callers can read these parameter objects but never
    /// replace them.
    /// </summary>
    public RegisterBoolParameter IsCompleted { get; private set; }
    public RegisterFloatParameter ClearTime { get; private set; }
    private RegisterBoolParameter isUnlocked;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        IsCompleted = new RegisterBoolParameter("Challenge" + ID + "IsCompleted");
        ClearTime = new RegisterFloatParameter("Challenge" + ID + "ClearTime");
        isUnlocked = new RegisterBoolParameter("Challenge" + ID + "IsUnlocked");
    }

    public int ID;
    public StageData[] StageDataList;
    public int RewardCoinNum;
    public int UnlockLevel;
    public float TargetClearTime;
    public float ExtraTime;
    public FloorColor FloorColor;
    public Sprite Thumbnail;
    public string Title;
    public ChallengeType Type;
    [System.NonSerialized]
    public bool IsCanceled;

    public bool IsClear { get => IsCompleted.Value; set => IsCompleted.Value = value; }

    /// <summary>
    /// Unlocked by the challenge before it, or once the saved level reaches UnlockLevel.
    /// </summary>
    public bool IsUnlocked
    {
        get => isUnlocked.Value || GameDataManager.instance.saveData.StageLevel >= UnlockLevel;
        set => isUnlocked.Value = value;
    }

    /// <summary>
    /// Keeps the time as the best clear time when it is the first or a faster one.
    /// </summary>
    public void RefleshTime(float time)
    {
        if (ClearTime.Value <= 0 || time < ClearTime.Value)
            ClearTime.Value = time;
    }

    /// <summary>
    /// Marks the challenge cleared in the time and writes its saved state.
    /// </summary>
    public void UpdateData(float time)
    {
        IsClear = true;
        RefleshTime(time);
        PlayerPrefs.Save();
    }
}
