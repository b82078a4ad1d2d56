/*
 * Builds challenge mode in code. One root object carries the challenge manager, challenge timer,
 * bonus-time, coin, in-game UI, scene-change and analytics components, and each component gets its
 * child UI objects wired into its fields by name through Host.SetField. Challenges makes that root
 * and calls Challenge for each challenge asset, ChallengeMenuItem for the menu's row template,
 * ChallengePanel for the start, failed and completed panels, and ChallengeLabel or ChallengeImage
 * for the leaves. It also rewrites one stage of the given pattern, which it reaches by reflection.
 */
using System.Linq;
using SolroTix;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Challenge mode and bonus time: a canvas kept over the stages (the challenge menu, its panels, the timer and
/// countdown, the bonus timer, the curtain of the stage changes), three challenges of two stages each, the
/// in-game button that opens the menu, and stage 2 as a bonus stage with a coin on plug A's way.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// pattern must hold a field named Packs of type StageDataPack[] with at least three packs,
    /// which is read by reflection at the end. prefabs receives the menu row template, and
    /// inGamePanel receives the button that opens the menu.
    /// </summary>
    private static void Challenges(GameObject prefabs, GameObject inGamePanel, object pattern)
    {
        var root = Obj("ChallengeCanvas", null, typeof(RectTransform), typeof(Canvas), typeof(ChallengeManager), typeof(ChallengeTimer),
            typeof(BonusTimeManager), typeof(CoinManager), typeof(InGameUIManager), typeof(SceneChanger), typeof(GoogleAnalyticsManager));
        var manager = root.GetComponent<ChallengeManager>();
        Host.SetField(manager, "dontDestroyOnLoad", true);
        // Each call gives an id, an unlock level and the data indices of its two stages. For
        // example, Challenge(1, 50, 7, 8) yields "Challenge 2", unlocked at level 50 and rewarding
        // 100 coins, with stage C2-1 on index 7 and stage C2-2 on index 8.
        manager.ChallengeDataList = new[] { Challenge(0, 0, 1, 5), Challenge(1, 50, 7, 8), Challenge(2, 100, 7, 1) };

        var menu = Hidden("ChallengeMenu", root, typeof(RectTransform), typeof(ScrollRect), typeof(ChallengeMenu));
        // The row template is parented under prefabs, not under Content, so the menu button's
        // renaming loop counts only the rows in Content.
        Host.SetField(menu.GetComponent<ChallengeMenu>(), "original", ChallengeMenuItem(prefabs));
        Host.SetField(menu.GetComponent<ChallengeMenu>(), "contentParent", Obj("Content", menu, typeof(RectTransform)).transform);
        Host.SetField(menu.GetComponent<ChallengeMenu>(), "scroll", menu.GetComponent<ScrollRect>());
        // The field names double as child names with a capital first letter, so this panel gets
        // RewardValue and TargetTime labels plus okButton and noButton.
        var start = ChallengePanel<SuggestStartChallengePanel>(root, true, "rewardValue", "targetTime");
        Host.SetField(start, "rewardAdMessage", ChallengeImage("RewardAd", start.gameObject));
        Host.SetField(start, "interstitialAd", ChallengeImage("InterstitialAd", start.gameObject));
        Host.SetField(manager, "menu", menu.GetComponent<ChallengeMenu>());
        Host.SetField(manager, "startPanel", start);
        Host.SetField(manager, "failedPanel", ChallengePanel<FailedChallengePanel>(root, true, "addTime"));
        Host.SetField(manager, "completedPanel", ChallengePanel<CompletedChallengePanel>(root, false, "rewardValue"));

        var timer = root.GetComponent<ChallengeTimer>();
        var timerUI = Hidden("TimerUI", root, typeof(RectTransform));
        Host.SetField(timer, "timerUI", timerUI);
        Host.SetField(timer, "timerText", ChallengeLabel("TimerText", timerUI));
        // The true argument lets the search reach a Text under an inactive object, which TimerUI,
        // made by Hidden, may be.
        root.GetComponent<InGameUIManager>().ChallengeTimerText = timerUI.GetComponentInChildren<Text>(true);
        var countDownUI = Hidden("CountDownUI", root, typeof(RectTransform));
        Host.SetField(timer, "countDownUI", countDownUI);
        Host.SetField(timer, "countDownText", ChallengeLabel("CountDownText", countDownUI));
        // levelText is a bare RectTransform object, not a label made by ChallengeLabel.
        Host.SetField(timer, "levelText", Hidden("LevelText", root, typeof(RectTransform)));

        var bonus = root.GetComponent<BonusTimeManager>();
        bonus.BonusTime = 20f;
        bonus.IntervalTime = 120f;
        var bonusUI = Hidden("BonusTimerUI", root, typeof(RectTransform));
        Host.SetField(bonus, "timerUI", bonusUI);
        Host.SetField(bonus, "timerText", ChallengeLabel("BonusTimerText", bonusUI));
        Host.SetField(root.GetComponent<SceneChanger>(), "curtain", Hidden("Curtain", root, typeof(RectTransform), typeof(Image)).GetComponent<Image>());

        // The rows are named after their challenges, so a typed path can reach each.
        Btn("ChallengeButton", inGamePanel, () =>
        {
            // Renaming runs after Activate and on every click, so the rows present at that point
            // are named by position: three rows become Challenge1, Challenge2 and Challenge3.
            UIManager.Instance.GetPanel<ChallengeMenu>().Activate();
            var content = UIManager.Instance.GetPanel<ChallengeMenu>().transform.Find("Content");
            for (int i = 0; i < content.childCount; i++)
                content.GetChild(i).name = "Challenge" + (i + 1);
        });

        // Pack index 2 is the third pack, and only its first stage is flagged as a bonus stage.
        var bonusStage = ((StageDataPack[])pattern.GetType().GetField("Packs").GetValue(pattern))[2].Stages[0];
        bonusStage.IsBonusStage = true;
        // This replaces the stage's other-object list with the single coin entry, dropping any
        // earlier entries.
        Host.SetField(bonusStage, "otherObjectData", new[] { Other(coinPrefab, 1f, 0.25f, 11.5f) });
    }

    /// <summary>A Megamix challenge of two stages on the floors of two data packs, 30 s a stage: gadget A, then gadgets A and B.</summary>
    private static ChallengeData Challenge(int id, int unlockLevel, int first, int second)
    {
        var challenge = ScriptableObject.CreateInstance<ChallengeData>();
        challenge.ID = id;
        challenge.Title = "Challenge " + (id + 1);
        challenge.Type = ChallengeData.ChallengeType.Megamix;
        challenge.UnlockLevel = unlockLevel;
        // The reward grows with the id: ids 0, 1 and 2 give 50, 100 and 150 coins.
        challenge.RewardCoinNum = 50 * (id + 1);
        challenge.TargetClearTime = 30f;
        // Item1 of each tuple is the data index. Item2 is the stage number, which is also how many
        // gadgets and sockets that stage keeps.
        challenge.StageDataList = new[] { (first, 1), (second, 2) }.Select(stage =>
        {
            var data = ScriptableObject.CreateInstance<StageData>();
            data.name = $"Challenge{id + 1}Stage{stage.Item2}";
            data.DataIndex = stage.Item1;
            data.StageID = $"C{id + 1}-{stage.Item2}";
            // All Normal but the stage object's slot: of the packs' models the floor and the stage objects (the mouse) show.
            data.Type = new StageData.StageType[7];
            data.Type[5] = StageData.StageType.Bonus;
            Tutorial(data);
            // The range takes the first Item2 entries, so stage 1 keeps gadget 0 and stage 2 keeps
            // gadgets 0 and 1. The socket list below is cut the same way, so each gadget pairs
            // with the socket at its index.
            Host.SetField(data, "objectData", new[] { Gadget(0, 1f, false), Gadget(1, -1f, false) }[..stage.Item2]);
            Host.SetField(data, "socketData", new[] { Socket(0, 1f), Socket(1, -1f) }[..stage.Item2]);
            // These lists are set to arrays with no entries instead of being left unset.
            foreach (var empty in new[] { "hookUpObjectData", "plugData", "otherObjectData" })
                Host.SetField(data, empty, System.Array.Empty<object>());
            return data;
        }).ToArray();
        return challenge;
    }

    /// <summary>
    /// Builds the menu's row template under prefabs: a title, a clear time, a thumbnail, lock and
    /// complete images, and a button with a PLAY label, a second label and two hidden ad markers.
    /// </summary>
    private static ChallengeMenuItem ChallengeMenuItem(GameObject prefabs)
    {
        var row = Obj("ChallengeMenuItem", prefabs, typeof(RectTransform), typeof(ChallengeMenuItem));
        var button = Obj("Button", row, typeof(RectTransform), typeof(Image), typeof(Button), typeof(UGUIButton));
        var item = row.GetComponent<ChallengeMenuItem>();
        Host.SetField(item, "title", ChallengeLabel("Title", row));
        Host.SetField(item, "clearTime", ChallengeLabel("ClearTime", row));
        Host.SetField(item, "thumbnail", Obj("Thumbnail", row, typeof(RectTransform), typeof(Image), typeof(UGUIImage)).GetComponent<UGUIImage>());
        Host.SetField(item, "lockImage", ChallengeImage("Lock", row));
        Host.SetField(item, "completeImage", ChallengeImage("Complete", row));
        Host.SetField(item, "button", button.GetComponent<UGUIButton>());
        Host.SetField(item, "buttonText", ChallengeLabel("ButtonText", button, "PLAY"));
        Host.SetField(item, "buttonText2", ChallengeLabel("ButtonText2", button));
        Host.SetField(item, "rewardAdMessage", Hidden("RewardAd", button, typeof(RectTransform), typeof(Image)));
        Host.SetField(item, "interstitialAd", Hidden("InterstitialAd", button, typeof(RectTransform), typeof(Image)));
        return item;
    }

    /// <summary>A hidden panel with its OK button (and No), and a text for each named field.</summary>
    private static T ChallengePanel<T>(GameObject root, bool hasNo, params string[] texts) where T : BaseChallengeScenePanel
    {
        // The object is named after the panel type, for example FailedChallengePanel.
        var panel = Hidden(typeof(T).Name, root, typeof(RectTransform), typeof(T)).GetComponent<T>();
        // Each field name becomes its label's child name with the first letter raised, so addTime
        // becomes AddTime.
        foreach (var text in texts)
            Host.SetField(panel, text, ChallengeLabel(char.ToUpper(text[0]) + text.Substring(1), panel.gameObject));
        // UguiButtons lowers the first letter again for the field names, so these fill okButton
        // and, when hasNo is true, noButton.
        UguiButtons(panel, hasNo ? new[] { "OkButton", "NoButton" } : new[] { "OkButton" });
        return panel;
    }

    /// <summary>
    /// Sets the Text and returns the UGUITextUnity on the same object, which is what the callers
    /// store in their fields.
    /// </summary>
    private static UGUITextUnity ChallengeLabel(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent, typeof(RectTransform), typeof(Text), typeof(UGUITextUnity));
        label.GetComponent<Text>().text = text;
        return label.GetComponent<UGUITextUnity>();
    }

    private static GameObject ChallengeImage(string name, GameObject parent) => Obj(name, parent, typeof(RectTransform), typeof(Image));
}
