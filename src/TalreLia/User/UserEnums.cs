/*
 * BestIs says whether the highest or the least value counts as best; ConversionValueType starts at
 * None = -1, so Sessions is 0.
 */
namespace TalreLia.User
{
    public enum BestIs
    {
        Highest,
        Least,
    }
    
    public enum ConversionValueType
    {
        None = -1,
        Sessions,
        AdImpressions,
        Revenue,
        SetUserLevel,
        GetHeartCount,
        ConsumeHeartCount,
        GetVirtualCoinCount,
        ConsumeVirtualCoinCount,
        GetPlayerSkinId,
    }
}
