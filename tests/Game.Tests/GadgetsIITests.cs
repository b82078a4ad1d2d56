/*
 * Exercises the gadgets of stages 6 to 8: fans, blender, dryer, cannon, vacuum, pressure plate,
 * extension socket, mouse, walker and a few effects. Most facts follow the same pattern. StartAt
 * loads a stage, then Drag moves a plug onto a named object or a screen point, Host.RunSeconds
 * advances simulated time, and Get, Find, Position and Shown read the result back. Some facts
 * build bare GameObjects and call a component directly, testing it without a stage. Host.SetField
 * writes private fields by their names ("rayDistance", "pairs", "確率", "kagayakiRectTrans"), so
 * renaming those fields breaks these tests.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GadgetsIITests : SceneTest
{
    [Fact]
    public void FansSpinAndPushTheirBodiesTheBlenderBlendsAndTheDryerBlowsUpWhenPulled()
    {
        StartAt(6);
        // The starting z of the paper and box are kept so the wind's push can later be measured
        // against them: each must gain more than one unit along z within a second.
        float paper = Position("StageParent/Paper0(Clone)").z, box = Position("StageParent/Box(Clone)").z;

        // All three plugs go in before any time passes, so the propeller, blender animator and
        // juice checks show that powering a gadget takes effect within the drag itself.
        Drag("StageParent/PlugFan(Clone)", "StageParent/SocketFan(Clone)");
        Drag("StageParent/PlugWindFan(Clone)", "StageParent/SocketWindFan(Clone)");
        Drag("StageParent/PlugBlender(Clone)", "StageParent/SocketBlender(Clone)");
        Assert.True(Get<RotateTransform>("StageParent/Fan(Clone)/Propeller").enabled);
        Assert.True(Get<Animator>("StageParent/Blender(Clone)").GetBool("isBlend"));
        Assert.True(Get<ParticleSystem>("StageParent/Blender(Clone)/Juice").isPlaying);

        // One second later the fans are still pushing but the blender has stopped blending and
        // juicing on its own, so blending runs for less than a second per connection.
        Host.RunSeconds(1f);
        Assert.True(Position("StageParent/Paper0(Clone)").z > paper + 1f);
        Assert.True(Position("StageParent/Box(Clone)").z > box + 1f);
        Assert.False(Get<Animator>("StageParent/Blender(Clone)").GetBool("isBlend"));
        Assert.False(Get<ParticleSystem>("StageParent/Blender(Clone)/Juice").isPlaying);

        // Dropping a plug on a paper rather than a socket pulls it out, and the fan's propeller
        // stops at once.
        Drag("StageParent/PlugFan(Clone)", "StageParent/Paper1(Clone)");
        Assert.False(Get<RotateTransform>("StageParent/Fan(Clone)/Propeller").enabled);
        // The dryer smokes while plugged in; pulling its plug stops its propeller and starts the
        // explosion, so the blow-up belongs to disconnection rather than connection.
        Drag("StageParent/PlugDryer(Clone)", "StageParent/SocketDryer(Clone)");
        Assert.True(Get<ParticleSystem>("StageParent/Dryer(Clone)/Smoke").isPlaying);
        Drag("StageParent/PlugDryer(Clone)", "StageParent/Paper1(Clone)");
        Assert.False(Get<RotateTransform>("StageParent/Dryer(Clone)/Propeller").enabled);
        Assert.True(Get<ParticleSystem>("StageParent/Dryer(Clone)/Explosion").isPlaying);
    }

    [Fact]
    public void TheWindPushesOnlyBodiesInItsReachUpToTheirSpeedLimit()
    {
        StartAt(6);
        var fan = Get<FanWithRaycast>("StageParent/WindFan(Clone)");
        // With a reach of 0.5 the box lies beyond the ray, and its velocity staying exactly zero
        // for half a second shows that no force reaches bodies out of range.
        Host.SetField(fan, "rayDistance", 0.5f);
        var body = Get<Rigidbody>("StageParent/Box(Clone)");

        // OnConnected is called directly, so this fact does not depend on any plug or socket.
        fan.OnConnected();
        Host.RunSeconds(0.5f);
        Assert.Equal(Vector3.zero, body.velocity);

        // The reach is widened while the fan is still on and without reconnecting it, so the fan
        // reads rayDistance on every step. After a second the box moves along z at 1.5 to 2.01,
        // held near its speed limit, and its x speed stays zero to three decimals, so the wind
        // pushes straight ahead.
        Host.SetField(fan, "rayDistance", 6f);
        Host.RunSeconds(1f);
        Assert.InRange(body.velocity.z, 1.5f, 2.01f);
        Assert.Equal(0f, body.velocity.x, 3);

        // Once the fan is off and the wind stops, the box must slow below 0.5 within two seconds.
        fan.OnDisconnected();
        Host.RunSeconds(2f);
        Assert.True(body.velocity.z < 0.5f);
    }

    [Fact]
    public void TheCannonFiresFromItsNozzleAndABulletActivatesTheMidiumTarget()
    {
        StartAt(7);
        // The target's Hit child starts inactive; a second after the cannon is powered, a bullet
        // sits under its Barrel and Hit has been switched on.
        Assert.False(Find("StageParent/Target(Clone)/Hit").activeSelf);

        Drag("StageParent/PlugCannon(Clone)", "StageParent/SocketCannon(Clone)");
        Host.RunSeconds(1f);

        Assert.True(Find("StageParent/Cannon(Clone)/Barrel/Bullet(Clone)") != null);
        Assert.True(Find("StageParent/Target(Clone)/Hit").activeSelf);

        // The count of Barrel children is taken after the plug moves to the plate. It must be the
        // same two seconds later: no bullet is fired or removed while the cannon is off.
        Drag("StageParent/PlugCannon(Clone)", "StageParent/Plate(Clone)");
        int bullets = Find("StageParent/Cannon(Clone)/Barrel").transform.childCount;
        Host.RunSeconds(2f);
        Assert.Equal(bullets, Find("StageParent/Cannon(Clone)/Barrel").transform.childCount);
    }

    [Fact]
    public void TheVacuumSucksInDustAndItsCrashRaisesTheAlarmAsAStageFailure()
    {
        StartAt(7);
        // The Cleaner is fetched before plugging in, and its failure alarm object must already be
        // active in the same frame as the drag.
        var cleaner = Find("StageParent/Vacuum(Clone)/Cleaner");
        Drag("StageParent/PlugVacuum(Clone)", "StageParent/SocketVacuum(Clone)");
        Assert.True(Find("EventManager/failure").activeSelf);

        Host.RunSeconds(0.7f);
        // Within 0.7 seconds the dust object no longer exists and the cleaner's x scale has grown
        // past 1.
        Assert.Null(Find("StageParent/Dust(Clone)"));
        Assert.True(cleaner.transform.localScale.x > 1f);

        // By about 2.2 seconds the alarm object is hidden again, time is frozen at timeScale 0 and
        // the game state is GameOver.
        Host.RunSeconds(1.5f);
        Assert.False(Find("EventManager/failure").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameState.GameOver, GamePlayManager.Instance.State);

        // Reloading the Game scene and stepping once brings timeScale back to 1, so a frozen game
        // does not carry over into the next load.
        Host.LoadScene("Game");
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ACrashAfterTheClearDoesNotStopTheWayToTheNextStage()
    {
        // The save puts the gauge at 80 on stage 7. The lamp, cannon and vacuum are all plugged
        // in, and three seconds later time is stopped on the chest skin window: the clear is
        // reached and kept even though the vacuum crashes afterwards.
        Save("{\"StageLevel\":7,\"StageClearPoint\":80}");
        Start(3f);
        Drag("StageParent/PlugLamp(Clone)", "StageParent/Extension");
        Drag("StageParent/PlugCannon(Clone)", "StageParent/SocketCannon(Clone)");
        Drag("StageParent/PlugVacuum(Clone)", "StageParent/SocketVacuum(Clone)");
        Host.RunSeconds(3f);
        Assert.True(Get<TimeManager>("StageManagers").isStop);
        Assert.True(Shown("PopupCanvas/ChestSkinGetPanel/PhoneSkinGetWindow"));
    }

    [Fact]
    public void APlugOnThePlatePowersItsHookedUpGadgetAndTakingItOffTurnsItOff()
    {
        StartAt(7);
        // Both counters are hooked before the plate is used; the final (1, 1) shows each event
        // fires exactly once per placing and removing.
        var plate = Get<PressureButton>("StageParent/Plate(Clone)");
        var bulb = Get<NoBatteryObject>("StageParent/Bulb(Clone)");
        int connected = 0, disconnected = 0;
        plate.OnConnected += () => connected++;
        plate.OnDisconnected += () => disconnected++;

        // The lamp plug resting on the plate presses it: after 0.3 seconds the plate is
        // connecting, the bulb is lit and the plate is green. Taking the plug away turns the bulb
        // off and the plate red.
        Drag("StageParent/PlugLamp(Clone)", "StageParent/Plate(Clone)");
        Host.RunSeconds(0.3f);
        Assert.True(plate.IsConnectingPath);
        Assert.True(bulb.IsPowerOn);
        Assert.Equal(Color.green, Get<Renderer>("StageParent/Plate(Clone)").material.color);

        Drag("StageParent/PlugLamp(Clone)", "StageParent/Target(Clone)");
        Host.RunSeconds(0.3f);
        Assert.False(plate.IsConnectingPath);
        Assert.False(bulb.IsPowerOn);
        Assert.Equal(Color.red, Get<Renderer>("StageParent/Plate(Clone)").material.color);
        Assert.Equal((1, 1), (connected, disconnected));
    }

    [Fact]
    public void TheButtonStaysPushedUntilTheLastBodyLeaves()
    {
        // A bare button is fed two colliders directly. After A leaves, B is still on it, so it
        // stays pressed; only when the last body leaves does IsConnectingPath turn false.
        var button = new GameObject("Button").AddComponent<PressureButton>();
        Collider a = new GameObject("A").AddComponent<BoxCollider>(), b = new GameObject("B").AddComponent<BoxCollider>();

        button.OnEnter(a);
        button.OnEnter(b);
        button.OnExit(a);
        Assert.True(button.IsConnectingPath);
        button.OnExit(b);
        Assert.False(button.IsConnectingPath);
    }

    [Fact]
    public void APlugInTheChargedExtensionPowersItsGadgetThroughTheRopeUntilTakenOut()
    {
        StartAt(7);
        Drag("StageParent/PlugLamp(Clone)", "StageParent/Extension");
        Host.RunSeconds(0.2f);

        // A plug dropped on the extension is reparented under the rope's End, so from here on it
        // has to be found by that longer path.
        var plug = Find("StageParent/Extension/ExtensionPlug/Rope/End/PlugLamp(Clone)").GetComponent<Plug>();
        Assert.True(plug.IsIgnition);
        Assert.True(Get<NoBatteryObject>("StageParent/Lamp(Clone)").IsPowerOn);

        // The plug is dragged to a screen point at mid width, 300 pixels up, where no socket lies.
        // It drops its socket, loses ignition and the lamp goes dark.
        Drag("StageParent/Extension/ExtensionPlug/Rope/End/PlugLamp(Clone)", new Vector2(Screen.width / 2f, 300f));
        Host.RunSeconds(0.2f);
        Assert.Null(plug.ConnectingSocket);
        Assert.False(plug.IsIgnition);
        Assert.False(Get<NoBatteryObject>("StageParent/Lamp(Clone)").IsPowerOn);
    }

    [Fact]
    public void AnUnchargedExtensionHoldsThePlugWithoutPower()
    {
        StartAt(7, 0f);
        // Charging is switched off before three seconds run. The extension still holds the plug
        // (IsConnecting) but the lamp stays unpowered.
        Get<ExtensionPlugSocket>("StageParent/Extension").isCharged = false;
        Host.RunSeconds(3f);

        Drag("StageParent/PlugLamp(Clone)", "StageParent/Extension");
        Host.RunSeconds(0.2f);

        Assert.True(Get<ExtensionPlugSocket>("StageParent/Extension").IsConnecting);
        Assert.False(Get<NoBatteryObject>("StageParent/Lamp(Clone)").IsPowerOn);
    }

    [Fact]
    public void TheMouseWalksToThePlugItSeesAndBitesItWhichEndsTheStage()
    {
        // On stage 8 the mouse is walking within a second, past x −3.5 with MoveSpeed 0.5. Two
        // seconds later the cheese is gone, the state is GameOver and the game over panel is
        // shown.
        StartAt(8, 2.5f);
        Host.RunSeconds(1f);
        Assert.True(Position("StageParent/Mouse").x > -3.5f);
        Assert.Equal(0.5f, Get<Animator>("StageParent/Mouse/Rat").GetFloat("MoveSpeed"));

        Host.RunSeconds(2f);
        Assert.Null(Find("StageParent/Cheese(Clone)"));
        Assert.Equal(GameState.GameOver, GamePlayManager.Instance.State);
        Assert.True(Find("Canvas/GameOverPanel").activeSelf);
    }

    [Fact]
    public void TheMouseSeesThePlugPastWhatStandsOnTheDefaultLayer()
    {
        Save("{\"StageLevel\":8}");
        Host.LoadScene("Game");
        // A new GameObject lies on Unity's Default layer. This crate sits at (−2, 0.5, 12), yet
        // the mouse still walks past x −3.5, so its sight ignores colliders on that layer.
        new GameObject("Crate", typeof(BoxCollider2D)).transform.position = new Vector3(-2f, 0.5f, 12f);
        Host.RunSeconds(3.5f);
        Assert.True(Position("StageParent/Mouse").x > -3.5f);
    }

    [Fact]
    public void APlugInItsSocketIsOutOfTheMousesSightAndTheStageIsCleared()
    {
        StartAt(8);
        // One step after the radio is seated, the stage is cleared. For two more seconds the stage
        // call type never becomes Failure, because a seated plug is out of the mouse's sight.
        Drag("StageParent/PlugRadio(Clone)", "StageParent/SocketRadio(Clone)");
        Host.Step();

        Assert.Equal(GameState.StageClear, GamePlayManager.Instance.State);
        Host.RunSeconds(2f);
        Assert.NotEqual(StageManager.CallType.Failure, StageManager.Current.StageCallType);
    }

    [Fact]
    public void TheMousesSocketTakesThePlugAndTheMouseGoesIn()
    {
        StartAt(8);
        var plug = Get<Plug>("StageParent/PlugRadio(Clone)");
        // Dropped on the mouse hole, the plug object is deactivated but still counts as plugged
        // in. The hole shows its MouseModel, sets StankerIn on its animator and reports IsPlugIned
        // itself.
        Drag("StageParent/PlugRadio(Clone)", "StageParent/MouseHole(Clone)");
        Host.RunSeconds(1.2f);

        Assert.False(plug.gameObject.activeSelf);
        Assert.True(plug.IsPlugIned);
        Assert.True(Find("StageParent/MouseHole(Clone)/MouseModel").activeSelf);
        Assert.True(Get<Animator>("StageParent/MouseHole(Clone)").GetBool("StankerIn"));
        Assert.True(Get<SocketByMouse>("StageParent/MouseHole(Clone)").IsPlugIned);
    }

    [Fact]
    public void TheWalkingMouseShuttlesRaisesTheWallAndIsFollowed()
    {
        StartAt(8, 2f);
        // At the start the walker stands at z 17 (to one decimal) on Model9-1-0 and the gate is at
        // height 0.5. Four seconds later the walker is past z 19.5, the gate has risen to 2.5 and
        // its collider is off.
        Assert.Equal(17f, Position("StageParent/Walker").z, 1);
        Assert.True(Vector3.Distance(Position("StageParent/Walker"), Position("StageParent/Model9-1-0")) < 0.1f);
        Assert.Equal(0.5f, Position("StageParent/Gate(Clone)").y, 2);

        Host.RunSeconds(4f);
        Assert.True(Position("StageParent/Walker").z > 19.5f);
        Assert.Equal(2.5f, Position("StageParent/Gate(Clone)").y, 2);
        Assert.False(Get<BoxCollider>("StageParent/Gate(Clone)").enabled);
    }

    [Fact]
    public void PapersTakeARandomWidthAndColour()
    {
        StartAt(6);
        var paper = Find("StageParent/Paper0(Clone)");
        // Each paper's x scale falls in 0.6 to 1 and its material name starts with "Color_".
        Assert.InRange(paper.transform.localScale.x, 0.6f, 1f);
        Assert.StartsWith("Color_", paper.GetComponent<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void TheBiteEffectPlaysAndItsFinishRunsOnceItsParticlesAreGone()
    {
        // Non-looping, with a duration of 1 and a lifetime of 1, the last particle dies about two
        // seconds after Play. The callback must not have run at one second, and must have run by
        // 2.5 seconds; the object also carries a BaseObject component.
        var go = new GameObject("Effect", typeof(ParticleSystem), typeof(BaseEffect));
        var effect = go.GetComponent<BaseEffect>();
        var main = effect.MyEffect.main;
        main.loop = false;
        main.duration = 1f;
        main.startLifetime = 1f;
        bool finished = false;

        effect.Play(() => finished = true);
        Assert.True(effect.MyEffect.isPlaying);
        Host.RunSeconds(1f);
        Assert.False(finished);
        Host.RunSeconds(1.5f);
        Assert.True(finished);
        Assert.NotNull(go.GetComponent<BaseObject>());
    }

    [Fact]
    public void EffectsPlayFromTheStart()
    {
        StartAt(8, 0.1f);
        // At 0.1 seconds the badge scale is still between 0.5 and 1.19, and after three seconds it
        // rests at 1. The ambient light and the CameraShake instance are already set from the
        // start.
        Assert.InRange(Find("Canvas/InGamePanel/SkinIcon/Badge").transform.localScale.x, 0.5f, 1.19f);
        Assert.Equal(new Color(0.8f, 0.7f, 0.6f, 1f), RenderSettings.ambientLight);
        Assert.Same(Get<CameraShake>("StageManagers"), MyEffector.Instance.CameraShake);

        Host.RunSeconds(3f);
        Assert.Equal(1f, Find("Canvas/InGamePanel/SkinIcon/Badge").transform.localScale.x, 3);
        Assert.Contains("Random", Get<Animator>("StageParent/Mouse/Rat").Parameters.Keys);
    }

    [Fact]
    public void RandomTransitionPicksByWeight()
    {
        var animator = new GameObject("Animator").AddComponent<Animator>();
        var transition = ScriptableObject.CreateInstance<RandomTransition>();
        // Pair is a private nested type, so it is built by reflection. Weights of 0, 1 and 0 leave
        // only the middle pair (index 6) choosable, and twenty entries must all write 6 to
        // "Random".
        var pair = typeof(RandomTransition).GetNestedType("Pair", System.Reflection.BindingFlags.NonPublic);
        var pairs = System.Array.CreateInstance(pair, 3);
        for (int i = 0; i < 3; i++)
        {
            var p = System.Activator.CreateInstance(pair);
            Host.SetField(p, "index", i + 5);
            Host.SetField(p, "確率", i == 1 ? 1f : 0f);
            pairs.SetValue(p, i);
        }
        Host.SetField(transition, "pairs", pairs);

        for (int i = 0; i < 20; i++)
        {
            transition.OnStateEnter(animator, default, 0);
            Assert.Equal(6, animator.GetInteger("Random"));
        }
    }

    [Fact]
    public void TheShineSweepsAcrossItsPartAndCurvesFallBackToALine()
    {
        var part = new GameObject("Part", typeof(RectTransform), typeof(KagayakiEffect));
        ((RectTransform)part.transform).sizeDelta = new Vector2(200f, 50f);
        var shine = new GameObject("Shine", typeof(RectTransform)).GetComponent<RectTransform>();
        shine.SetParent(part.transform);
        Host.SetField(part.GetComponent<KagayakiEffect>(), "kagayakiRectTrans", shine);

        // A 200×50 part sweeps its shine from anchored x −150 to +150 within 1.1 seconds; the
        // linear curve must return 0.5 at 0.5.
        part.GetComponent<KagayakiEffect>().ShowKagayaki(new Vector2(200f, 50f), 0.5f, 1f);
        Assert.Equal(new Vector2(-150f, 0f), shine.anchoredPosition);
        Host.RunSeconds(1.1f);
        Assert.Equal(new Vector2(150f, 0f), shine.anchoredPosition);
        Assert.Equal(0.5f, MyAnimationCurves.Instance.GetAnimationCurve(MyAnimationCurveType.Linear).Evaluate(0.5f), 3);
    }
}
