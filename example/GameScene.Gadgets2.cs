using System;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// The second set of gadgets and what they act on, on the stages of data index 7 to 9 (saved levels 6
/// to 8). Stage 7: fan, wind fan, dryer and blender with papers and a box in the wind. Stage 8: cannon
/// and its "Midium" target, the pressure plate, an extension cord. Stage 9: the mouse with its cheese
/// and a plug it sees, the mouse's socket, a walking mouse that raises a wall, a follower. Scene-wide:
/// the managers the gadgets reach and the effects.
/// </summary>
public static partial class GameScene
{
    private const int FoodLayer = 8;

    // The mouse looks past the Default layer, so what it sees of a plug stands on a layer of its own.
    private const int PlugViewLayer = 9;

    private static GameObject prefabs2;

    /// <summary>Scene-wide parts: time, replica speed, the effector, the stage colours and a notification badge.</summary>
    private static void Gadgets2Scene(GameObject prefabs, GameObject canvas)
    {
        prefabs2 = prefabs;
        var effects = Obj("StageManagers", null, typeof(DerivativeManager), typeof(TimeManager), typeof(ReplicaSpeedController), typeof(DarkLight), typeof(CameraShake), typeof(MyEffector), typeof(StageColorCoordinator));
        Host.SetField(effects.GetComponent<DerivativeManager>().prefabManager, "noBatteryPlug", Plug(prefabs, "NoBatteryPlug"));
        Host.SetField(effects.GetComponent<MyEffector>(), "DarkLight", effects.GetComponent<DarkLight>());
        Host.SetField(effects.GetComponent<MyEffector>(), "CameraShake", effects.GetComponent<CameraShake>());
        var setting = ScriptableObject.CreateInstance<MyEnvironmentSetting>();
        Host.SetField(setting, "ambientLight", new Color(0.8f, 0.7f, 0.6f, 1f));
        Host.SetField(effects.GetComponent<StageColorCoordinator>(), "settings", new[] { setting });
        Hidden("failure", Obj("EventManager", null), typeof(MeshRenderer));
        var badge = Hidden("Badge", canvas.transform.Find("InGamePanel/SkinIcon").gameObject, typeof(RectTransform), typeof(NotificationAnimation));
        Host.SetField(badge.GetComponent<NotificationAnimation>(), "playOnEnable", true);
        badge.SetActive(true);
    }

    /// <summary>Fills the stage data and models of data indices 7 to 9.</summary>
    private static void Gadgets2(StageDataPack pack, int index)
    {
        if (index < 7)
            return;
        var data = pack.Stages[0];
        var models = pack.Models[0].Groups;
        object[] gadgets, sockets, others;
        if (index == 7)
        {
            gadgets = new[] { Fan<Fan>("Fan", -3f), Fan<FanWithRaycast>("WindFan", -1f), Fan<Dryer>("Dryer", 1f), Blender() };
            sockets = new[] { Socket2("SocketFan", -3f), Socket2("SocketWindFan", -1f), Socket2("SocketDryer", 1f), Socket2("SocketBlender", 3f) };
            others = new[] { Other(Paper("Paper0"), -3.2f, 0.1f, 18.5f), Other(Paper("Paper1"), -2.8f, 0.1f, 19f), Other(Box(), -1f, 0.5f, 19f) };
        }
        else if (index == 8)
        {
            gadgets = new[] { Cannon(), Entry(Gadget2<NoBatteryObject>("Lamp"), new Vector3(3f, 0.5f, 20f), Plug(prefabs2, "PlugLamp"), 3f), Vacuum() };
            sockets = new[] { Socket2("SocketCannon", -3f), Socket2("SocketVacuum", -1f) };
            var plate = Plate();
            others = new[] { Other(Target(), 2f, 0.5f, 20f), Other(plate, 0f, 0.1f, 11f), Other(Dust(), -1.5f, 0.6f, 24f), Other(Wall(), 1f, 0.5f, 24f) };
            // The plate's bulb: its plug lies at the plate's far edge, the button powers it.
            Host.SetField(data, "hookUpObjectData", new[] { Data("HookUpObjectData", ("NoBatteryObject", Gadget2<NoBatteryObject>("Bulb")), ("ObjectPos", new Vector3(0f, 0.5f, 17f)),
                ("HookUpObject", plate.GetComponent<PressureButton>()), ("PlugPos", new Vector3(0f, 0.25f, 12.5f)), ("RopeLength", 5f)) });
            Place(models[1].Models[5] = Extension(models[1].Models[5].parent), 3f, 0.5f, 13f);
        }
        else
        {
            var plug = Plug(prefabs2, "PlugRadio");
            var view = Obj("View", plug, typeof(BoxCollider2D));
            view.tag = "Plug";
            view.layer = PlugViewLayer;
            gadgets = new[] { Entry(Gadget2<NoBatteryObject>("Radio"), new Vector3(2f, 0.5f, 17f), plug, 1f, 12f) };
            sockets = new[] { Socket2("SocketRadio", 2f), Data("SocketData", ("Socket", MouseHole()), ("Pos", new Vector3(-1f, 0.5f, 15f))) };
            others = new[] { Other(Cheese(), -1f, 0.5f, 12f), Other(Gate(), 3f, 0.5f, 19.5f) };
            MiceStage(models);
        }
        Host.SetField(data, "objectData", gadgets);
        Host.SetField(data, "socketData", sockets);
        Host.SetField(data, "otherObjectData", others);
    }

