using System.Collections.Generic;
using Facebook.Unity;
using SolroTix;

/// <summary>
/// Tells Facebook of the challenges played: each start, and each clear with what was cleared and
/// the challenge's type.
/// </summary>
public class FBManager : Singleton<FBManager>
{
    public void TryStart()
    {
        if (FB.IsInitialized)
            FB.LogAppEvent("challenge_start");
    }

    public void Clear(int challengeId, ChallengeData.ChallengeType type)
    {
        Clear(challengeId.ToString(), type);
    }

    public void Clear(string id, ChallengeData.ChallengeType type)
    {
        if (FB.IsInitialized)
            FB.LogAppEvent("challenge_clear", null, new Dictionary<string, object> { { "id", id }, { "type", type.ToString() } });
    }
}
