/*
 * Builds the gadget prefabs of stages 4 to 6 and writes those stages' object lists.
 * Gadgets1Prefabs must run before Gadgets1Content. It fills the shared gadgets1 dictionary and
 * sets carStart and carEnd, and Gadgets1Content then looks up gadgets, plugs, sockets, generators
 * and other objects by name in that dictionary and reads carStart's position. Gadgets1Content
 * picks the gadget list by stage index, spreads the plugs and sockets into columns and adds the
 * objects the gadgets act on. Describe reads component state to build the text that is printed
 * after an object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// The gadget stages: stage 4 (saved level 3) the laser, the lamp in the dark and the mini car, each
/// on a hand generator; stage 5 the magnets; stage 6 the automatic door, the arm machine, the
/// ventilation fan and the movie projector. Each gadget has its plug (PlugX) and socket or generator.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// Keys are the names given at creation, such as Laser, PlugLaser, SocketMagnet or
    /// LaserGenerator. A repeated name overwrites the earlier entry.
    /// </summary>
    private static readonly Dictionary<string, GameObject> gadgets1 = new Dictionary<string, GameObject>();
    /// <summary>
    /// Set by Gadgets1Prefabs. Stage 4's car starts at carStart's position, and the MiniCar is
    /// given both points.
    /// </summary>
    private static Transform carStart, carEnd;

    private static void Gadgets1Prefabs(GameObject prefabs, GameObject stage)
    {
        // Creates the object under prefabs and registers it under its name in one step.
        GameObject P(string name, params Type[] types) => gadgets1[name] = Obj(name, prefabs, types);
        GameObject Child(GameObject parent, string name, Vector3 at, params Type[] types)
        {
            var child = Obj(name, parent, types);
            child.transform.localPosition = at;
            return child;
        }
        // Returns the component, so one Set can be nested as a field value inside another.
        T Set<T>(GameObject go, params (string name, object value)[] fields) where T : Component
        {
            var c = go.GetComponent<T>();
            foreach (var (name, value) in fields)
                Host.SetField(c, name, value);
            return c;
        }
        // The local function hides the class method of the same name, so the call is qualified
        // with GameScene to reach that method.
        GameObject Gadget(string name, params Type[] types) => gadgets1[name] = GameScene.Gadget(prefabs, name, types);
        // MeshRenderer and BoxCollider come first, then the extra types. The gravity flag takes
        // effect only when those types include a Rigidbody, so Iron and Block fall while Destroyer
        // ignores the flag.
        GameObject Body(string name, Vector3 size, bool gravity, params Type[] types)
        {
            var go = P(name, new[] { typeof(MeshRenderer), typeof(BoxCollider) }.Concat(types).ToArray());
            go.GetComponent<BoxCollider>().size = size;
            if (go.GetComponent<Rigidbody>() is Rigidbody body)
                body.useGravity = gravity;
            return go;
        }
        // Every gadget gets a plug, but only the six of stages 5 and 6 get a socket prefab. Stage
        // 4's gadgets plug into the hand generators built below.
        foreach (var name in new[] { "Laser", "Lamp", "Car", "Magnet", "CoinMagnet", "Door", "Arm", "Fan", "Screen" })
            gadgets1["Plug" + name] = Plug(prefabs, "Plug" + name);
        foreach (var name in new[] { "Magnet", "CoinMagnet", "Door", "Arm", "Fan", "Screen" })
            gadgets1["Socket" + name] = SocketPrefab(prefabs, "Socket" + name);

        // Stage 4: the generators, and what the laser, the lamp and the car act on.
        var spark = Obj("Spark", prefabs, typeof(ParticleSystem));
        var energy = Obj("Energy", prefabs, typeof(SolroTix.PoolMonoBehaviour));
        foreach (var name in new[] { "LaserGenerator", "LampGenerator", "CarGenerator" })
        {
            var generator = Body(name, new Vector3(1f, 0.5f, 1f), false, typeof(HandGenerator));
            generator.tag = "Socket";
            var cable = Child(generator, "Cable", Vector3.zero, typeof(MyRope)).GetComponent<MyRope>();
            // The cable's minus end sits 0.5 ahead of the generator along z, with a Tip child at
            // the same spot.
            cable.minusChargeObject = Child(cable.gameObject, "Minus", new Vector3(0f, 0f, 0.5f));
            Child(cable.minusChargeObject, "Tip", Vector3.zero);
            // The handle hangs from a Crank child that sits 0.5 up and 0.6 ahead, and it has a
            // 0.4-unit cube collider.
            var handle = Child(Child(generator, "Crank", new Vector3(0f, 0.5f, 0.6f)), "Handle", Vector3.zero, typeof(BoxCollider));
            handle.GetComponent<BoxCollider>().size = Vector3.one * 0.4f;
            Set<HandGenerator>(generator, ("handle", handle.transform), ("sparkParticle", spark), ("rope", cable), ("speed", 0.5f),
                ("chargeParticle", Particle("Charge", generator)),
                ("pool", Set<ObjectPool>(Child(generator, "Pool", Vector3.zero, typeof(ObjectPool)), ("original", energy.GetComponent<SolroTix.PoolMonoBehaviour>()))));
        }
        var laser = Gadget("Laser", typeof(Laser));
        var beam = Child(laser, "Beam", Vector3.zero, typeof(LineRenderer), typeof(Rigidbody), typeof(CustomLine));
        // A kinematic body is not moved by physics, so the beam stays where the laser puts it.
        beam.GetComponent<Rigidbody>().isKinematic = true;
        // DefaultRaycastLayers covers every layer except Ignore Raycast, so the laser's mask sees
        // all the others.
        Set<Laser>(laser, ("line", beam.GetComponent<CustomLine>()), ("nozzle", Child(laser, "Nozzle", new Vector3(0f, 0f, 0.6f)).transform),
            ("mask", (LayerMask)Physics.DefaultRaycastLayers), ("glowEffect", Hidden("Glow", laser, typeof(ParticleSystem), typeof(BaseEffect)).GetComponent<BaseEffect>()));
        Set<Destroyer>(Body("Destroyer", Vector3.one, false, typeof(StageObject), typeof(Destroyer)), ("effect", Obj("Flash", prefabs, typeof(ParticleSystem))));
        Body("Mirror", new Vector3(0.1f, 1f, 2f), false, typeof(StageObject));
        // The player has one life, so the beam that reaches it kills it.
        Body("Player", Vector3.one, false, typeof(StageObject), typeof(PlayerController)).GetComponent<PlayerController>().Life.currentLife = 1;
        var lamp = Gadget("Lamp", typeof(LightBulb), typeof(DarkLight), typeof(PlugSocket));
        Set<PlugSocket>(lamp, ("socketLight", Hidden("SocketLight", lamp)));
        // The lamp starts with only its Dark image showing; Light and Back are hidden.
        Set<DarkLight>(lamp, ("lightImage", Hidden("Light", lamp)), ("darkImage", Obj("Dark", lamp)), ("backImage", Hidden("Back", lamp)));
        // Both points are children of the stage at z StageDistance + 17. They are 4 units apart
        // along x, from 0.5 to 4.5, and this is the track the car drives at moveSpeed 2.
        carStart = Child(stage, "CarStart", new Vector3(0.5f, 0.25f, StageDistance + 17f)).transform;
        carEnd = Child(stage, "CarEnd", new Vector3(4.5f, 0.25f, StageDistance + 17f)).transform;
        var car = Gadget("Car", typeof(MiniCar));
        Set<MiniCar>(car, ("moveSpeed", 2f), ("carTransform", car.transform), ("startPoint", carStart), ("endPoint", carEnd));

        // Stage 5: the magnet over an iron block, a block that locks, the coin magnet facing its coins.
        var magnet = Gadget("Magnet", typeof(Maget));
        // The magnet gets a 2 by 1.5 by 2 box collider on its root.
        magnet.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 2f);
        Set<Maget>(magnet, ("particle", Particle("Particle", magnet)));
        Body("Iron", Vector3.one * 0.5f, true, typeof(Rigidbody), typeof(StageObject));
        Body("Block", Vector3.one, true, typeof(Rigidbody), typeof(MagnetBlock));
        var coinMagnet = Gadget("CoinMagnet", typeof(MagnetCoinGetter));
        // The coin magnet's 1.5-unit box is a trigger, so it detects coins without blocking them.
        var trigger = coinMagnet.AddComponent<BoxCollider>();
        trigger.size = Vector3.one * 1.5f;
        trigger.isTrigger = true;
        Set<MagnetCoinGetter>(coinMagnet, ("particle", Particle("Particle", coinMagnet)));
        // Magnet coins are triggers without gravity, so they stay where they are placed until
        // something moves them.
        var coin = P("MagnetCoin", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(StageObject));
        coin.GetComponent<Collider>().isTrigger = true;
        coin.GetComponent<Rigidbody>().useGravity = false;

        // Stage 6: the door's two wings; the arm with a Player that walks into it and a crate that comes later; the fan; the screen.
        var door = Gadget("Door", typeof(AutomaticDoor));
        // The wings are children at x -0.5 and 1.5, and CloseCollision is a box at the door's
        // origin.
        Set<AutomaticDoor>(door, ("left", Child(door, "Left", new Vector3(-0.5f, 0f, 0f), typeof(MeshRenderer)).transform),
            ("right", Child(door, "Right", new Vector3(1.5f, 0f, 0f), typeof(MeshRenderer)).transform),
            ("closeCollision", Child(door, "CloseCollision", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>()));
        var arm = Gadget("Arm", typeof(ArmMachine));
        arm.AddComponent<Rigidbody>().isKinematic = true;
        var armPart = Child(arm, "Arm", Vector3.zero, typeof(BoxCollider));
        // The collider is offset 0.5 along x and is 1 long, so it spans from the pivot to 1 unit
        // along x.
        armPart.GetComponent<BoxCollider>().center = new Vector3(0.5f, 0f, 0f);
        armPart.GetComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 0.5f);
        Set<ArmMachine>(arm, ("arms", new[] { armPart.transform }), ("anim", arm.AddComponent<Animator>()), ("speed", 0.2f));
        var walker = Body("Walker", Vector3.one * 0.5f, false, typeof(Rigidbody), typeof(StageObject));
        walker.tag = "Player";
        // The walker's body is given a velocity of one unit toward -x, and stage 6 places it at x
        // 7.
        walker.GetComponent<Rigidbody>().velocity = Vector3.left;
        var crate = Body("Crate", Vector3.one * 0.5f, false, typeof(Rigidbody), typeof(StageObject), typeof(TagChanger));
        // The crate is given a velocity toward -z, and its TagChanger holds Player as the tag to
        // change to. Stage 6 places it at z 26.
        crate.GetComponent<Rigidbody>().velocity = Vector3.back;
        Set<TagChanger>(crate, ("changedTag", "Player"));
        var fan = Gadget("Fan", typeof(VentilationFan));
        // The fan's connection node sits 0.5 to its left. The propeller sits 0.3 ahead and turns
        // around the forward axis at speed 360.
        var node = Data<VentilationFan>("NodePoint", ("ConnectNode", Child(fan, "Node", new Vector3(-0.5f, 0f, 0f), typeof(MeshRenderer))));
        Set<VentilationFan>(fan, ("propeller", Set<RotateTransform>(Child(fan, "Propeller", Vector3.forward * 0.3f, typeof(MeshRenderer), typeof(RotateTransform)), ("angle", Vector3.forward), ("speed", 360f))),
            ("smokeParticles", new[] { Particle("Smoke", fan) }), ("NodePoints", new[] { node }));
        var screen = Gadget("Screen", typeof(MovieScreenObject));
        // The screen's Light child sits 3 behind it along z, and stage 6 places the screen rolled
        // 180 degrees at height 7.
        Set<MovieScreenObject>(screen, ("screen", Child(screen, "Screen", Vector3.zero, typeof(MeshRenderer))), ("light", Child(screen, "Light", new Vector3(0f, 0f, -3f), typeof(MeshRenderer))));
    }

    /// <summary>
    /// Only indices 4, 5 and 6 have gadgets. Any other index returns before the stage data is
    /// touched.
    /// </summary>
    private static void Gadgets1Content(StageData data, int index)
    {
        (string gadget, Vector3 at, Vector3 rot, string socket)[] gadgets = index switch
        {
            4 => new[] { ("Laser", new Vector3(-4f, 0.5f, 20f), new Vector3(0f, 90f, 0f), "LaserGenerator"), ("Lamp", new Vector3(-4f, 0.5f, 16f), Vector3.zero, "LampGenerator"), ("Car", carStart.position, new Vector3(0f, 90f, 0f), "CarGenerator") },
            5 => new[] { ("Magnet", new Vector3(-3f, 3f, 19f), Vector3.zero, "SocketMagnet"), ("CoinMagnet", new Vector3(3f, 0.5f, 23f), new Vector3(-90f, 0f, 0f), "SocketCoinMagnet") },
            6 => new[] { ("Door", new Vector3(-3.5f, 0.5f, 22f), Vector3.zero, "SocketDoor"), ("Arm", new Vector3(-2f, 0.5f, 16f), Vector3.zero, "SocketArm"),
                ("Fan", new Vector3(3f, 1f, 24f), Vector3.zero, "SocketFan"), ("Screen", new Vector3(-1f, 7f, 26f), new Vector3(0f, 0f, 180f), "SocketScreen") },
            _ => null,
        };
        if (gadgets == null)
            return;
        // Centres the columns 3 apart: two gadgets give -1.5 and 1.5, three give -3, 0 and 3, and
        // four give -4.5, -1.5, 1.5 and 4.5.
        float X(int i) => (i - (gadgets.Length - 1) / 2f) * 3f;
        // Gadget i's plug gets column X(i), and socket i sits at (X(i), 0.25, 13), so each plug
        // lines up with its own socket. Stage 4's sockets are the hand generators.
        Host.SetField(data, "objectData", gadgets.Select((g, i) => Entry(gadgets1[g.gadget].GetComponent<NoBatteryObject>(), g.at, gadgets1["Plug" + g.gadget], X(i), rot: g.rot)).ToArray());
        Host.SetField(data, "socketData", gadgets.Select((g, i) => Data("SocketData", ("Socket", gadgets1[g.socket]), ("Pos", new Vector3(X(i), 0.25f, 13f)))).ToArray());
        // The default arm serves stage 6, the only other index that reaches this point.
        var others = index switch
        {
            4 => new[] { ("Destroyer", new Vector3(-1f, 0.5f, 20f), Vector3.zero), ("Mirror", new Vector3(3.5f, 0.5f, 20f), new Vector3(0f, 45f, 0f)), ("Player", new Vector3(3.5f, 0.5f, 23f), Vector3.zero) },
            5 => new[] { ("Iron", new Vector3(-3f, 0.25f, 19f), Vector3.zero), ("Block", new Vector3(0f, 0.5f, 17f), Vector3.zero),
                ("MagnetCoin", new Vector3(3f, 0.5f, 20f), Vector3.zero), ("MagnetCoin", new Vector3(3f, 0.5f, 18.5f), Vector3.zero) },
            _ => new[] { ("Walker", new Vector3(7f, 0.5f, 16f), Vector3.zero), ("Crate", new Vector3(2f, 0.5f, 26f), Vector3.zero) },
        };
        // Only these positions get StageDistance added here. A name may repeat, as the two magnet
        // coins show, and each such entry uses the same prefab.
        Host.SetField(data, "otherObjectData", others.Select(o => Data("OtherObjectData", ("Obj", gadgets1[o.Item1].GetComponent<StageObject>()),
            ("Pos", o.Item2 + Vector3.forward * StageDistance), ("Rot", o.Item3))).ToArray());
    }

    /// <summary>What show prints of an object beside its text, plug, power and material: lives, charge, beams, played
    /// particles, animator values, hidden renderers, places, a connected path, a spinning propeller, scales, ambient light.</summary>
    internal static string Describe(GameObject go)
    {
        // Each check is independent and appends a fragment starting with a space, in this fixed
        // order, so one object can collect several fragments and an object that matches none gets
        // no text.
        var state = "";
        if (go.GetComponent<PlayerController>() is PlayerController player)
            state += " life " + player.Life.currentLife;
        if (go.GetComponent<HandGenerator>()?.isCharged == true)
            state += " charged";
        if (go.GetComponent<MagnetBlock>() is MagnetBlock block)
            state += block.IsMovable ? " free" : " locked";
        // A CustomLine marks the laser's beam, and all its line positions are listed in order.
        if (go.GetComponent<CustomLine>() != null && go.GetComponent<LineRenderer>() is LineRenderer line)
            state += " beam" + string.Concat(Enumerable.Range(0, line.positionCount).Select(i => " " + line.GetPosition(i)));
        if (go.GetComponent<ParticleSystem>()?.isPlaying == true)
            state += " playing";
        if (go.GetComponent<TagChanger>() != null)
            state += " tagged " + go.tag;
        if (go.GetComponent<MiniCar>() != null)
            state += " facing " + go.transform.forward;
        // Animator parameters are read as key and value pairs. True booleans are listed by key
        // here and non-boolean values in braces further down, so Open true with Speed 0.2 gives "
        // Open {Speed=0.2}".
        if (go.GetComponent<Animator>() is Animator anim)
            state += string.Concat(anim.Parameters.Where(p => p.Value is true).Select(p => " " + p.Key));
        if (go.GetComponent<Renderer>()?.enabled == false)
            state += " off";
        // Covers a gadget's own parts, which are found because the parent search starts at the
        // object itself. The door's wings, for example, print their place and, when it is not 1,
        // their scale.
        if (go.GetComponent<Plug>() == null && go.GetComponent<StageObject>() == null && go.GetComponentInParent<NoBatteryObject>() != null)
            state += " at " + go.transform.position + (go.transform.localScale != Vector3.one ? " scale " + go.transform.localScale : "");
        // Plugs and stage objects are excluded by the check above, so their place is printed only
        // once, here.
        if (go.GetComponent<Camera>() != null || go.GetComponent<Plug>() != null || go.GetComponent<StageObject>() != null || go.GetComponent<HandImage>() != null
            || go.GetComponent<SyncTransform>() != null)
            state += " at " + go.transform.position;
        if (go.GetComponent<HookUpObject>()?.IsConnectingPath == true)
            state += " connected";
        if (go.GetComponent<RotateTransform>()?.enabled == true)
            state += " spinning";
        var numbers = go.GetComponent<Animator>()?.Parameters.Where(p => !(p.Value is bool)).ToArray();
        if (numbers?.Length > 0)
            state += " {" + string.Join(", ", numbers.Select(p => $"{p.Key}={p.Value}")) + "}";
        // Children of a KagayakiEffect, such as the reward button's shine light, are read as
        // RectTransforms and print their anchored position.
        if (go.transform.parent?.GetComponent<KagayakiEffect>() != null)
            state += " at " + ((RectTransform)go.transform).anchoredPosition;
        if (go.GetComponent<NotificationAnimation>() != null || go.GetComponent<Dust>() != null || go.GetComponent<RandomSizeAndColor>() != null)
            state += " scale " + go.transform.localScale;
        if (go.GetComponent<StageColorCoordinator>() != null)
            state += " ambient " + RenderSettings.ambientLight;
        return state;
    }
}