    // A gadget prefab of type T: its body, its skins.
    private static T Gadget2<T>(string name, params Type[] parts) where T : NoBatteryObject =>
        Gadget(prefabs2, name, parts.Prepend(typeof(T)).ToArray()).GetComponent<T>();

    // A socket at x, beside its gadget's plug.
    private static object Socket2(string name, float x) => Data("SocketData", ("Socket", SocketPrefab(prefabs2, name)), ("Pos", new Vector3(x, 0.5f, 14f)));

    private static void Place(Transform t, float x, float y, float z) => t.position = new Vector3(x, y, z);

    private static ParticleSystem Particle(string name, GameObject parent) => Obj(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

    private static GameObject Spinner(GameObject parent)
    {
        var propeller = Obj("Propeller", parent, typeof(MeshRenderer), typeof(RotateTransform));
        Host.SetField(propeller.GetComponent<RotateTransform>(), "angle", new Vector3(0f, 0f, 360f));
        Host.SetField(propeller.GetComponent<RotateTransform>(), "speed", 2f);
        return propeller;
    }

    /// <summary>A fan, wind fan or dryer: a propeller, and the wind's reach or the dryer's smoke, sparks and blast.</summary>
    private static object Fan<T>(string name, float x) where T : NoBatteryObject
    {
        var fan = Gadget2<T>(name);
        Host.SetField(fan, "propeller", Spinner(fan.gameObject).GetComponent<RotateTransform>());
        if (fan is FanWithRaycast)
        {
            Host.SetField(fan, "rayRadius", 0.5f);
            Host.SetField(fan, "rayDistance", 6f);
            Host.SetField(fan, "windPower", 20f);
        }
        else if (fan is Fan)
            Host.SetField(fan, "paperPower", 3f);
        else
        {
            Host.SetField(fan, "smokeParticles", new[] { Particle("Smoke", fan.gameObject) });
            Host.SetField(fan, "thunderParticle", Particle("Thunder", fan.gameObject));
            Host.SetField(fan, "explosionParticle", Particle("Explosion", fan.gameObject));
        }
        return Entry(fan, new Vector3(x, 0.5f, 17f), Plug(prefabs2, "Plug" + name), x);
    }

    private static object Blender()
    {
        var blender = Gadget2<Blender>("Blender", typeof(Animator));
        Host.SetField(blender, "anim", blender.GetComponent<Animator>());
        Host.SetField(blender, "weight", Obj("Weight", blender.gameObject).transform);
        Host.SetField(blender, "particle", Particle("Juice", blender.gameObject));
        return Entry(blender, new Vector3(3f, 0.5f, 17f), Plug(prefabs2, "PlugBlender"), 3f);
    }

    /// <summary>A paper on the floor: a light body, sized and coloured at random.</summary>
    private static GameObject Paper(string name)
    {
        var paper = Obj(name, prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(StageObject), typeof(RandomSizeAndColor));
        paper.tag = TagName.Paper;
        paper.transform.localScale = new Vector3(0.5f, 0.1f, 0.5f);
        paper.GetComponent<Rigidbody>().drag = 2f;
        Host.SetField(paper.GetComponent<RandomSizeAndColor>(), "minSize", 0.1f);
        Host.SetField(paper.GetComponent<RandomSizeAndColor>(), "maxSize", 0.5f);
        return paper;
    }

    /// <summary>A box in the wind fan's reach, its speed capped.</summary>
    private static GameObject Box()
    {
        var box = Obj("Box", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(StageObject), typeof(LimitVelocity));
        box.GetComponent<Rigidbody>().drag = 1f;
        Host.SetField(box.GetComponent<LimitVelocity>(), "maxPower", 2f);
        return box;
    }

    /// <summary>A cannon facing +x; it fires bullets that fly straight.</summary>
    private static object Cannon()
    {
        var cannon = Gadget2<Cannon>("Cannon", typeof(Animator));
        var barrel = Obj("Barrel", cannon.gameObject, typeof(MeshRenderer));
        var nozzle = Obj("Nozzle", barrel);
        nozzle.transform.localPosition = new Vector3(0f, 0f, 0.6f);
        var bullet = Obj("Bullet", prefabs2, typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(BaseBullet));
        bullet.GetComponent<SphereCollider>().radius = 0.15f;
        bullet.GetComponent<Rigidbody>().useGravity = false;
        Host.SetField(cannon, "bulletPrefab", bullet.GetComponent<Rigidbody>());
        Host.SetField(cannon, "nozzle", nozzle.transform);
        Host.SetField(cannon, "visualTransform", barrel.transform);
        Host.SetField(cannon, "power", 8f);
        Host.SetField(cannon, "cannonAnimator", cannon.GetComponent<Animator>());
        return Entry(cannon, new Vector3(-3f, 0.5f, 20f), Plug(prefabs2, "PlugCannon"), -3f, rot: new Vector3(0f, 90f, 0f));
    }

    /// <summary>The cannon's "Midium" target: a hit shows its Hit mark.</summary>
    private static GameObject Target()
    {
        var target = Obj("Target", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(StageObject), typeof(CollisionMedium));
        target.tag = "Midium";
        Host.SetField(target.GetComponent<CollisionMedium>(), "activeObject", Hidden("Hit", target, typeof(MeshRenderer)));
        return target;
    }

    /// <summary>A robot vacuum in its dock (a door it drives out of to the dock's mirrored x): its cleaner model, the
    /// effect of its crash and the light handle that goes with it.</summary>
    private static object Vacuum()
    {
        var vacuum = Gadget2<AutoCleaner>("Vacuum", typeof(AutomaticDoor), typeof(IsRendered));
        Host.SetField(vacuum.GetComponent<AutomaticDoor>(), "left", Obj("Left", vacuum.gameObject).transform);
        Host.SetField(vacuum.GetComponent<AutomaticDoor>(), "right", Obj("Right", vacuum.gameObject).transform);
        var cleaner = Obj("Cleaner", vacuum.gameObject, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(DustCleaner));
        cleaner.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        cleaner.GetComponent<Rigidbody>().useGravity = false;
        Host.SetField(cleaner.GetComponent<DustCleaner>(), "rayRadius", 0.8f);
        Host.SetField(cleaner.GetComponent<DustCleaner>(), "scaleCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Obj("LightHandle", vacuum.gameObject, typeof(MeshRenderer));
        Host.SetField(vacuum, "cleanerModel", cleaner.GetComponent<DustCleaner>());
        Host.SetField(vacuum, "speed", 2f);
        Host.SetField(vacuum, "repulsionPower", 0.5f);
        Host.SetField(vacuum, "rumbaEff", Particle("Crash", vacuum.gameObject));
        return Entry(vacuum, new Vector3(-3f, 0.5f, 24f), Plug(prefabs2, "PlugVacuum"), -1f);
    }

    private static GameObject Dust()
    {
        var dust = Obj("Dust", prefabs2, typeof(MeshRenderer), typeof(SphereCollider), typeof(Dust));
        dust.GetComponent<Collider>().isTrigger = true;
        dust.transform.localScale = Vector3.one * 0.3f;
        return dust;
    }

    private static GameObject Wall()
    {
        var wall = Obj("Wall", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(StageObject));
        wall.tag = TagName.Wall;
        wall.transform.localScale = new Vector3(0.5f, 1f, 2f);
        return wall;
    }

    /// <summary>A pressure plate: its trigger presses the button while a body lies on it, tinted red or green.</summary>
    private static GameObject Plate()
    {
        var plate = Obj("Plate", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(StageObject), typeof(PressureButton), typeof(PressureButtonTrigger));
        plate.GetComponent<Renderer>().sharedMaterial = new Material { name = "Plate" };
        plate.GetComponent<BoxCollider>().isTrigger = true;
        plate.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1.5f);
        var trigger = plate.GetComponent<PressureButtonTrigger>();
        Host.SetField(trigger, "button", plate.GetComponent<PressureButton>());
        Host.SetField(trigger, "pressureRenderer", plate.GetComponent<Renderer>());
        Host.SetField(trigger, "redColor", Color.red);
        Host.SetField(trigger, "greenColor", Color.green);
        return plate;
    }

    /// <summary>A charged extension cord standing in a model slot: its socket end, its own plug and the rope between.</summary>
    private static Transform Extension(Transform floor)
    {
        var socket = Obj("Extension", floor.gameObject, typeof(MeshRenderer), typeof(BoxCollider), typeof(StageObject), typeof(ExtensionPlugSocket));
        socket.tag = "Socket";
        var plug = Obj("ExtensionPlug", socket, typeof(MeshRenderer), typeof(Rigidbody), typeof(Plug));
        plug.transform.localPosition = new Vector3(0f, 0f, -3f);
        plug.GetComponent<Rigidbody>().isKinematic = true;
        var rope = Obj("Rope", plug, typeof(MyRope)).GetComponent<MyRope>();
        rope.first = Obj("First", rope.gameObject).transform;
        rope.end = Obj("End", rope.gameObject).transform;
        rope.end.localPosition = new Vector3(0f, 0f, 3f);
        Host.SetField(socket.GetComponent<ExtensionPlugSocket>(), "plug", plug.GetComponent<Plug>());
        Host.SetField(socket.GetComponent<ExtensionPlugSocket>(), "rope", rope);
        socket.GetComponent<ExtensionPlugSocket>().isCharged = true;
        socket.SetActive(false);
        return socket.transform;
    }

    /// <summary>Cheese on the food layer in the mouse's way.</summary>
    private static GameObject Cheese()
    {
        var cheese = Obj("Cheese", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(StageObject), typeof(Food));
        cheese.layer = FoodLayer;
        return cheese;
    }

    /// <summary>A wall that rises when the player passes into it.</summary>
    private static GameObject Gate()
    {
        var gate = Obj("Gate", prefabs2, typeof(MeshRenderer), typeof(BoxCollider), typeof(RotateWall));
        gate.GetComponent<BoxCollider>().isTrigger = true;
        gate.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.5f);
        Host.SetField(gate.GetComponent<RotateWall>(), "box", gate.GetComponent<BoxCollider>());
        Host.SetField(gate.GetComponent<RotateWall>(), "addY", 2f);
        return gate;
    }

