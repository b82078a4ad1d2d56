using System;
using TalreLia.Notification;
using TalreLia.RemoteConfig;
using TalreLia.User;
using UnityEngine;

public static partial class GameScene
{
    /// <summary>
    /// The app's start, once (a stage reloads the scene): the login is counted, remote config is
    /// fetched (offline its defaults stand) and bound to the scene, the app's start is published and
    /// the re-engagement notifications are scheduled.
    /// </summary>
    private static void StartServices()
    {
        if (GameObject.Find("Services") != null)
            return;
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("Services"));
        var user = UserDataManager.Instance;
        var isFirstLaunch = user.GetTotalLoginDays() == 0;
        user.Login();
        var remoteConfig = RemoteConfigManager.Instance;
        remoteConfig.FetchAsyncAndActivateFetched();
        remoteConfig.RegisterRemoteConfigValuesInCurrentScene();
        Events.AppInited.Publish(isFirstLaunch);
        Events.PostAppActivated.AfterAppPaused.Publish(TimeSpan.Zero);
        ReengagementNotificationManager.Load();
    }
}
