/*
 * Builds the whole "Game" scene in code. It creates a hidden Prefabs root, the camera, the in-game
 * UI canvas and one Managers object. It also builds a stage hierarchy with floors and a stage
 * generator, then adds skins, challenges, the store and, last of all, the ball. Build is the only
 * entry point, and it wires components together mostly by writing serialized fields through
 * Host.SetField by name. Pack and Group make the per-pack StageData, floor tables and model groups
 * that the generator reads. Obj and Hidden are the helpers every part of this partial class uses
 * to create parented objects. The order of steps matters: the Prefabs root becomes an asset only
 * after everything that is parented to it.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity scene "Game" and its assets hold: the objects, components and serialized values the
/// game reads, built in code. Art is blank placeholders; the game's flow itself stays in src.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// Ten packs. Each pack also gets ten floor tables, and its StageTableIndex lists tables 1
    /// through 9.
    /// </summary>
    public const int PackCount = 10;
    /// <summary>
    /// The stage root sits this far back, and the same value goes to the generator's stageDistance
    /// field.
    /// </summary>
    private const float StageDistance = 30f;

    public static void Build(string scene)
    {
        if (scene != "Game")
            throw new ArgumentException("unknown scene " + scene);

        var prefabs = Obj("Prefabs", null);
        // The Prefabs root stays inactive, so every template parented under it is inactive in the
        // scene as well.
        prefabs.SetActive(false);

        var camera = Obj("Main Camera", null, typeof(Camera), typeof(CameraController));
        camera.tag = "MainCamera";
        // The camera stands 20 up and 8 back, pitched 60 degrees down toward the origin.
        camera.transform.position = new Vector3(0f, 20f, -8f);
        camera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);

        var canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        // The canvas sits at the screen center in pixels, so a child's local offset lands at
        // center plus offset. For example, the skip button at (300, -500) ends up right of and
        // below center. Program.ScreenPoint reads these positions as screen points.
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
        var panel = Obj("InGamePanel", canvas, typeof(RectTransform), typeof(InGamePanel));
        var stageText = Obj("StageText", panel, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        var coinText = Obj("CoinText", panel, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        coinText.text = "0";
        var skipButton = Obj("SkipButton", panel, typeof(RectTransform), typeof(Image), typeof(SolroTix.UGUIButton), typeof(StageSkipButton));
        skipButton.transform.localPosition = new Vector3(300f, -500f);
        var skinIcon = Obj("SkinIcon", panel, typeof(RectTransform), typeof(Image));
        var inGame = panel.GetComponent<InGamePanel>();
        // Private fields are set through SetField by name; public fields such as currStageTxt are
        // assigned directly.
        Host.SetField(inGame, "skipButton", skipButton.GetComponent<StageSkipButton>());
        Host.SetField(inGame, "skinIcon", skinIcon.transform);
        inGame.currStageTxt = stageText;
        // The tutorial hand, touch object and lion head all start hidden.
        inGame.tutorialHand = Hidden("TutorialHand", panel, typeof(RectTransform), typeof(Image), typeof(SolroTix.UGUIImage), typeof(HandImage));
        inGame.touchObject = Hidden("TouchObject", panel, typeof(RectTransform), typeof(Image));
        inGame.kidLionHead = Hidden("KidLionHead", panel, typeof(RectTransform), typeof(Image));

        // Enum.GetNames orders names by value, so phoneMaterials[(int)color] matches a colour only
        // while the values count up from zero.
        var phoneMaterials = Materials<PhoneColor>("Phone");
        var skins = new[] { Skin(prefabs, 0, PhoneColor.Blue, phoneMaterials), Skin(prefabs, 1, PhoneColor.Pink, phoneMaterials), Skin(prefabs, 2, PhoneColor.Purple, phoneMaterials) };

        // All six manager components share one Managers object, and the lines below fetch them
        // back from it with GetComponent.
        var managers = Obj("Managers", null, typeof(GameDataManager), typeof(UIManager), typeof(GamePlayManager), typeof(StageUIController), typeof(PlayerController), typeof(PlayerSkinDataPack));
        managers.GetComponent<GameDataManager>().skinDataSet = new GameDataManager.SkinDataSet { skins = skins };
        var panels = new UIManager.PanelList();
        Host.SetField(panels, "game", inGame);
        Host.SetField(managers.GetComponent<UIManager>(), "panels", panels);
        Host.SetField(managers.GetComponent<GamePlayManager>(), "cameraCompo", camera.GetComponent<CameraController>());
        managers.GetComponent<StageUIController>().collectCoinTxt = coinText;
        Host.SetField(panels, "gameOver", GameOverPanel(canvas, managers.GetComponent<GamePlayManager>()));
        ClearPointGauge(panel, managers.GetComponent<GamePlayManager>());
        // Tapping the skip button calls SkipStageAfterAd on the GamePlayManager.
        skipButton.GetComponent<SolroTix.UGUIButton>().AddListener(managers.GetComponent<GamePlayManager>().SkipStageAfterAd);
        AdsAndSound();
        AdsAndConsent(skipButton);

        var background = Obj("Background", null, typeof(BackgroundReplicaSkin));

        // The generator moves the stage root one stageDistance back; it stands there already, its floors in front of the camera.
        var stage = Obj("Stage", null);
        stage.transform.position = new Vector3(0f, 0f, -StageDistance);
        var floorParent = Obj("Floors", stage);
        // The floors sit at local z 30 + 8 = 38. With the root at z -30, that puts floor 0 at
        // world z 8, ahead of the camera at z -8.
        floorParent.transform.localPosition = new Vector3(0f, 0f, StageDistance + 8f);
        StagePrefabs(prefabs, stage);
        Gadgets1Prefabs(prefabs, stage);
        Gadgets2Scene(prefabs, canvas);
        // This makes three inactive floor renderers spaced 10 apart, at local z 0, 10 and 20.
        // Every pack's floor tables share this one array.
        var floors = Enumerable.Range(0, 3).Select(i =>
        {
            var floor = Obj("Floor" + i, floorParent, typeof(MeshRenderer));
            floor.transform.localPosition = new Vector3(0f, 0f, i * 10f);
            floor.SetActive(false);
            return floor.GetComponent<Renderer>();
        }).ToArray();
        // Only the first floor gets a Helper component.
        floorParent.transform.GetChild(0).gameObject.AddComponent<Helper>();
        Ground(stage);

        var generator = Obj("StageGenerator", stage, typeof(StageGenerator)).GetComponent<StageGenerator>();
        // StagePattern is a non-public nested type, so it is looked up by reflection. Passing true
        // lets Activator use its non-public constructor.
        var pattern = Activator.CreateInstance(typeof(StageGenerator).GetNestedType("StagePattern", System.Reflection.BindingFlags.NonPublic), true);
        Host.SetField(pattern, "ID", "A");
        // The single pattern "A" holds all ten packs.
        Host.SetField(pattern, "Packs", Enumerable.Range(0, PackCount).Select(i => Pack(i, floors)).ToArray());
        Host.SetField(generator, "stagePatterns", new[] { pattern });
        Host.SetField(generator, "phoneMaterials", phoneMaterials);
        Host.SetField(generator, "floorParent", floorParent.transform);
        Host.SetField(generator, "stageDistance", StageDistance);
        Host.SetField(generator, "backgroundSkinInfo", background.GetComponent<BackgroundReplicaSkin>());

        Skins(prefabs, canvas, managers, generator);
        Challenges(prefabs, panel, pattern);
        // Skins and Challenges add more templates under Prefabs, so the root is made an asset only
        // after they run.
        Host.MakeAsset(prefabs);
        BuildStore();

        // The ball builds the stage in its Awake, so it comes last.
        var ball = Obj("Ball", null, typeof(MeshRenderer), typeof(StageFacade));
        ball.GetComponent<Renderer>().sharedMaterial = new Material { name = "Ball" };
        // The ball gets one material per StageType name, in value order.
        Host.SetField(ball.GetComponent<StageFacade>(), "ballMats", Materials<StageData.StageType>("Ball"));

        StartServices();
        Analytics();
    }

    /// <summary>Pack of data index i: its stage data, the floor tables and one set of model groups for the first ten levels.</summary>
    private static StageDataPack Pack(int index, Renderer[] floors)
    {
        var data = ScriptableObject.CreateInstance<StageData>();
        data.name = "Stage" + index;
        data.DataIndex = index;
        data.StageID = "A" + index;
        // Slot i of a 7-entry model group shows when Type[i] is i: the floor model, the stage object, and one themed model.
        data.Type = Enumerable.Repeat(StageData.StageType.Normal, 7).ToArray();
        // Slot 5 is Bonus in every pack.
        data.Type[5] = StageData.StageType.Bonus;
        // Packs 1 to 4 also set the slot matching their own index; for example, pack 3 gets
        // Type[3] = (StageType)3. Packs 0 and 5 to 9 change only slot 5.
        if (index >= 1 && index <= 4)
            data.Type[index] = (StageData.StageType)index;
        // The dark stage shows the floor table of its block of ten levels: every table but the first is listed.
        data.StageTableIndex = Enumerable.Range(1, PackCount - 1).ToArray();
        StageContent(data, index);

        var pack = ScriptableObject.CreateInstance<StageDataPack>();
        pack.name = "Pack" + index;
        pack.Stages = new[] { data };
        // Every one of the ten tables points at the same shared floors array.
        pack.Tables = Enumerable.Range(0, PackCount).Select(_ => new StageDataPack.FloorTable { Floors = floors }).ToArray();
        // Two model groups hang under the first floor. Pack 0 alone adds a third group whose only
        // model is the closed door.
        var groups = Enumerable.Range(0, 2).Select(g => new StageDataPack.ModelGroup { Models = Group(index, g, floors[0].transform) }).ToList();
        if (index == 0)
            groups.Add(new StageDataPack.ModelGroup { Models = new[] { Door(floors[0].transform) } });
        pack.Models = new[] { new StageDataPack.ModelSet { Groups = groups.ToArray() } };
        Gadgets2(pack, index);
        return pack;
    }

    /// <summary>
    /// Builds seven inactive models under the floor for one pack and group, and returns them
    /// indexed by slot.
    /// </summary>
    private static Transform[] Group(int pack, int group, Transform floor)
    {
        var models = new Transform[7];
        for (int slot = 0; slot < 7; slot++)
        {
            // Slot 5 carries StageObjectType(pack, group). Pack 4 slot 6 and pack 6 slots 4 and 6
            // carry a mesh plus a Helper. Every other slot carries only a mesh.
            var types = slot == 5 ? new[] { StageObjectType(pack, group) }
                : (pack == 4 && slot == 6) || (pack == 6 && (slot == 4 || slot == 6)) ? new[] { typeof(MeshRenderer), typeof(Helper) }
                : new[] { typeof(MeshRenderer) };
            var model = Obj($"Model{pack}-{group}-{slot}", floor.gameObject, types);
            // Group 0 sits at x -2 and group 1 at x 2, with slot s at z s. For example, Model3-1-4
            // is at (2, 0.5, 4).
            model.transform.localPosition = new Vector3(group * 4f - 2f, 0.5f, slot);
            Dress(model, pack, group, slot);
            model.SetActive(false);
            models[slot] = model.transform;
        }
        return models;
    }

    private static Transform Door(Transform floor)
    {
        // The closed door holds four mesh parts and starts inactive.
        var door = Obj("ClosedDoor", floor.gameObject, typeof(SecurityDoor));
        for (int i = 0; i < 4; i++)
            Obj("DoorPart" + i, door, typeof(MeshRenderer));
        door.SetActive(false);
        return door.transform;
    }

    private static PhoneSkin Skin(GameObject prefabs, int id, PhoneColor color, Material[] phoneMaterials)
    {
        // The skin's phone body gets its colour's material. The background skin is a separate
        // object under Prefabs, not under the skin.
        var skin = Obj("PhoneSkin" + id, prefabs, typeof(PhoneSkin)).GetComponent<PhoneSkin>();
        skin.phoneColor = color;
        skin.Background = Obj("BackgroundSkin" + id, prefabs, typeof(MeshRenderer));
        skin.model = Obj("PhoneModel" + id, skin.gameObject);
        Obj("Body", skin.model, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterial = phoneMaterials[(int)color];
        return skin;
    }

    private static Material[] Materials<TEnum>(string prefix) where TEnum : Enum =>
        Enum.GetNames(typeof(TEnum)).Select(n => new Material { name = prefix + n }).ToArray();

    private static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        // A null parent leaves the object at the scene root. SetParent with false keeps its local
        // position, rotation and scale at their defaults under the parent.
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static GameObject Hidden(string name, GameObject parent, params Type[] components)
    {
        // Works like Obj, but the object comes back deactivated.
        var go = Obj(name, parent, components);
        go.SetActive(false);
        return go;
    }
}