    /// <summary>The mouse's socket: a plug put in is taken by the mouse, which goes in after it.</summary>
    private static GameObject MouseHole()
    {
        var hole = Obj("MouseHole", prefabs2, typeof(BoxCollider), typeof(Animator), typeof(SocketByMouse));
        hole.tag = "Socket";
        var mouse = Hidden("MouseModel", hole);
        Obj("Body", mouse, typeof(SkinnedMeshRenderer));
        var socket = hole.GetComponent<SocketByMouse>();
        Host.SetField(socket, "mouseTransform", mouse.transform);
        Host.SetField(socket, "anim", hole.GetComponent<Animator>());
        Host.SetField(socket, "damageMat", new Material { name = "Damage" });
        Host.SetField(socket, "smokeParticle", Particle("Smoke", hole));
        return hole;
    }

    /// <summary>Stage 10's models: the mouse facing +x with its rat model, the walking mouse (the player) between
    /// its two points, and a follower that keeps to it.</summary>
    private static void MiceStage(StageDataPack.ModelGroup[] models)
    {
        var floor = models[0].Models[5].parent.gameObject;
        var mouse = Obj("Mouse", floor, typeof(BoxCollider), typeof(Animator), typeof(Mouse));
        Place(mouse.transform, -4f, 0.5f, 12f);
        mouse.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        Host.SetField(mouse.GetComponent<Mouse>(), "moveSpeed", 0.5f);
        Host.SetField(mouse.GetComponent<Mouse>(), "foodLayer", (LayerMask)(1 << FoodLayer));
        var rat = Obj("Rat", mouse, typeof(Animator), typeof(RatAnimator));
        Host.SetField(rat.GetComponent<RatAnimator>(), "anim", rat.GetComponent<Animator>());
        var idles = ScriptableObject.CreateInstance<RandomTransition>();
        Host.SetField(idles, "pairs", new[] { Pair(0, 3f), Pair(1, 1f) });
        rat.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { behaviours = new StateMachineBehaviour[] { idles } };
        MouseParts(mouse);
        var walker = Obj("Walker", floor, typeof(BoxCollider), typeof(Rigidbody), typeof(Animator), typeof(WalkMouse));
        walker.tag = TagName.Player;
        walker.layer = 2;
        walker.GetComponent<Rigidbody>().isKinematic = true;
        Place(walker.transform, 3f, 0.5f, 22f);
        MouseParts(walker);
        Host.SetField(walker.GetComponent<WalkMouse>(), "startPoint", Point("WalkStart", models[0].Models[0], 17f));
        Host.SetField(walker.GetComponent<WalkMouse>(), "endPoint", Point("WalkEnd", models[0].Models[0], 22f));
        var follower = models[1].Models[0].gameObject.AddComponent<SyncTransform>();
        Host.SetField(follower, "target", walker.transform);
        models[0].Models[5] = mouse.transform;
        models[1].Models[5] = walker.transform;
        mouse.SetActive(false);
        walker.SetActive(false);
    }

    private static object Pair(int index, float weight) => Data<RandomTransition>("Pair", ("index", index), ("確率", weight));

    private static void MouseParts(GameObject mouse)
    {
        Host.SetField(mouse.GetComponent<Mouse>(), "anim", mouse.GetComponent<Animator>());
        Host.SetField(mouse.GetComponent<Mouse>(), "fieldOfViewSprite", Obj("FieldOfView", mouse, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
        Host.SetField(mouse.GetComponent<Mouse>(), "biteEffect", Hidden("Bite", mouse, typeof(ParticleSystem), typeof(BaseEffect)).GetComponent<BaseEffect>());
    }

    private static Transform Point(string name, Transform holder, float z)
    {
        var point = Obj(name, holder.gameObject, typeof(BoxCollider));
        Place(point.transform, 3f, 0.05f, z);
        point.GetComponent<BoxCollider>().size = new Vector3(1f, 0.1f, 1f);
        return point.transform;
    }
}
