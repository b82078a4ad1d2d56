using SolroTix;
using UnityEngine;

/// <summary>
/// Unlocks the game's achievements on Google Play Games, through Unity's social platform.
/// </summary>
public class GPGSManager : Singleton<GPGSManager>
{
    public void Unlock(string achievementId)
    {
        Social.ReportProgress(achievementId, 100.0, success => { });
    }
}
