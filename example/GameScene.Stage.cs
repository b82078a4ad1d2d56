using System;
using System.Linq;
using SolroTix;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the stages hold beside their models: the stage data's gadgets with their plugs and sockets, a coin,
/// the mouse with its meat, moving obstacles, the tutorial marks, and the game over panel with its retry.
/// Places are world places in front of the camera (the floors start at z 3).
/// </summary>
public static partial class GameScene
{
    private static GameObject coinPrefab, mousePrefab;
    private static GameObject[] gadgetPrefabs, plugPrefabs, socketPrefabs;
    private static Transform tutorialStart, tutorialEnd;

    private static void StagePrefabs(GameObject prefabs, GameObject stage)
    {
        gadgetPrefabs = new[] { Gadget(prefabs, "GadgetA", typeof(NoBatteryObject)), Gadget(prefabs, "GadgetB", typeof(NoBatteryObject)) };
        plugPrefabs = new[] { Plug(prefabs, "PlugA"), Plug(prefabs, "PlugB") };
        socketPrefabs = new[] { SocketPrefab(prefabs, "SocketA"), SocketPrefab(prefabs, "SocketB") };
        coinPrefab = Obj("Coin", prefabs, typeof(SphereCollider), typeof(ParticleSystem), typeof(StageObjectCoin));
        coinPrefab.GetComponent<Collider>().isTrigger = true;
        Host.SetField(coinPrefab.GetComponent<StageObjectCoin>(), "model", Obj("Model", coinPrefab, typeof(MeshRenderer)));
        mousePrefab = Obj("Mouse", prefabs, typeof(Animator), typeof(Mouse));
        MouseParts(mousePrefab);
        tutorialStart = Obj("TutorialStart", stage).transform;
        tutorialStart.position = new Vector3(1f, 0.25f, 9f);
        tutorialEnd = Obj("TutorialEnd", stage).transform;
        tutorialEnd.position = new Vector3(1f, 0.5f, 14f);
        // The power network: one node, its idle socket one that no plug of these stages goes into.
        var network = Obj("Network", stage, typeof(NetworkManager)).GetComponent<NetworkManager>();
        network.Nodes.Add(new NetworkManager.Node { Idle = Obj("IdleSocket", network.gameObject, typeof(PlugSocket)).GetComponent<PlugSocket>() });
    }

    /// <summary>A gadget prefab: its body with the components given (a NoBatteryObject among them) and its skins.</summary>
    private static GameObject Gadget(GameObject prefabs, string name, params Type[] types)
    {
        var gadget = Obj(name, prefabs, types.Prepend(typeof(MeshRenderer)).ToArray());
        Host.SetField(gadget.GetComponent<NoBatteryObject>(), "skinMaterials", Materials<PhoneColor>("Gadget"));
        Host.SetField(gadget.GetComponent<NoBatteryObject>(), "skinRenderers", new[] { gadget.GetComponent<Renderer>() });
        return gadget;
    }

    private static GameObject SocketPrefab(GameObject prefabs, string name)
    {
        var socket = Obj(name, prefabs, typeof(BoxCollider), typeof(PlugSocket));
        socket.tag = "Socket";
        return socket;
    }

    /// <summary>A plug on a rope: its body carries coins off ("MarkTest"), its pin goes into a socket, its anchor is the tip.</summary>
    private static GameObject Plug(GameObject prefabs, string name)
    {
        var plug = Obj(name, prefabs, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(RendererColorChanger), typeof(Plug), typeof(StableColorChanger), typeof(DragAndDrop));
        plug.tag = "MarkTest";
        plug.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
        plug.GetComponent<Renderer>().sharedMaterial = new Material { name = "Plug" };
        Host.SetField(plug.GetComponent<RendererColorChanger>(), "rends", new[] { plug.GetComponent<Renderer>() });
        Host.SetField(plug.GetComponent<RendererColorChanger>(), "colorPropertyName", "");
        var anchor = Obj("Anchor", plug);
        anchor.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        var pin = Obj("Pin", plug, typeof(BoxCollider), typeof(Pin));
        pin.tag = "Pin";
        pin.transform.localPosition = new Vector3(0f, 0f, 0.35f);
        pin.GetComponent<BoxCollider>().size = Vector3.one * 0.2f;
        var rope = Obj("Rope", plug, typeof(MeshRenderer), typeof(RopeMinikit.Rope), typeof(MyRope));
        Host.SetField(rope.GetComponent<MyRope>(), "rope", rope.GetComponent<RopeMinikit.Rope>());
        var component = plug.GetComponent<Plug>();
        Host.SetField(component, "colorChanger", plug.GetComponent<RendererColorChanger>());
        component.Anchor = anchor.transform;
        component.Colliders = new Collider[] { plug.GetComponent<Collider>(), pin.GetComponent<Collider>() };
        component.Body = plug.GetComponent<Rigidbody>();
        // A collision of the pin reports the plug's body (its rigidbody's object), so the changer sits there.
        plug.GetComponent<StableColorChanger>().plug = component;
        return plug;
    }

