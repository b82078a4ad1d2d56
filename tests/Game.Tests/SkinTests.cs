/*
 * Covers the skin flows: the item viewer's preview and decide buttons, unlocking by coins or ads,
 * the roulette, the sale, the chest reward, the free skin window, the skin selector and
 * localisation. Skin and coin state lives in PlayerPrefs (the "SkinState" and "SkinDataKey"
 * strings) and in the Saved model. Restart reloads the game so the tests can show what persists.
 * Several facts seed UnityEngine.Random so that the roulette lands on known results.
 */
using System;
using System.Linq;
using Dralavel;
using Firebase.Analytics;
using StandIn;
using UnityEngine;
using Xunit;

public class SkinTests : SceneTest
{
    private static bool Unlocked(SkinGroup group, int id) => SkinDataManager.Instance.IsUnlocked(group, id);

    [Fact]
    public void TheItemScreenPreviewsATappedSkinAndDecidingAppliesAndSavesIt()
    {
        // With this SkinState, Item0 starts selected and Item2 shows its lock.
        PlayerPrefs.SetString("SkinState", "Phone_1");
        Start(3f);
        Tap("Canvas/InGamePanel/SkinIcon");
        Assert.Equal(GameState.ITEM, Store.CurrentState);
        Assert.True(Shown("ItemViewer/Phone/Items/Item0/Selected"));
        Assert.True(Shown("ItemViewer/Phone/Items/Item2/Lock"));

        // Tapping an item only previews it: PhoneSkin1 appears at (0, 0, −30) on layer 11 and
        // PhoneSkin0 is hidden, while nothing is saved yet.
        Tap("ItemViewer/Phone/Items/Item1");
        var model = Find("ItemViewer/DeviceView/PhoneSkin1(Clone)");
        Assert.True(model.activeSelf);
        Assert.Equal((new Vector3(0f, 0f, -30f), 11), (model.transform.position, model.layer));
        Assert.False(Find("ItemViewer/DeviceView/PhoneSkin0(Clone)").activeSelf);

        // Deciding writes skin 1 and the pink colour into CurrentSkinInfo, updates SkinDataManager
        // and swaps the background's first child to BackgroundSkin1.
        Tap("ItemViewer/DecideButton");
        Assert.Equal((1, PhoneColor.Pink), (Saved.CurrentSkinInfo.Item5, Saved.CurrentSkinInfo.Item1));
        Assert.Equal(1, SkinDataManager.Instance.GetCurrentSkinInfo(SkinGroup.Phone).Id);
        Assert.Equal("BackgroundSkin1(Clone)", Find("Background").transform.GetChild(0).name);

        Tap("ItemViewer/ExitButton");
        Assert.Equal(GameState.READY, Store.CurrentState);
        Assert.False(Find("ItemViewer").activeSelf);
        Assert.False(model.activeInHierarchy || Shown("ItemViewer/PlugView/Hole"));

        // A hole material without a holder: the pin is previewed, with no hole and no light.
        Restart();
        // After the restart the first material's ItemHolder is cleared, so the plug tab must still
        // preview the pin but neither the hole nor the light.
        DataFetcher.material.Get(0).ItemHolder = null;
        Tap("Canvas/InGamePanel/SkinIcon");
        Tap("ItemViewer/PlugTab");
        Assert.True(Shown("ItemViewer/PlugView/Pin0") && !Shown("ItemViewer/PlugView/Light"));
    }

    [Fact]
    public void ALockedSkinIsNeitherDecidedNorBoughtWithoutPayment()
    {
        // With 19 coins the locked plug skin shows its unlock panel. Coin, cash and decide taps
        // change nothing: it stays locked, the coins stay 19, the current plug stays 0, and
        // UpdateCurrentSkin refuses id 1.
        Save("{\"Coin\":19}");
        Start(3f);
        Tap("Canvas/InGamePanel/SkinIcon");
        Tap("ItemViewer/PlugTab");
        Tap("ItemViewer/Plug/Items/Item1");
        Assert.True(Shown("ItemViewer/Plug/Unlock"));

        Tap("ItemViewer/Plug/Unlock/CoinButton");
        Tap("ItemViewer/Plug/Unlock/CashButton");
        Tap("ItemViewer/DecideButton");
        Assert.False(Unlocked(SkinGroup.Plug, 1));
        Assert.Equal(19, GameDataManager.instance.GetCoin());
        Assert.Equal(0, SkinDataManager.Instance.GetCurrentSkinInfo(SkinGroup.Plug).Id);
        Assert.False(SkinDataManager.Instance.UpdateCurrentSkin(SkinGroup.Plug, new SkinData { skinId = 1 }));
    }

