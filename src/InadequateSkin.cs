using Dralavel;

/// <summary>
/// A roulette reward of a skin the player lacks, from the named skin group (the current one when all are unlocked).
/// </summary>
public class InadequateSkin : SkinInfo
{
    public InadequateSkin(string groupName)
        : base(Find((SkinGroup)System.Enum.Parse(typeof(SkinGroup), groupName)))
    {
    }

    private static SkinInfo Find(SkinGroup group)
    {
        return SkinDataManager.Instance.GetLockedSkin(group) ?? SkinDataManager.Instance.GetCurrentSkinInfo(group);
    }
}
