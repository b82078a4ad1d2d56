using UnityEngine;
using SolroTix;

/// <summary>
/// チャレンジデータ
/// </summary>
public class ChallengeData : ScriptableObject
{
    /// <summary>
    /// Saved state with private setters, so callers can read these parameter objects but never
    /// replace them.
    /// </summary>
    public RegisterBoolParameter IsCompleted { get; private set; }
    public RegisterFloatParameter ClearTime { get; private set; }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {

    }

    public int ID;
    public StageData[] StageData;
    public int RewardCoinNum;
    public int UnlockLevel;
    public float TargetClearTime;
    public float ExtraTime;
    public FloorColor FloorColor;
    public Sprite Thumbnail;
}