    [Fact]
    public void ASkinIsUnlockedByCoinsOrAnAdAndStaysUnlockedAfterARestart()
    {
        // Unlocking Item2 with coins takes 50 down to 30; Item1 is unlocked by an ad, which takes
        // one step to apply. After PlayerPrefs.Save and a restart both phone skins are unlocked,
        // plug skin 1 is not, and Item2 no longer shows its lock.
        Save("{\"Coin\":50}");
        Start(3f);
        Tap("Canvas/InGamePanel/SkinIcon");
        Tap("ItemViewer/Phone/Items/Item2");
        Tap("ItemViewer/Phone/Unlock/CoinButton");
        Assert.Equal(30, Saved.Coin);
        Tap("ItemViewer/Phone/Items/Item1");
        Tap("ItemViewer/Phone/Unlock/AdButton");
        Host.Step();
        Assert.True(Find("ItemViewer/DeviceView/PhoneSkin1(Clone)").activeSelf);
        Assert.False(Find("ItemViewer/Phone/Unlock").activeSelf);

        PlayerPrefs.Save();
        Restart();
        Assert.True(Unlocked(SkinGroup.Phone, 1) && Unlocked(SkinGroup.Phone, 2));
        Assert.False(Unlocked(SkinGroup.Plug, 1));
        Tap("Canvas/InGamePanel/SkinIcon");
        Assert.False(Shown("ItemViewer/Phone/Items/Item2/Lock"));
    }

    [Fact]
    public void TheRoulettePaysCoinsFiveTimesThroughItsAdAndASkinIsUnlockedAppliedAndKept()
    {
        Start(3f);
        Tap("Canvas/InGamePanel/RuletButton");
        // Each seed fixes one spin's result. Seed 1 pays 50 coins (0 → 50), whether taken with
        // GetButton or after closing. Seed 0, spun again, logs "spin_again" and pays 20 (50 → 70).
        // Seed 3 unlocks and applies phone skin 1, leaving the coins at 70.
        UnityEngine.Random.InitState(1);
        Tap("PopupCanvas/Rulet/SpinButton");
        Host.RunSeconds(3f);
        Tap("PopupCanvas/Rulet/RewardWindow/GetButton");
        Host.RunSeconds(2f);
        Assert.Equal(50, Saved.Coin);
        // Dismissed, the reward image has shrunk away: its endless shake is gone with it.
        Assert.Equal(Vector3.zero, Find("PopupCanvas/Rulet/RewardWindow/Reward").transform.localScale);

        UnityEngine.Random.InitState(0);
        Tap("PopupCanvas/Rulet/SpinButton");
        Assert.Equal("spin_again", FirebaseAnalytics.LoggedEvents.Last().Name);
        Host.RunSeconds(3f);
        Tap("PopupCanvas/Rulet/RewardWindow/CloseButton");
        Host.RunSeconds(2f);
        Assert.Equal(70, Saved.Coin);

        UnityEngine.Random.InitState(3);
        Tap("PopupCanvas/Rulet/SpinButton");
        Host.RunSeconds(3f);
        Assert.True(Unlocked(SkinGroup.Phone, 1));
        Tap("PopupCanvas/Rulet/RewardWindow/CloseButton");
        Host.RunSeconds(2f);
        Assert.Equal((1, 70), (Saved.CurrentSkinInfo.Item5, Saved.Coin));
        Assert.Equal(1, SkinDataManager.Instance.GetCurrentSkinInfo(SkinGroup.Phone).Id);

        // A coin result after a skin result shows its count again.
        UnityEngine.Random.InitState(1);
        Tap("PopupCanvas/Rulet/SpinButton");
        Host.RunSeconds(3f);
        Assert.True(Shown("PopupCanvas/Rulet/RewardWindow/CoinNum"));
    }