    /// <summary>Every stage has gadget A with its plug and socket; stages 1 and 3 have a second one, stage 1 a coin.</summary>
    private static void StageContent(StageData data, int index)
    {
        bool two = index == 1 || index == 3;
        Host.SetField(data, "objectData", new[] { Gadget(0, 1f, index == 1), Gadget(1, -1f, false) }[..(two ? 2 : 1)]);
        Host.SetField(data, "socketData", new[] { Socket(0, 1f), Socket(1, -1f) }[..(two ? 2 : 1)]);
        Host.SetField(data, "hookUpObjectData", Array.Empty<object>());
        Host.SetField(data, "plugData", Array.Empty<object>());
        // The stage objects of data index 0's models stay as they stand (hidden), so its mouse comes as an other object.
        Host.SetField(data, "otherObjectData", index == 1 ? new[] { Other(coinPrefab, 1f, 0.25f, 11.5f) }
            : index == 0 ? new[] { Other(mousePrefab, -2f, 0.5f, 6f) } : Array.Empty<object>());
        Tutorial(data);
        Gadgets1Content(data, index);
    }

    // Every stage shows the tutorial hint, from the start mark to the end mark (data index 1: from the second object to the first).
    private static void Tutorial(StageData data)
    {
        data.TutorialObjects = new[] { tutorialStart, tutorialEnd };
        data.TutorialEnd = tutorialEnd;
    }

    private static object Gadget(int i, float x, bool seenByMouse) =>
        Entry(gadgetPrefabs[i].GetComponent<NoBatteryObject>(), new Vector3(x, 0.5f, 17f), plugPrefabs[i], x, seenByMouse: seenByMouse);

    // The stage data entry of a gadget, its plug lying at plugX (z 9 unless given).
    private static object Entry(NoBatteryObject gadget, Vector3 pos, GameObject plug, float plugX, float plugZ = 9f, Vector3 rot = default, bool seenByMouse = false) =>
        Data("ObjectData", ("NoBatteryObject", gadget), ("ObjectPos", pos), ("ObjectRot", rot), ("Plug", plug.GetComponent<Plug>()),
            ("PlugPos", new Vector3(plugX, 0.25f, plugZ)), ("RopeLength", 8f), ("CanViewFromMouse", seenByMouse));

    private static object Socket(int i, float x) => Data("SocketData", ("Socket", socketPrefabs[i]), ("Pos", new Vector3(x, 0.5f, 14f)));

    // Other objects stand in the stage root's space, one stageDistance back.
    private static object Other(GameObject obj, float x, float y, float z) =>
        Data("OtherObjectData", ("Obj", obj.GetComponent<StageObject>()), ("Pos", new Vector3(x, y, z + StageDistance)));

    private static object Data(string type, params (string name, object value)[] fields) => Data<StageData>(type, fields);

    /// <summary>A new object of T's private nested type, its fields set.</summary>
    private static object Data<T>(string type, params (string name, object value)[] fields)
    {
        var data = Activator.CreateInstance(typeof(T).GetNestedType(type, System.Reflection.BindingFlags.NonPublic), true);
        foreach (var (name, value) in fields)
            Host.SetField(data, name, value);
        return data;
    }

    /// <summary>The stage object's slot: a mouse, which the tutorial hint waits on (stage 10's comes as an other object), stage 1's moving obstacles.</summary>
    private static Type StageObjectType(int pack, int group) =>
        group == 0 && pack > 0 ? typeof(Mouse) : group == 1 && pack == 1 ? typeof(ObjectMoveController) : typeof(StageObject);

