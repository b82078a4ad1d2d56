using UnityEngine;

/// <summary>
/// A roulette reward of coins: the reward window pays them, so there is no skin to unlock, apply or keep.
/// </summary>
public class IncreaseCoinReward : SkinInfo
{
    public int Num { get; }

    public IncreaseCoinReward(int num)
    {
        Num = num;
    }

    public override Sprite BaseSprite => null;

    public override void UnLock()
    {
    }

    public override void ApplySkin()
    {
    }

    public override void Save()
    {
    }
}