    [Fact]
    public void ASkinRewardOfAGroupWithNothingLockedIsItsCurrentSkin()
    {
        // With every plug skin owned, GetLockedSkin returns null and a plug skin reward falls back
        // to the current id, 0. The phone group still has one locked, id 1.
        PlayerPrefs.SetString("SkinState", "Plug_1");
        Start(1f);
        Assert.Equal(0, new InadequateSkin("Plug").Id);
        Assert.Null(SkinDataManager.Instance.GetLockedSkin(SkinGroup.Plug));
        Assert.Equal(1, new InadequateSkin("Phone").Id);
    }

    [Fact]
    public void TheSaleBuysTheSkinWithEnoughCoinsAndRefusesWithout()
    {
        // The sale costs 30: with 20 coins the buy is refused and nothing changes. With 50 it goes
        // through and leaves 20 (50 − 30).
        Save("{\"Coin\":20}");
        Start(3f);
        Tap("Canvas/InGamePanel/SaleButton");
        Host.RunSeconds(1f);
        Assert.Equal("30", Text("PopupCanvas/SalePanel/CoinNum"));
        Tap("PopupCanvas/SalePanel/SuggestMessage/BuyButton");
        Assert.Equal(20, GameDataManager.instance.GetCoin());
        Assert.False(Unlocked(SkinGroup.Phone, 1));

        GameDataManager.instance.SetCoin(50);
        Tap("PopupCanvas/SalePanel/SuggestMessage/BuyButton");
        Assert.Equal(20, Saved.Coin);
        Assert.True(Unlocked(SkinGroup.Phone, 1));
        Assert.True(Shown("PopupCanvas/SalePanel/UnlockMessage"));
        // The buy button goes with the offer, so the owned skin is not charged again.
        Assert.False(Shown("PopupCanvas/SalePanel/SuggestMessage/BuyButton"));

        Tap("PopupCanvas/SalePanel/GotSkinButton");
        Host.RunSeconds(1f);
        Assert.False(Find("PopupCanvas/SalePanel").activeSelf);
        Assert.False(Shown("PopupCanvas/Backdrop"));
    }

    [Fact]
    public void AFullGaugeOffersTheChestSkinWhichTheAdUnlocksBeforeTheNextStage()
    {
        // With the gauge at 80, a stage clear fills it. After 3.5 seconds the chest window shows
        // PhoneSkin1, its reward ad unlocks that skin, and dismissing the window goes on to stage
        // 2.
        Save("{\"StageClearPoint\":80}");
        Start(3f);
        GamePlayManager.Instance.StageClear();
        Host.RunSeconds(3.5f);
        Assert.True(Shown("PopupCanvas/ChestSkinGetPanel/PhoneSkinGetWindow/ModelView/PhoneSkin1(Clone)"));
        Tap("PopupCanvas/ChestSkinGetPanel/PhoneSkinGetWindow/RewardButton");
        Assert.True(Unlocked(SkinGroup.Phone, 1));

        Tap("PopupCanvas/ChestSkinGetPanel/PhoneSkinGetWindow/GotSkinButton");
        Host.RunSeconds(1f);
        Assert.Equal("2", Text("Canvas/InGamePanel/StageText"));
        Assert.False(Find("PopupCanvas/ChestSkinGetPanel").activeSelf);
    }

    [Fact]
    public void TheFreeSkinWindowUnlocksTheFirstLockedFloorAndSocketSkinsAfterItsAd()
    {
        PlayerPrefs.SetString("SkinState", "Background_1");
        Start(3f);
        Tap("Canvas/InGamePanel/FreeSkinButton");
        // A reward tap during the window's first second does nothing. After one second, a second
        // tap unlocks background skin 2 together with plug skin 1.
        Tap("PopupCanvas/GetSkinWindow/RewardButton");
        Assert.False(Unlocked(SkinGroup.Background, 2));
        Host.RunSeconds(1f);
        Tap("PopupCanvas/GetSkinWindow/RewardButton");
        Assert.True(Unlocked(SkinGroup.Background, 2) && Unlocked(SkinGroup.Plug, 1));
        Assert.True(Shown("PopupCanvas/GetSkinWindow/UnlockMessage"));
    }