    private static void Dress(GameObject model, int pack, int group, int slot)
    {
        if (model.GetComponent<Mouse>() is Mouse mouse)
        {
            // Faces +x (its up), where the plugs' sockets are; runs into the meat of stage 3. On the other
            // stages it stands in front of the plugs, out of the drags' way.
            model.transform.localPosition = new Vector3(-2f, 0.5f, pack == 2 || pack == 3 ? 4f : -2f);
            model.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            model.AddComponent<BoxCollider>();
            model.AddComponent<Animator>();
            Host.SetField(mouse, "moveSpeed", 2f);
            MouseParts(model);
        }
        else if (pack == 3 && group == 0 && slot == 3)
        {
            model.name = "Meat";
            model.tag = "Meat";
            model.transform.localPosition = new Vector3(0f, 0.5f, 4f);
            model.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1f, 1f);
            model.AddComponent<Rigidbody>().useGravity = false;
            model.AddComponent<Food>();
        }
        else if (pack == 1 && group == 1 && slot == 1)
        {
            // Goes to its End mark and back again, eased.
            model.AddComponent<StageObject>();
            Obj("End", model).transform.localPosition = new Vector3(0f, 0f, 3f);
            var movable = model.AddComponent<MovableObject>();
            Host.SetField(movable, "isLoop", true);
            Host.SetField(movable, "duration", 2f);
            Host.SetField(movable, "ease", EaseType.InOutQuad);
            Host.SetField(movable, "space", Space.World);
        }
        else if (model.GetComponent<ObjectMoveController>() is ObjectMoveController mover)
        {
            model.transform.localPosition = new Vector3(-4f, 0.5f, 12f);
            Host.SetField(mover, "width", 3f);
            for (int i = 0; i < 2; i++)
                Obj("Obstacle" + i, model, typeof(MeshRenderer), typeof(StageObject)).transform.localPosition = new Vector3(0f, 0f, i * 2f);
        }
    }

    /// <summary>The ground under the floors, so a dropped plug lands.</summary>
    private static void Ground(GameObject stage)
    {
        var box = Obj("Ground", stage, typeof(BoxCollider)).GetComponent<BoxCollider>();
        box.center = new Vector3(0f, -0.5f, StageDistance + 18f);
        box.size = new Vector3(12f, 1f, 30f);
    }

    /// <summary>The clear point gauge and the saved coin total on the in-game panel; a clear gives 30 points.</summary>
    private static void ClearPointGauge(GameObject panel, GamePlayManager gamePlay)
    {
        Obj("TotalCoinText", panel, typeof(RectTransform), typeof(CurrentCoinText));
        var gauge = Obj("ClearPointGauge", panel, typeof(RectTransform), typeof(StageClearPointGauge));
        var container = Obj("Container", gauge, typeof(RectTransform));
        UGUIImage Image(string name) => Obj(name, container, typeof(RectTransform), typeof(UGUIImage)).GetComponent<UGUIImage>();
        var component = gauge.GetComponent<StageClearPointGauge>();
        Host.SetField(component, "gaugeImage", Image("Gauge"));
        Host.SetField(component, "gaugeImageFull", Image("GaugeFull"));
        Host.SetField(component, "tipImage", Image("Tip"));
        Host.SetField(component, "text", Obj("Point", container, typeof(RectTransform), typeof(UGUITextUnity)).GetComponent<UGUITextUnity>());
        Host.SetField(component, "particle", Obj("Particle", container, typeof(RectTransform), typeof(MomentParticle)).GetComponent<MomentParticle>());
        Host.SetField(gamePlay, "gauge", component);
        Host.SetField(gamePlay, "clearPoint", 30);
    }

    private static GameStatePanel GameOverPanel(GameObject canvas, GamePlayManager gamePlay)
    {
        var panel = Hidden("GameOverPanel", canvas, typeof(RectTransform), typeof(GameStatePanel));
        Obj("GameOverText", panel, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = "GAME OVER";
        Btn("RetryButton", panel, gamePlay.Retry);
        return panel.GetComponent<GameStatePanel>();
    }
}
