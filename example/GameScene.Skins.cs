/*
 * Builds the skin screens and skin data in code. Skins reads the game's skin data set, adds plug
 * and background replicas, and forms three skin tables in the fixed order Phone, Plug, Background,
 * an order ItemViewer depends on. It then builds a popup canvas holding the chest, sale, free skin
 * and roulette windows, plus the item screen and the skin selector prefab given to the SkinManager
 * singleton, and hooks each one to a button of the in-game panel. Every component's references are
 * filled by field name through Host.SetField, and the helpers UI, Btn, UguiButtons and Parts make
 * the common leaf objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralavel;
using SolroTix;
using StandIn;
using TalreLia.UI;
using TalreLia.User.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The skins' part of the scene: the skin tables (three phone, two plug and three background skins, skin 0 of each
/// unlocked from the start), the item screen that the in-game skin icon opens, the chest's skin offer after a full
/// clear point gauge, and the roulette, sale, free skin and skin selector that the in-game panel's buttons open.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// managers must carry a GameDataManager and a UIManager, canvas must hold an InGamePanel with
    /// a SkinIcon child, and the SkinManager singleton must already exist.
    /// </summary>
    private static void Skins(GameObject prefabs, GameObject canvas, GameObject managers, StageGenerator generator)
    {
        var data = managers.GetComponent<GameDataManager>().skinDataSet;
        // The phone skins come from the data set as they are. Each one gets an ItemManager and a
        // thumbnail sprite named after it.
        foreach (var skin in data.skins)
        {
            skin.gameObject.AddComponent<ItemManager>();
            skin.thumbnail = new Sprite { name = skin.name };
        }
        // There are two plug skins: PlugSkin0 with material Plug and PlugSkin1 with PlugGold. The
        // backgrounds use their own names as material names.
        var plugs = Enumerable.Range(0, 2).Select(i => Replica<ReplicaSkin>(prefabs, "PlugSkin" + i, i == 0 ? "Plug" : "PlugGold")).ToArray();
        var backgrounds = Enumerable.Range(0, 3).Select(i => Replica<BackgroundReplicaSkin>(prefabs, "Background" + i, "Background" + i)).ToArray();
        // Every background gets one entry per FloorColor value, with its material named after the
        // background followed by the colour, such as Background0 plus the colour name.
        foreach (var background in backgrounds)
            background.backgroundInfoList = Enum.GetValues(typeof(FloorColor)).Cast<FloorColor>()
                .Select(c => new BackgroundReplicaSkin.BackgroundInfo { color = c, mat = new Material { name = background.name + c } }).ToList();
        // The order matters, because ItemViewer pairs tables[i] by index with PhoneSkinGroup,
        // PlugGroup and BackgroundGroup.
        var tables = new[]
        {
            Table(SkinGroup.Phone, data.skins.Select(s => s.gameObject)),
            Table(SkinGroup.Plug, plugs.Select(p => p.gameObject)),
            Table(SkinGroup.Background, backgrounds.Select(b => b.gameObject)),
        };

        var skinManagers = Obj("SkinManagers", null, typeof(SkinDataManager), typeof(DataFetcher));
        Host.SetField(skinManagers.GetComponent<SkinDataManager>(), "skinTableList", tables.ToList());

        var popups = UI("PopupCanvas", null, typeof(Canvas), typeof(PopupManager));
        var backdrop = Hidden("Backdrop", popups, typeof(RectTransform), typeof(Image), typeof(Button));
        Host.SetField(popups.GetComponent<PopupManager>(), "backdrop", backdrop.GetComponent<Image>());

        var panel = canvas.transform.Find("InGamePanel").gameObject;
        // The viewer is built first because the DataFetcher materials below find its PlugView
        // child by name; if the viewer were built later, Find would return null.
        var viewer = ItemViewer(prefabs, canvas, tables, generator);
        // The viewer's models of the plug skins, in its plug view: each one's pin, and the stage's hole (0) with its light (20).
        Host.SetField(skinManagers.GetComponent<DataFetcher>(), "materials", new[] { (1, 1, "Pin0"), (2, 1, "Pin1"), (0, 0, "Hole"), (20, 0, "Light") }
            .Select(m => new TypeInfo { id = m.Item1, State = m.Item2, ItemHolder = Hidden(m.Item3, viewer.transform.Find("PlugView").gameObject, typeof(MeshRenderer), typeof(ItemManager)).GetComponent<ItemManager>() }).ToList());
        // The in-game SkinIcon gets a Button added here, and its click opens the item screen.
        panel.transform.Find("SkinIcon").gameObject.AddComponent<Button>().onClick.AddListener(viewer.Activate);
        var chest = Hidden("ChestSkinGetPanel", popups, typeof(RectTransform), typeof(ChestSkinGetPanel));
        Host.SetField(chest.GetComponent<ChestSkinGetPanel>(), "phoneSkinGetWindow", SkinWindow<PhoneSkinGetWindow>(chest, "RewardButton", "GotSkinButton", "NoThanksButton"));
        // The chest panel is also stored in the UIManager's Panels under chestSkinGet.
        Host.SetField(managers.GetComponent<UIManager>().Panels, "chestSkinGet", chest.GetComponent<ChestSkinGetPanel>());

        var sale = SkinWindow<SalePanel>(popups, "BuyButton", "GotSkinButton", "NoThanksButton");
        // As in the prefab, the buy button stands in the offer message, so a purchase that hides the offer hides it too.
        sale.transform.Find("BuyButton").SetParent(sale.transform.Find("SuggestMessage"));
        // Besides its buy, got-skin and no-thanks buttons, the sale window gets a coin count text
        // and a hole point.
        Host.SetField(sale, "coinNumText", UI("CoinNum", sale.gameObject, typeof(Text), typeof(UGUITextUnity)).GetComponent<UGUITextUnity>());
        Host.SetField(sale, "holePoint", UI("HolePoint", sale.gameObject).transform);
        // The free skin window has no model view. Instead, the loop below gives it a floor view
        // and a socket view, each holding a skin image.
        var freeSkin = SkinWindow<GetSkinWindow>(popups, "RewardButton", "NoThanksButton");
        // For Floor, the loop makes FloorView with a FloorSkin child and fills floorView and
        // floorSkinImage; Socket is handled the same way.
        foreach (var view in new[] { "Floor", "Socket" })
        {
            var viewObj = UI(view + "View", freeSkin.gameObject);
            Host.SetField(freeSkin, view.ToLowerInvariant() + "View", viewObj);
            Host.SetField(freeSkin, view.ToLowerInvariant() + "SkinImage", UI(view + "Skin", viewObj, typeof(Image), typeof(UGUIImage)).GetComponent<UGUIImage>());
        }
        var rulet = Rulet(prefabs, popups);

        var selector = TalreLia.User.SkinManager.Instance;
        Host.SetField(selector, "skinSelectorPrefab", SkinSelectorPrefab(prefabs));
        // The selector is offered only the Phone and Plug groups, so backgrounds appear in the
        // item screen alone. Each skin gets a thumbnail sprite named after its object.
        Host.SetField(selector, "skinGroups", new[] { ("Phone", data.skins.Select(s => s.gameObject)), ("Plug", plugs.Select(p => p.gameObject)) }
            .Select(g => new TalreLia.User.SkinGroup { Part = g.Item1, Skins = g.Item2.Select(o => new TalreLia.User.Skin { Obj = o, Thumbnail = new Sprite { name = o.name } }).ToList() }).ToList());

        // The in-game panel's buttons, wired as in the inspector.
        Btn("RuletButton", panel, () => rulet.SetActive(true));
        Btn("SaleButton", panel, () => sale.Offer(30));
        Btn("FreeSkinButton", panel, freeSkin.Show);
        Btn("SkinSelectorButton", panel, selector.ShowSelector);
    }

    /// <summary>
    /// Each replica's renderer gets a new shared material under the given name, and the skin gets a
    /// thumbnail sprite under its own name.
    /// </summary>
    private static T Replica<T>(GameObject prefabs, string name, string material) where T : ReplicaSkin
    {
        var skin = Obj(name, prefabs, typeof(MeshRenderer), typeof(T)).GetComponent<T>();
        skin.GetComponent<Renderer>().sharedMaterial = new Material { name = material };
        skin.thumbnail = new Sprite { name = name };
        return skin;
    }

    private static SkinTable Table(SkinGroup group, IEnumerable<GameObject> skins)
    {
        var table = ScriptableObject.CreateInstance<SkinTable>();
        table.name = group + "Skins";
        table.skinGroup = group;
        // Ids follow list order from 0, and MaterialId is one more. In the PlugSkins table,
        // PlugSkin0 has id 0 and MaterialId 1, and PlugSkin1 has id 1 and MaterialId 2. Each entry
        // holds just its one skin object.
        table.skinList = skins.Select((skin, id) => new SkinInfo { id = id, skins = new List<GameObject> { skin }, MaterialId = id + 1 }).ToList();
        return table;
    }

    /// <summary>The item screen: a tab, an item group and its unlock buttons per skin table; decide and exit buttons.</summary>
    private static ItemViewer ItemViewer(GameObject prefabs, GameObject canvas, SkinTable[] tables, StageGenerator generator)
    {
        var root = Hidden("ItemViewer", null, typeof(RectTransform), typeof(Canvas), typeof(ItemViewer), typeof(ItemGroupController));
        var title = UI("Title", root, typeof(MultiLanguageImage));
        // There is one title image per language, named after that language, such as TitleEnglish
        // and TitleJapanese.
        Host.SetField(title.GetComponent<MultiLanguageImage>(), "elements", new[] { SystemLanguage.English, SystemLanguage.Japanese }
            .Select(l => Data<MultiLanguageImage>("Element", ("Lang", l), ("Image", UI("Title" + l, title, typeof(Image))))).ToArray());
        // The icon template lives under prefabs and becomes the prefab of every group's spawner
        // below.
        var icon = UI("ItemIcon", prefabs, typeof(ItemIcon));
        // Lock fills lockCover and Selected fills selectedMark with their objects, while Thumbnail
        // fills thumbnail with its Image. The cast to object gives the two branches of the
        // conditional a common type.
        foreach (var part in new[] { "Thumbnail", "Lock", "Selected" })
            Host.SetField(icon.GetComponent<ItemIcon>(), part == "Lock" ? "lockCover" : part == "Selected" ? "selectedMark" : "thumbnail",
                part == "Thumbnail" ? UI(part, icon, typeof(Image)).GetComponent<Image>() : (object)UI(part, icon, typeof(Image)));
        var viewerBackground = Obj("ViewerBackground", root, typeof(MeshRenderer)).GetComponent<Renderer>();
        var groupTypes = new[] { typeof(PhoneSkinGroup), typeof(PlugGroup), typeof(BackgroundGroup) };
        var groups = new ItemGroup[3];
        var tabs = new ItemTabButton[3];
        for (int i = 0; i < 3; i++)
        {
            // The tab and group objects take the table's group name, so index 0 makes PhoneTab and
            // a Phone group.
            var name = tables[i].skinGroup.ToString();
            tabs[i] = Parts<ItemTabButton>(name + "Tab", root);
            // Face serves both as the tab's button image part and as its thumbnail Image.
            var face = UI("Face", tabs[i].gameObject, typeof(Image), typeof(ImageParts));
            Host.SetField(tabs[i], "buttonImage", face.GetComponent<ImageParts>());
            Host.SetField(tabs[i], "shadowImage", UI("Shadow", tabs[i].gameObject, typeof(Image), typeof(ImageParts)).GetComponent<ImageParts>());
            Host.SetField(tabs[i], "thumbnail", face.GetComponent<Image>());
            Host.SetField(tabs[i], "cover", UI("Cover", tabs[i].gameObject, typeof(Image)).GetComponent<Image>());
            Host.SetField(tabs[i], "onColor", Color.white);
            Host.SetField(tabs[i], "offColor", Color.gray);

            // The group type is added by index and cast to ItemGroup, so each type in groupTypes
            // must derive from ItemGroup.
            var group = groups[i] = (ItemGroup)UI(name, root).AddComponent(groupTypes[i]);
            group.thumbnail = new Sprite { name = name };
            var items = UI("Items", group.gameObject, typeof(Spawner));
            Host.SetField(items.GetComponent<Spawner>(), "prefab", icon);
            Host.SetField(group, "itemSpawner", items.GetComponent<Spawner>());
            Host.SetField(group, "data", tables[i]);
            var unlock = UI("Unlock", group.gameObject);
            Host.SetField(group, "unlockButtons", unlock);
            // The unlock buttons share one parent, which the group holds as unlockButtons, and the
            // jewelButton field gets the object named CoinButton. Each group unlocks at a price of
            // 20 or through the skin_unlock product.
            Host.SetField(group, "adButton", Parts<ButtonParts>("AdButton", unlock));
            Host.SetField(group, "jewelButton", Parts<ButtonParts>("CoinButton", unlock));
            Host.SetField(group, "cashButton", Parts<ButtonParts>("CashButton", unlock));
            Host.SetField(group, "unlockPrice", 20);
            Host.SetField(group, "cashProductId", "skin_unlock");
        }
        // The views that hold the previewed models (the phone; the plug's pin, hole and light), so they are hidden with the screen.
        Host.SetField(groups[0], "deviceView", Obj("DeviceView", root));
        // PlugView gets no field; Skins reaches it by name when it fills the DataFetcher
        // materials.
        Obj("PlugView", root);
        // Only the background group, at index 2, gets the viewer's background renderer and the
        // stage generator.
        Host.SetField(groups[2], "backgroundViewerRenderer", viewerBackground);
        Host.SetField(groups[2], "stageGenerator", generator);
        var decide = Parts<ButtonParts>("DecideButton", root);
        UI("Label", decide.gameObject, typeof(Text), typeof(MultLanguageText));
        // GetChild(0) relies on Label being the decide button's first child.
        Host.SetField(decide.transform.GetChild(0).GetComponent<MultLanguageText>(), "wordId", LanguageTranslater.WordId.Decide);
        var exit = Parts<ButtonParts>("ExitButton", root);
        // Its button closes the screen after the part's own click.
        exit.gameObject.AddComponent<Button>().onClick.AddListener(root.GetComponent<ItemViewer>().Exit);
        var controller = root.GetComponent<ItemGroupController>();
        Host.SetField(controller, "groups", groups);
        Host.SetField(controller, "tabs", tabs);
        Host.SetField(controller, "decideButton", decide);
        var component = root.GetComponent<ItemViewer>();
        Host.SetField(component, "groupController", controller);
        // Decide and exit are both listed as transButtons, exit also fills exitButton, and marks
        // gets an array with no entries.
        Host.SetField(component, "transButtons", new[] { decide, exit });
        Host.SetField(component, "exitButton", exit);
        Host.SetField(component, "mainCanvas", canvas.GetComponent<Canvas>());
        Host.SetField(component, "marks", new NotiifcationMark[0]);
        return component;
    }

    /// <summary>A skin window: its buttons (UGUIButton fields named like them), the offer and unlock messages and the model view.</summary>
    private static T SkinWindow<T>(GameObject parent, params string[] buttons) where T : Component
    {
        // The object is named after the window type, for example SalePanel.
        var window = Hidden(typeof(T).Name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
        // Field names come from the button names with a small first letter, so NoThanksButton
        // fills noThanksButton.
        UguiButtons(window, buttons);
        var suggest = UI("SuggestMessage", window.gameObject, typeof(Text), typeof(MultLanguageText));
        Host.SetField(suggest.GetComponent<MultLanguageText>(), "wordId", LanguageTranslater.WordId.GetSkin);
        // suggestSkinGetMessage takes the message object itself, while that object's
        // MultLanguageText holds the GetSkin word id.
        Host.SetField(window, "suggestSkinGetMessage", suggest);
        Host.SetField(window, "skinUnlockMessage", UI("UnlockMessage", window.gameObject, typeof(Text)));
        window.transform.Find("UnlockMessage").GetComponent<Text>().text = "Unlocked!";
        // Every window except GetSkinWindow gets a ModelView; the free skin window gets floor and
        // socket views in Skins instead.
        if (!(window is GetSkinWindow))
            Host.SetField(window, "modelView", UI("ModelView", window.gameObject));
        // Only PhoneSkinGetWindow gets a fresh OnClose event here.
        if (window is PhoneSkinGetWindow phone)
            phone.OnClose = new MyUnityEvent();
        return window;
    }

    /// <summary>The roulette with four fields (coins, a phone skin, more coins, a plug skin) and its reward window.</summary>
    private static GameObject Rulet(GameObject prefabs, GameObject popups)
    {
        var rulet = Hidden("Rulet", popups, typeof(RectTransform), typeof(Rulet));
        var wheel = UI("Wheel", rulet);
        // Each tuple gives the element's object name, reward type, amount and name. Coin20 pays a
        // Coin reward of 20, and PhoneSkin a Skin reward of 1 named Phone.
        var elements = new[] { ("Coin10", RuletElement.RewardType.Coin, 10, ""), ("PhoneSkin", RuletElement.RewardType.Skin, 1, "Phone"), ("Coin20", RuletElement.RewardType.Coin, 20, ""), ("PlugSkin", RuletElement.RewardType.Skin, 1, "Plug") }
            .Select(e =>
            {
                var element = UI(e.Item1, wheel, typeof(RuletElement)).GetComponent<RuletElement>();
                Host.SetField(element, "info", new RuletElement.ElementInfo { Type = e.Item2, Num = e.Item3, Name = e.Item4 });
                return element;
            }).ToArray();
        // Spin and close are runtime listeners on the roulette object, and close only hides it.
        Btn("SpinButton", rulet, rulet.GetComponent<Rulet>().Spin);
        Btn("CloseButton", rulet, () => rulet.SetActive(false));

        var window = Hidden("RewardWindow", rulet, typeof(RectTransform), typeof(RuletRewardWindow)).GetComponent<RuletRewardWindow>();
        UGUIImage Image(string name, GameObject parent) => UI(name, parent, typeof(Image), typeof(UGUIImage)).GetComponent<UGUIImage>();
        Host.SetField(window, "baseImage", Image("Base", window.gameObject));
        // The reward window's buttons fill closeButton and noThanksButton.
        UguiButtons(window, "CloseButton", "NoThanksButton");
        // The get button carries loading and movie icons, a ×5 label, a reward icon, an emphasis
        // scale of 1.1 and a shine whose Light child Describe prints by its anchored position.
        var get = Parts<RewardButton>("GetButton", window.gameObject);
        Host.SetField(get, "loadingIndicatorIcon", UI("Loading", get.gameObject).transform);
        Host.SetField(get, "movieIcon", UI("Movie", get.gameObject).transform);
        Host.SetField(get, "coinX5Label", UI("X5", get.gameObject, typeof(Text)));
        get.transform.Find("X5").GetComponent<Text>().text = "×5";
        Host.SetField(get, "rewardIcon", UI("Icon", get.gameObject, typeof(Image)).GetComponent<Image>());
        Host.SetField(get, "emphasisScale", 1.1f);
        var shine = UI("Shine", get.gameObject, typeof(KagayakiEffect));
        Host.SetField(shine.GetComponent<KagayakiEffect>(), "kagayakiRectTrans", UI("Light", shine).transform);
        Host.SetField(get, "kagayakiEffect", shine.GetComponent<KagayakiEffect>());
        Host.SetField(window, "getButton", get);
        var coinNum = UI("CoinNum", window.gameObject, typeof(Text), typeof(UGUITextUnity));
        Image("Back", coinNum);
        Image("CoinIcon", coinNum);
        Host.SetField(window, "coinNumText", coinNum.GetComponent<UGUITextUnity>());
        Host.SetField(window, "coinSprite", new Sprite { name = "Coin" });
        Host.SetField(window, "rewardImage", Image("Reward", window.gameObject));
        Host.SetField(window, "backLight", UI("BackLight", window.gameObject));
        // PartiReward is registered under this resource path.
        Host.AddResource("Prefabs/Effect/PartiReward", UI("PartiReward", prefabs));

        // The elements are stored in the order they were made: Coin10, PhoneSkin, Coin20,
        // PlugSkin.
        Host.SetField(rulet.GetComponent<Rulet>(), "elements", elements);
        Host.SetField(rulet.GetComponent<Rulet>(), "rewardWindow", window);
        Host.SetField(rulet.GetComponent<Rulet>(), "wheel", wheel.transform);
        return rulet;
    }

    /// <summary>The framework's skin selector: group and skin lists, the gauge, the detail dialog a long press opens.</summary>
    private static GameObject SkinSelectorPrefab(GameObject prefabs)
    {
        // Inactive until shown, so the singleton wakes only in its copy.
        var root = Hidden("SkinSelector", prefabs, typeof(RectTransform), typeof(SkinSelector));
        var selector = root.GetComponent<SkinSelector>();
        // Made once by SkinManager and kept over scene loads.
        Host.SetField(selector, "dontDestroyOnLoad", true);
        // Each call makes its own Gauge with a Bar child, so the selector and its dialog do not
        // share one.
        Gauge Gauge(GameObject parent)
        {
            var gauge = UI("Gauge", parent, typeof(Gauge));
            Host.SetField(gauge.GetComponent<Gauge>(), "bar", UI("Bar", gauge).transform);
            return gauge.GetComponent<Gauge>();
        }
        Host.SetField(selector, "skinGroupsContent", UI("Groups", root).transform);
        Host.SetField(selector, "skinsContent", UI("Skins", root).transform);
        Host.SetField(selector, "scroll", UI("Scroll", root, typeof(ScrollRect)).GetComponent<ScrollRect>());
        Host.SetField(selector, "skinsGauge", Gauge(root));
        Host.SetField(selector, "achievementText", UI("Achievement", root, typeof(Text)).GetComponent<Text>());
        Host.SetField(selector, "availableColor", Color.white);
        Host.SetField(selector, "unavailableColor", Color.gray);
        var dialog = Hidden("Dialog", root, typeof(RectTransform), typeof(SkinSelectorDialog));
        Host.SetField(dialog.GetComponent<SkinSelectorDialog>(), "thumbnail", UI("Thumbnail", dialog, typeof(Image)).GetComponent<Image>());
        Host.SetField(dialog.GetComponent<SkinSelectorDialog>(), "label", UI("Label", dialog, typeof(Text)).GetComponent<Text>());
        Host.SetField(dialog.GetComponent<SkinSelectorDialog>(), "gauge", Gauge(dialog));
        Host.SetField(selector, "dialog", dialog.GetComponent<SkinSelectorDialog>());
        // Its return button, wired in the inspector, so each copy's button calls its own selector.
        Host.AddPersistentListener(UI("ReturnButton", root, typeof(Image), typeof(Button)).GetComponent<Button>().onClick, selector.OnClickReturnButton);

        // The selector's row templates live under prefabs: a group item with a button and a label,
        // and a skin item whose thumbnail field holds its Button.
        var groupItem = UI("SkinGroupItem", prefabs, typeof(Image), typeof(Button), typeof(SkinGroupItem));
        Host.SetField(groupItem.GetComponent<SkinGroupItem>(), "button", groupItem.GetComponent<Button>());
        Host.SetField(groupItem.GetComponent<SkinGroupItem>(), "label", UI("Label", groupItem, typeof(Text)).GetComponent<Text>());
        Host.SetField(selector, "skinGroupItemprefab", groupItem);
        var skinItem = UI("SkinItem", prefabs, typeof(Image), typeof(Button), typeof(LongPressButton), typeof(SkinItem));
        Host.SetField(skinItem.GetComponent<SkinItem>(), "thumbnail", skinItem.GetComponent<Button>());
        Host.SetField(skinItem.GetComponent<SkinItem>(), "longPressableButton", skinItem.GetComponent<LongPressButton>());
        Host.SetField(skinItem.GetComponent<SkinItem>(), "selectedMark", UI("SelectedMark", skinItem, typeof(Image)));
        // The new mark starts hidden.
        Host.SetField(skinItem.GetComponent<SkinItem>(), "newMark", Hidden("NewMark", skinItem, typeof(RectTransform), typeof(Image)));
        Host.SetField(selector, "skinItemPrefab", skinItem);
        return root;
    }

    /// <summary>
    /// Every UI object gets a RectTransform ahead of the requested components.
    /// </summary>
    private static GameObject UI(string name, GameObject parent, params Type[] components) =>
        Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

    /// <summary>
    /// These are runtime listeners, unlike the persistent one given to the selector's return
    /// button, so a copy of the object would not carry them.
    /// </summary>
    private static void Btn(string name, GameObject parent, UnityAction onClick) =>
        UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);

    /// <summary>A UGUIButton for each name, in the owner's field of that name (its first letter small).</summary>
    private static void UguiButtons(Component owner, params string[] names)
    {
        // ChallengePanel relies on this too: OkButton becomes a child named OkButton, stored in
        // the field okButton.
        foreach (var name in names)
            Host.SetField(owner, char.ToLowerInvariant(name[0]) + name.Substring(1), UI(name, owner.gameObject, typeof(Image), typeof(Button), typeof(UGUIButton)).GetComponent<UGUIButton>());
    }

    /// <summary>
    /// Button parts carry an Image, a CanvasGroup and the parts type, all under a RectTransform.
    /// </summary>
    private static T Parts<T>(string name, GameObject parent) where T : ButtonParts =>
        UI(name, parent, typeof(Image), typeof(CanvasGroup), typeof(T)).GetComponent<T>();
}