    [Fact]
    public void TheSkinSelectorListsGroupsChoosesASkinAndALongPressShowsItsDetail()
    {
        Start(3f);
        // A found blind skin counts in neither gauge: the phones are 2 of 2, all skins 3 of 4.
        TalreLia.User.SkinManager.Instance.SkinGroups[0].Skins[0].Condition.IsBlind = true;
        // The plug group's second skin is given a pay-coin achievement, and the group label must
        // read "Phone(3)".
        TalreLia.User.SkinManager.Instance.SkinGroups[1].Skins[1].Achievement = ScriptableObject.CreateInstance<TalreLia.User.PayCoinAchievement>();
        Tap("Canvas/InGamePanel/SkinSelectorButton");
        Assert.Equal("Phone(3)", Text("SkinSelector(Clone)/Groups/Phone/Label"));
        Assert.True(Shown("SkinSelector(Clone)/Skins/PhoneSkin0/SelectedMark"));

        Tap("SkinSelector(Clone)/Skins/PhoneSkin1");
        Assert.True(Shown("SkinSelector(Clone)/Skins/PhoneSkin1/SelectedMark"));
        Assert.False(Shown("SkinSelector(Clone)/Skins/PhoneSkin0/SelectedMark"));
        // Choosing a skin moves the selected mark and writes the group/skin path into
        // "SkinDataKey".
        Assert.Contains("Phone/PhoneSkin1", PlayerPrefs.GetString("SkinDataKey"));

        // Holding a skin for 0.6 seconds opens its detail dialog, with a gauge ratio of 0.75 (3 of
        // 4) and the phone achievement at 100% (2 of 2).
        Host.PressUI(Find("SkinSelector(Clone)/Skins/PhoneSkin2"));
        Host.RunSeconds(0.6f);
        Assert.True(Shown("SkinSelector(Clone)/Dialog"));
        Assert.Equal("PhoneSkin2", Text("SkinSelector(Clone)/Dialog/Label"));
        Assert.Equal(0.75f, Find("SkinSelector(Clone)/Dialog/Gauge").GetComponent<TalreLia.UI.Gauge>().GetRatio());
        Assert.StartsWith("Phone : 100%", Text("SkinSelector(Clone)/Achievement"));

        Tap("SkinSelector(Clone)/Groups/Plug");
        // The plug tab leaves only PlugSkin0 and PlugSkin1 active among the skin entries.
        Assert.Equal(new[] { "PlugSkin0", "PlugSkin1" }, Find("SkinSelector(Clone)/Skins").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

        Tap("SkinSelector(Clone)/ReturnButton");
        Assert.False(Shown("SkinSelector(Clone)"));
    }

    [Fact]
    public void TextsAndImagesFollowTheSystemLanguageAndAnUntranslatedOneFallsBackToTheDefault()
    {
        try
        {
            // The language is taken from this environment variable. It is cleared in finally so
            // that later tests run in the default language even if an assertion fails.
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Japanese");
            Start(1f);
            Tap("Canvas/InGamePanel/SkinIcon");
            Assert.Equal("決定", Text("ItemViewer/DecideButton/Label"));
            Assert.True(Shown("ItemViewer/Title/TitleJapanese"));
            Assert.False(Shown("ItemViewer/Title/TitleEnglish"));
            Assert.Equal("リトライ", TalreLia.User.LocalizationManager.Instance.Get("no.retry"));

            // Korean has no entry, so "no.retry" falls back to the default "Retry"; a key with no
            // text at all comes back unchanged.
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Korean");
            Assert.Equal("Retry", TalreLia.User.LocalizationManager.Instance.Get("no.retry"));
            Assert.Equal("unknown.key", TalreLia.User.LocalizationManager.Instance.Get("unknown.key"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
        }
    }
}
