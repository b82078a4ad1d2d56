/*
 * Exercises the game's framework services: remote config reads and member bindings, re-engagement
 * notification scheduling and config checks, vibration switches, user login, play and coin counts,
 * stage scores, achievements, the key-value store, overwrite checkers, item logging, and screen
 * and platform queries. Each test drives a service through its public calls, and sometimes sets
 * private fields by reflection. It then reads back both the in-memory state and what was saved to
 * PlayerPrefs or files. Persistence is checked by renewing a singleton, or by nulling
 * StageScoreManager's static instance, so the next access reloads saved data. Tests that count
 * days pin SystemTime.Now first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using StandIn;
using TalreLia;
using TalreLia.CraftLog;
using TalreLia.Notification;
using TalreLia.RemoteConfig;
using TalreLia.StageSystem;
using TalreLia.Storages;
using TalreLia.User;
using TalreLia.User.AchievementSystem;
using TalreLia.Vibration;
using UnityEngine;
using Xunit;
using UserAchievement = TalreLia.User.Achievement;
using UserAchievementManager = TalreLia.User.AchievementManager;

/// <summary>The services' singletons start afresh for each test and are left afresh for the next.</summary>
public class FrameworkServicesTests : SceneTest
{
    /// <summary>
    /// Component whose fields cover the member types bindings accept (int, float, bool, string),
    /// plus a Vector3 that the tests expect to be refused; the initial values are what a binding
    /// registers as defaults before any remote value is applied.
    /// </summary>
    public class Tuned : MonoBehaviour
    {
        public int coins = 3;
        public float speed = 1.5f;
        public bool shown;
        public string title = "plain";
        public Vector3 position;
    }

    /// <summary>
    /// JSON-mapped config type; GetJson fills count from the value's JSON and records in ConfigKey
    /// the key it was read from.
    /// </summary>
    public class Config : RemoteConfigJson
    {
        public int count;
    }

    public FrameworkServicesTests() => RenewAll();

    public override void Dispose()
    {
        RenewAll();
        base.Dispose();
    }

    /// <summary>
    /// Resets every singleton a test can touch. StageScoreManager is reset by nulling its private
    /// static instance field through reflection, so the next StageScoreManager.Default builds a
    /// fresh manager that reloads whatever was saved before.
    /// </summary>
    private static void RenewAll()
    {
        Renew<UserDataManager>();
        Renew<VibrationManager>();
        Renew<ReengagementNotificationManager>();
        Renew<UserAchievementManager>();
        typeof(StageScoreManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Creates a ScriptableObject of type T and sets each named field, private ones included,
    /// through Host.SetField, so achievement assets can be configured in code; for example
    /// Asset&lt;PayCoinAchievement&gt;(("itemName", "hat"), ("value", 50)) gives an item costing 50
    /// coins.
    /// </summary>
    private static T Asset<T>(params (string field, object value)[] fields) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        foreach (var (field, value) in fields)
            Host.SetField(asset, field, value);
        return asset;
    }

    /// <summary>
    /// Pins SystemTime.Now to one instant; the lambda captures now, so every later read returns
    /// that value until At is called again.
    /// </summary>
    private static void At(DateTime now) => SystemTime.Now = () => now;

    [Fact]
    public void OfflineTheRemoteConfigDefaultsStandAndReachTheirMembers()
    {
        // Before Start no user data settings object exists; after Start the remote config one
        // does.
        Assert.False(SettingsObject<UserDataManager>.Exists());
        Start(0.1f);
        Assert.True(SettingsObject<RemoteConfigManager>.Exists());
        var remoteConfig = RemoteConfigManager.Instance;
        bool? activated = null;
        // With no connection the fetch completes synchronously with false, so activated is already
        // set when the next assert reads it, and no update is flagged.
        remoteConfig.FetchAsyncAndActivateFetched(result => activated = result);
        Assert.False(activated);
        Assert.False(remoteConfig.ConfigIsUpdatedAfterAppRuns);

        // With nothing fetched, the getters read these defaults: the int 7 also reads as 7.0
        // through GetDouble, and an absent key returns the passed fallback 2.
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(new Dictionary<string, object> { ["f1_coins"] = 7, ["f1_config"] = "{\"count\":4}" });
        Assert.Equal(7, remoteConfig.GetInt("f1_coins", 0));
        Assert.Equal(7.0, remoteConfig.GetDouble("f1_coins", 0));
        Assert.Equal(2, remoteConfig.GetInt("f1_absent", 2));
        // GetJson parses the string value into Config, giving count 4, and keeps the key it came
        // from.
        var config = remoteConfig.GetJson<Config>("f1_config");
        Assert.Equal((4, "f1_config"), (config.count, config.ConfigKey));

        var tuned = new GameObject("Tuned", typeof(Tuned)).GetComponent<Tuned>();
        // Builds a binding by hand: coins reads key f1_coins, while speed's PullFromRemoteConfig
        // has no key, and the defaults check below shows it registers under the member name speed.
        var binding = new RemoteConfigBinding
        {
            Target = tuned,
            KeyedIndexGetter = new Dictionary<MemberInfo, Func<object, string[]>>
            {
                [typeof(Tuned).GetField("coins")] = new PullFromRemoteConfig("f1_coins").ToIndexGetter(typeof(int)),
                [typeof(Tuned).GetField("speed")] = new PullFromRemoteConfig().ToIndexGetter(typeof(float)),
            },
        };
        var defaults = new Dictionary<string, object>();
        // RegisterSelfWith writes each member's current value into the passed dictionary; speed's
        // 1.5f is stored as the double 1.5, because Assert.Equal compares the boxed values.
        // UpdateValue then copies the remote 7 into coins.
        binding.RegisterSelfWith(defaults);
        binding.UpdateValue();
        Assert.Equal(7, tuned.coins);
        Assert.Equal(1.5, defaults["speed"]);
        // No index getter is built for an unsupported member type such as Vector3.
        Assert.Null(new PullFromRemoteConfig().ToIndexGetter(typeof(Vector3)));
    }

    [Fact]
    public void BindingsTakeEachMemberTypeFromItsKey()
    {
        Start(0.1f);
        var tuned = new GameObject("Tuned", typeof(Tuned)).GetComponent<Tuned>();
        // The remote defaults hold a long, a double, a bool and a string; each binding converts to
        // its member's type, so 9L lands in the int and 2.25 in the float.
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(new Dictionary<string, object>
        {
            ["bt_coins"] = 9L, ["bt_speed"] = 2.25, ["bt_shown"] = true, ["bt_title"] = "remote",
        });
        // Pre-filled default for bt_coins, which registering a binding must not replace.
        var defaults = new Dictionary<string, object> { ["bt_coins"] = 1L };
        foreach (var (key, field) in new[] { ("bt_coins", "coins"), ("bt_speed", "speed"), ("bt_shown", "shown"), ("bt_title", "title") })
        {
            var binding = RemoteConfigBindingFactory.Create(key, tuned, typeof(Tuned).GetField(field));
            binding.RegisterSelfWith(defaults);
            binding.UpdateValue();
        }
        // Registered after the loop, so the member value it records is the 9 that the first
        // binding already put into coins.
        RemoteConfigBindingFactory.Create("bt_new", tuned, typeof(Tuned).GetField("coins")).RegisterSelfWith(defaults);

        Assert.Equal((9, 2.25f, true, "remote"), (tuned.coins, tuned.speed, tuned.shown, tuned.title));
        // The first default registered for a key is kept; a new key takes the member's value (long for an int).
        Assert.Equal(1L, defaults["bt_coins"]);
        Assert.Equal(9L, defaults["bt_new"]);
        // The factory refuses a Vector3 member at creation with ArgumentException rather than
        // returning a binding.
        Assert.Throws<ArgumentException>(() => RemoteConfigBindingFactory.Create("bt_position", tuned, typeof(Tuned).GetField("position")));
    }

    [Fact]
    public void TheStartClearsAndSchedulesTheReengagementNotifications()
    {
        // The clock is pinned at 20:00 before Start, so scheduled times count from it: the entry
        // with the higher id fires at 19:00 the following day, 23 hours later.
        At(new DateTime(2024, 3, 1, 20, 0, 0));
        Start(0.1f);

        var scheduled = UTNotifications.Manager.Instance.Scheduled;
        // Start clears what was scheduled and schedules afresh, leaving exactly these two ids, and
        // resets the badge to 0.
        Assert.Equal(new[] { 1000000024, 1000000029 }, scheduled.Keys.OrderBy(id => id));
        Assert.Equal("A new stage is ready to power up!", scheduled[1000000024].text);
        Assert.Equal(TimeSpan.FromDays(1), scheduled[1000000024].repeat);
        Assert.Equal(new DateTime(2024, 3, 2, 19, 0, 0), scheduled[1000000029].when);
        Assert.Equal(0, UTNotifications.Manager.Instance.Badge);
    }

    [Fact]
    public void NotificationConfigsAreValidatedEntryByEntry()
    {
        // A bare instance is enough: Decodes puts in a config with one entry and reports whether
        // decoding accepted it.
        var manager = ScriptableObject.CreateInstance<ReengagementNotificationManager>();
        bool Decodes(string notification)
        {
            Host.SetField(manager, "defaultReengagementRemoteConfigJson", "{\"notifications\":[" + notification + "]}");
            return manager.DecodeDefaultReengagementRemoteConfigJson();
        }

        // Accepted: a fixed time with a repeat of one day (d.hh:mm:ss), followed by x and a count;
        // Init then schedules it with that one-day repeat.
        Assert.True(Decodes("{\"body\":\"b\",\"time\":\"07:00:00\",\"repeat\":\"1.00:00:00x3\"}"));
        manager.Init();
        Assert.Equal(TimeSpan.FromDays(1), UTNotifications.Manager.Instance.Scheduled[1000000017].repeat);
        // Also accepted: a zero delay together with a time. The test expects these to be rejected:
        // a time of 22:30 alone, a negative delay, a blank body, a negative repeat count, a body
        // with neither delay nor time, and an empty notification list.
        Assert.True(Decodes("{\"body\":\"b\",\"delay\":\"00:00:00\",\"time\":\"23:00:00\"}"));
        Assert.False(Decodes("{\"body\":\"b\",\"time\":\"22:30:00\"}"));
        Assert.False(Decodes("{\"body\":\"b\",\"delay\":\"-01:00:00\"}"));
        Assert.False(Decodes("{\"body\":\" \",\"delay\":\"01:00:00\"}"));
        Assert.False(Decodes("{\"body\":\"b\",\"delay\":\"01:00:00\",\"repeat\":\"1.00:00:00x-1\"}"));
        Assert.False(Decodes("{\"body\":\"b\"}"));
        Assert.False(Decodes(""));
        // The shipped config stands again for the tests that start the scene.
        ReengagementNotificationManager.Instance.DecodeDefaultReengagementRemoteConfigJson();
    }

    [Fact]
    public void VibrationFollowsTheSavedSwitchAndEachTypesSwitch()
    {
        // Vibrate returns whether it played; it needs both the global switch and that type's own
        // switch to be on.
        var vibration = VibrationManager.Instance;
        Assert.True(vibration.Enable);
        Assert.True(vibration.Vibrate(VibrationManager.VibrationType.ImpactHeavy));

        vibration.SetEnable(false);
        Assert.False(vibration.Vibrate(VibrationManager.VibrationType.ImpactHeavy));
        // The renewed instance reads Enable as false, so SetEnable saves the switch beyond the
        // instance.
        Renew<VibrationManager>();
        Assert.False(VibrationManager.Instance.Enable);

        // Setting it on the new instance also lets the old instance vibrate below, so the switch
        // is not held per instance.
        VibrationManager.Instance.SetEnable(true);
        var type = VibrationManager.VibrationType.NotificationWarning;
        // This field on the old instance turns off only NotificationWarning; the finally block
        // turns it back on so a failed assert does not leave the type off.
        Host.SetField(vibration, "notificationWarning", false);
        try
        {
            Assert.False(vibration.Vibrate(type));
            Assert.True(vibration.Vibrate(VibrationManager.VibrationType.UnityVibrate));
        }
        finally
        {
            Host.SetField(vibration, "notificationWarning", true);
        }
    }

    [Fact]
    public void UserDataCountsLoginsPlaysAndCoinsAndKeepsThem()
    {
        Start(0.1f);
        var user = UserDataManager.Instance;
        // Right after Start the counts are already one total and one continuous login day.
        Assert.Equal((1, 1), (user.GetTotalLoginDays(), user.GetContinuousLoginDays()));
        // true counts a cleared game and false one that was not, giving 2 total and 1 cleared.
        user.IncrementGamePlayCount(true);
        user.IncrementGamePlayCount(false);
        var coin = user.GetVirtualCoin("default");
        user.EarnVirtualCoin(coin, 100);
        // UseAmount spends only when the balance covers it: 100 − 30 leaves 70, and a second spend
        // of 100 fails without changing the count.
        Assert.True(coin.UseAmount(30));
        Assert.False(coin.UseAmount(100));

        // The counts are written to PlayerPrefs at once; a renewed manager reloads the totals and
        // coins, but its current-game count starts at 0.
        Assert.Contains("\"TotalGames\":2", PlayerPrefs.GetString("UserData"));
        Renew<UserDataManager>();
        user = UserDataManager.Instance;
        Assert.Equal((2, 1, 0), (user.GetTotalGames(), user.GetTotalClearedGames(), user.GetCurrentGames()));
        Assert.Equal(70, user.GetVirtualCoin("default").GetCount());
    }

    [Fact]
    public void LoginDaysCountNewDaysAndRunsOfDays()
    {
        var user = UserDataManager.Instance;
        // Login returns true only on the first login of a calendar day: 09:00 and then 23:00 on
        // one day give true then false, and 00:30 the next day is a new, consecutive day, making 2
        // and 2.
        At(new DateTime(2024, 1, 1, 9, 0, 0));
        Assert.True(user.Login());
        At(new DateTime(2024, 1, 1, 23, 0, 0));
        Assert.False(user.Login());
        At(new DateTime(2024, 1, 2, 0, 30, 0));
        Assert.True(user.Login());
        Assert.Equal((2, 2), (user.GetTotalLoginDays(), user.GetContinuousLoginDays()));
        // A skipped day breaks the run: two days later the total becomes 3 and the continuous
        // count restarts at 1. Time since install counts from the first login, 09:00 to 08:00
        // three days later, which is 71 hours.
        At(new DateTime(2024, 1, 4, 8, 0, 0));
        user.Login();
        Assert.Equal((3, 1), (user.GetTotalLoginDays(), user.GetContinuousLoginDays()));
        Assert.Equal(TimeSpan.FromHours(71), user.GetTimeSpanFromInstall());
    }

    [Fact]
    public void TheStageFlowKeepsEachStagesScoresAndTheUsersCounts()
    {
        // Plays stage 1 to game over, retries and clears it, then skips stage 2; the host runs in
        // between so each transition completes.
        Start(3f);
        GamePlayManager.Instance.GameOver();
        GamePlayManager.Instance.Retry();
        Host.RunSeconds(3f);
        GamePlayManager.Instance.StageClear();
        Host.RunSeconds(6f);
        GamePlayManager.Instance.SkipStage();

        // The skip logs an analytics event named after the stage, and it counts as a play of stage
        // 2 but not as a clear.
        Assert.Equal("S2_Skip", FirebaseAnalytics.LoggedEvents.Last().Name);
        var scores = StageScoreManager.Default;
        Assert.Equal((2, 1, 1), (scores.LastPlayStageID, scores.LastClearStageID, scores.MaxClearStageID));
        var user = UserDataManager.Instance;
        // Three games: the game over, the clear and the skip; only the clear counts as cleared.
        Assert.Equal((3, 1), (user.GetTotalGames(), user.GetTotalClearedGames()));
        Assert.Equal((30, 2), (user.GetBestValue("S1"), user.GetTotalValue("S1")));
        Assert.Contains("\"TotalGames\":3", PlayerPrefs.GetString("UserData"));

        // Nulling the instance makes Default load from disk, which shows that stage 1's two plays,
        // one clear and score 30 were saved to Normal/1.json under persistentDataPath.
        typeof(StageScoreManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var set = StageScoreManager.Default.GetScoreSet(1);
        Assert.Equal((2, 1, 30L, 30L), (set.playCount, set.clearCount, set.bestScore, set.totalScore));
        Assert.Equal(1, StageScoreManager.Default.GetScoreSet(2).playCount);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Normal", "1.json")));
    }

    [Fact]
    public void BestScoresFollowTheirRuleAndUnstartedOrUnmetStagesAreNotCleared()
    {
        // A lower-is-better manager keeps the smallest score: 30, 20 and 25 leave 20, and the 0
        // does not replace it.
        var lower = StageScoreManagers.CreateLowerIsBetter("Time");
        foreach (var score in new[] { 30L, 20L, 0L, 25L })
        {
            lower.StartStage(1);
            lower.Success(1, score, 0);
        }
        Assert.Equal(20, lower.GetBestScore(1));
        // The second argument is the fallback for a stage with no best score; a failed play sets
        // none, and a later success with 40 does.
        Assert.Equal(-5, lower.GetBestScore(2, -5));
        lower.StartStage(2);
        lower.Fail(2);
        Assert.Equal(-5, lower.GetBestScore(2, -5));
        lower.StartStage(2);
        lower.Success(2, 40, 0);
        Assert.Equal(40, lower.GetBestScore(2));

        var scores = StageScoreManager.Default;
        // Success without a prior StartStage fails and creates no score set.
        Assert.False(scores.Success(3, 10, 0));
        Assert.False(scores.HasScoreSet(3));
        // Stage 4 is stored with isClear false; even after StartStage its Success is refused and
        // the last cleared id stays at -1.
        scores.SaveStageData(4, new TalreLia.StageSystem.StageData { isClear = false });
        scores.StartStage(4);
        Assert.False(scores.Success(4, 10, 0));
        Assert.Equal(-1, scores.LastClearStageID);
    }

    [Fact]
    public void AchievementsUnlockInOrderAreBoughtWithCoinsAndKept()
    {
        // second is registered after first and stays locked while first is unmet, even though its
        // own condition holds; both are achieved in the check after first is met.
        var ordered = OrderedAchievementManager.Get("F6");
        bool firstMet = false;
        var first = ordered.MakeNewAchievement("first", "", () => firstMet);
        var second = (OrderedAchievement)ordered.MakeNewAchievement("second", "", () => true);
        second.RegisterToLast(first);
        ordered.CheckAllAchievement();
        Assert.True(second.IsLocked);
        Assert.False(second.IsAchieved);
        firstMet = true;
        ordered.CheckAllAchievement();
        Assert.True(first.IsAchieved && second.IsAchieved);
        // The achievements are saved to the Achievement JSON file repository under F6, key
        // Default, with each entry's concrete type kept, as the type check on the last entry
        // shows.
        var kept = KeyValueStoreRepositories.CreateJsonFileRepository("Achievement").CreateNewInstance("F6").GetValue<LinkedList<TalreLia.User.AchievementSystem.Achievement>>("Default");
        Assert.Equal(new[] { "first", "second" }, kept.Where(a => a.IsAchieved).Select(a => a.Key));
        Assert.IsType<OrderedAchievement>(kept.Last());

        // Three assets are swapped into the manager's private list: two plays in a day, a 50-coin
        // hat, and one consecutive stamina recovery.
        var plays = Asset<UserAchievement>(("type", UserAchievement.AchievementType.PlayCountOfEachDayAchievementType), ("value", 2));
        var hat = Asset<PayCoinAchievement>(("itemName", "hat"), ("value", 50));
        var stamina = Asset<UserAchievement>(("type", UserAchievement.AchievementType.ConsecutiveStaminaRecoveryCountAchievementType), ("value", 1));
        Host.SetField(UserAchievementManager.Instance, "achievements", new List<AchievementBase> { plays, hat, stamina });
        var user = UserDataManager.Instance;
        // One login, 60 coins and two plays meet only the play-count achievement; the hat needs a
        // purchase and the stamina one needs a recovery.
        user.Login();
        user.EarnVirtualCoin(user.GetVirtualCoin("default"), 60);
        var unlocked = new List<UserAchievement>();
        UserAchievementManager.Instance.OnAchievementUnlocked += list => unlocked.AddRange(list);
        user.IncrementGamePlayCount(true);
        user.IncrementGamePlayCount(false);

        UserAchievementManager.Instance.CheckAllAchievements();
        Assert.Equal(new[] { plays }, unlocked);
        // A purchase fails for an unknown item and for one already unlocked; the one hat purchase
        // spends 50 of the 60 coins, leaving 10, and is saved under AchievementDataKey.
        Assert.False(UserAchievementManager.Instance.TryPurchaseAchievement("cap"));
        Assert.True(UserAchievementManager.Instance.TryPurchaseAchievement("hat"));
        Assert.False(UserAchievementManager.Instance.TryPurchaseAchievement("hat"));
        Assert.Equal(10, user.GetVirtualCoin("default").GetCount());
        Assert.True(plays.IsUnlocked && hat.IsUnlocked && UserAchievementManager.Instance.IsUnlocked(hat));
        Assert.Contains("hat", PlayerPrefs.GetString("AchievementDataKey"));
        // A login day is no stamina recovery; a saved key that holds another one unlocks no other.
        AchievementsManager.Instance.StatisticsManager.ConsecutiveStaminaRecoveryCount = 1;
        UserAchievementManager.Instance.CheckLoginAchievements();
        AchievementsManager.Instance.StatisticsManager.ConsecutiveStaminaRecoveryCount = 0;
        Assert.True(stamina.IsUnlocked);
        var ha = Asset<PayCoinAchievement>(("itemName", "ha"));
        Host.SetField(UserAchievementManager.Instance, "achievements", new List<AchievementBase> { ha });
        // LoadData is private, so it is invoked by reflection to load the saved data against the
        // new list.
        typeof(UserAchievementManager).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UserAchievementManager.Instance, null);
        Assert.False(ha.IsUnlocked);
    }

    [Fact]
    public void KeyValueStoreKeepsSavesAndReloadsItsValues()
    {
        // Set calls chain and Save writes them; the later Delete is not saved, so a reloaded
        // instance still has gone, while Clear on that instance leaves no level for the next one.
        var repository = KeyValueStoreRepositories.CreateJsonFileRepository("F7");
        var store = repository.CreateNewInstance("store");
        store.Set("level", 3).Set("set", new ScoreSet { bestScore = 9 }).Set("gone", "x").Save();
        store.Delete("gone");
        Assert.False(store.Has("gone"));
        Assert.Equal("none", store.Get("gone", "none"));

        var reloaded = repository.CreateNewInstance("store");
        // Values round-trip through the file, including the bestScore of the ScoreSet object.
        Assert.Equal((3, 9L, true), (reloaded.Get("level", 0), reloaded.Get<ScoreSet>("set").bestScore, reloaded.Has("gone")));
        reloaded.Clear();
        Assert.False(repository.CreateNewInstance("store").Has("level"));
    }

    [Fact]
    public void OverwriteCheckersCompareTheStoredValueWithThePassedOne()
    {
        // Greater and less checks are strict, so equal ints do not call for an overwrite.
        Assert.True(OverwriteCheckers.IntGreater.NeedOverwrite(5, 3));
        Assert.False(OverwriteCheckers.IntGreater.NeedOverwrite(3, 3));
        Assert.True(OverwriteCheckers.LongLess.NeedOverwrite(2, 3));
        // Float and double checks allow for rounding: 1.000001f is not taken as greater than 1f,
        // and 0.1 + 0.2 counts as the same as 0.3. A null string and an empty one count as
        // different.
        Assert.False(OverwriteCheckers.FloatGreater.NeedOverwrite(1.000001f, 1f));
        Assert.False(OverwriteCheckers.DoubleNotSame.NeedOverwrite(0.1 + 0.2, 0.3));
        Assert.True(OverwriteCheckers.StringNotSame.NeedOverwrite(null, ""));
    }

    [Fact]
    public void ItemLoggerAndPlatformAndScreenQueriesAnswer()
    {
        // Only entries added after count are compared, so earlier logs don't affect the check;
        // Skin is added to the omit list before its GetItem call, and five new entries are
        // expected.
        var logs = LogManager.Instance.Logs;
        var count = logs.Count;
        InGameItemLogger.Instance.GetVirtualCoin(3);
        InGameItemLogger.Instance.LogOmmitTypeForGet.Add(InGameItemTypes.Skin);
        InGameItemLogger.Instance.GetItem(InGameItemTypes.Skin, "hat", 2);
        InGameItemLogger.Instance.GetItem("key", "gold", 2);
        Assert.Equal(new[] { LogManager.GetLogTag.CoinGet, LogManager.GetLogTag.CoinGet, LogManager.GetLogTag.CoinGet, LogManager.GetLogTag.StaminaRefill, LogManager.GetLogTag.StaminaRefill },
            logs.Skip(count).Select(l => l.Key));

        // Here these queries report a portrait screen, a full unit safe area and no particular
        // device model; the version check passes on LinuxPlayer and fails on Android.
        Assert.Equal(ScreenUtility.ScreenFormat.Portrait, ScreenUtility.GetScreenFormat());
        Assert.Equal(new Rect(0, 0, 1, 1), ScreenUtility.GetSafeArea());
        Assert.Equal(ScreenUtility.Model.Others, ScreenUtility.GetModels());
        Assert.True(PlatformUtility.IsSameVersionOrHigher(RuntimePlatform.LinuxPlayer, "1.0"));
        Assert.False(PlatformUtility.IsSameVersionOrHigher(RuntimePlatform.Android, "1.0"));
    }
}
