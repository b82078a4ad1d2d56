/*
 * Drives example stages by dragging plugs onto sockets or hand generators, stepping time, and then
 * checking gadget state, positions, the player's life and spawned effects. Unplug and
 * PowerByGenerator wrap the drags that most tests share, and StartAt picks the stage. Many tests
 * unplug afterwards to check that the gadget returns to its unpowered state, and the timed cases
 * pull the plug before power or an effect arrives. The last two tests build a laser and a movie
 * screen by hand, setting private fields through Host.SetField before calling their connect
 * methods directly.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The gadgets of the example's stages 4 (laser, lamp, car on hand generators), 5 (magnets) and 6 (door, arm, fan, projector).</summary>
public class Gadgets1Tests : SceneTest
{
    /// <summary>
    /// Drops the plug at a screen point in the horizontal middle, 300 pixels up, which the tests
    /// treat as away from any socket.
    /// </summary>
    private static void Unplug(string plug) => Drag(plug, new Vector2(Screen.width / 2f, 300f));

    /// <summary>
    /// Turns the crank by dragging its handle onto the generator, then plugs the gadget into it;
    /// the generator test below shows that plugging first also works once the crank is turned.
    /// </summary>
    private static void PowerByGenerator(string gadget)
    {
        Drag($"StageParent/{gadget}Generator(Clone)/Crank/Handle", $"StageParent/{gadget}Generator(Clone)");
        Drag($"StageParent/Plug{gadget}(Clone)", $"StageParent/{gadget}Generator(Clone)");
    }

    [Fact]
    public void TheLaserDestroysTheDestroyerThenReflectsOffTheMirrorIntoThePlayer()
    {
        StartAt(3);
        PowerByGenerator("Laser");
        Host.RunSeconds(3f);

        // Once powered, the beam starts at the nozzle, reflects near x 3.43 and then heads along
        // +z into the player; the three points mark the start, the reflection and the end.
        var line = Get<LineRenderer>("StageParent/Laser(Clone)/Beam");
        Assert.Equal(3, line.positionCount);
        Assert.Equal(0f, Vector3.Distance(new Vector3(-3.4f, 0.5f, 20f), line.GetPosition(0)), 3);
        Assert.Equal(3.43f, line.GetPosition(1).x, 2);
        Assert.Equal(0f, Vector3.Angle(Vector3.forward, line.GetPosition(2) - line.GetPosition(1)), 1);
        // On its way the beam removes the destroyer and leaves a flash, and the player's single
        // life drops to 0, which opens the game over panel.
        Assert.Null(Find("StageParent/Destroyer(Clone)"));
        Assert.NotNull(Find("Flash(Clone)"));
        Assert.Equal(0, Get<PlayerController>("StageParent/Player(Clone)").Life.currentLife);
        Assert.True(Find("Canvas/GameOverPanel").activeSelf);

        Unplug("StageParent/LaserGenerator(Clone)/PlugLaser(Clone)");
        Assert.False(line.gameObject.activeSelf);
        Assert.False(Get<Laser>("StageParent/Laser(Clone)").IsPowerOn);
    }

    [Fact]
    public void TheGrowingBeamCostsThePlayerOneLife()
    {
        StartAt(3);
        Get<PlayerController>("StageParent/Player(Clone)").Life.currentLife = 3;
        PowerByGenerator("Laser");
        Host.RunSeconds(3f);
        // From 3 lives the beam takes exactly one.
        Assert.Equal(2, Get<PlayerController>("StageParent/Player(Clone)").Life.currentLife);
    }

    [Fact]
    public void ALaserUnpluggedWhileItsBeamGrowsHurtsNoOne()
    {
        StartAt(3);
        PowerByGenerator("Laser");
        // The plug is pulled 1.5 s in, before the growing beam reaches the player, so the player
        // keeps a life of 1.
        Host.RunSeconds(1.5f);
        Unplug("StageParent/LaserGenerator(Clone)/PlugLaser(Clone)");
        Host.RunSeconds(2f);
        Assert.Equal(1, Get<PlayerController>("StageParent/Player(Clone)").Life.currentLife);
    }

    [Fact]
    public void TheGeneratorPowersItsGadgetWithASparkOnlyOnceItsHandleCharged()
    {
        StartAt(3);
        var generator = Get<HandGenerator>("StageParent/CarGenerator(Clone)");
        // Plugged into an uncharged generator, the car stays unconnected for 2 s; turning the
        // crank charges the generator, and a second later the car has power and two sparks sit at
        // the scene root.
        Drag("StageParent/PlugCar(Clone)", "StageParent/CarGenerator(Clone)");
        Host.RunSeconds(2f);
        Assert.False(Get<MiniCar>("StageParent/Car(Clone)").IsConnecting);

        Drag("StageParent/CarGenerator(Clone)/Crank/Handle", "StageParent/CarGenerator(Clone)");
        Assert.True(generator.isCharged);
        Host.RunSeconds(1f);

        Assert.True(Get<MiniCar>("StageParent/Car(Clone)").IsPowerOn);
        Assert.Equal(2, Host.Roots().Count(go => go.name == "Spark(Clone)"));
    }

    [Fact]
    public void TheLampLightsTheDarkStageUntilUnplugged()
    {
        StartAt(3);
        PowerByGenerator("Lamp");
        Host.RunSeconds(1f);
        // Once powered, the lamp shows its light and socket light and hides the dark cover;
        // unplugging reverses this at once, with no stepping.
        Assert.True(Find("StageParent/Lamp(Clone)/Light").activeSelf && Find("StageParent/Lamp(Clone)/SocketLight").activeSelf);
        Assert.False(Find("StageParent/Lamp(Clone)/Dark").activeSelf);

        Unplug("StageParent/LampGenerator(Clone)/PlugLamp(Clone)");
        Assert.False(Find("StageParent/Lamp(Clone)/Light").activeSelf);
        Assert.True(Find("StageParent/Lamp(Clone)/Dark").activeSelf);
    }

    [Fact]
    public void APlugPulledBeforeTheEnergyArrivesLeavesItsNeverLitLampOffAndComesAway()
    {
        StartAt(3);
        // The plug is pulled right after it goes in, before any time passes, so the lamp never
        // lights and the plug ends up more than 1 unit from the generator.
        PowerByGenerator("Lamp");
        Unplug("StageParent/LampGenerator(Clone)/PlugLamp(Clone)");
        Host.RunSeconds(2f);

        Assert.False(Get<LightBulb>("StageParent/Lamp(Clone)").IsPowerOn);
        Assert.True(Find("StageParent/Lamp(Clone)/Dark").activeSelf);
        Assert.True(Vector3.Distance(Position("StageParent/PlugLamp(Clone)"), Position("StageParent/LampGenerator(Clone)")) > 1f);
    }

    [Fact]
    public void TheMiniCarDrivesToItsEndTurnsAndComesBackUntilUnplugged()
    {
        StartAt(3);
        PowerByGenerator("Car");
        var car = Find("StageParent/Car(Clone)").transform;
        // Steps one frame at a time, 60 steps per requested second, folding the car's x into a
        // running max or min; for example Reach(3f, Mathf.Max) takes 180 steps.
        float Reach(float seconds, System.Func<float, float, float> pick)
        {
            float x = car.position.x;
            for (int i = 0; i < seconds * 60; i++, Host.Step())
                x = pick(x, car.position.x);
            return x;
        }
        // The car drives out to x 4.5, turns to face −x, and comes back as far as x 0.5; after the
        // unplug it stays there.
        Assert.Equal(4.5f, Reach(3f, Mathf.Max), 2);
        Assert.Equal(-1f, car.forward.x, 2);
        Assert.Equal(0.5f, Reach(2f, Mathf.Min), 2);

        Unplug("StageParent/CarGenerator(Clone)/PlugCar(Clone)");
        Host.RunSeconds(5f);
        Assert.Equal(0.5f, Position("StageParent/Car(Clone)").x, 2);
    }

    [Fact]
    public void TheMagnetPullsTheBodyUnderItStraightUpAndDropsItWhenUnplugged()
    {
        StartAt(4);
        // The magnet lifts the iron to (-3, 2, 19), and unplugging lets it fall back to rest at y
        // 0.25.
        Drag("StageParent/PlugMagnet(Clone)", "StageParent/SocketMagnet(Clone)");
        Host.RunSeconds(1f);
        Assert.Equal(0f, Vector3.Distance(new Vector3(-3f, 2f, 19f), Position("StageParent/Iron(Clone)")), 2);

        Unplug("StageParent/PlugMagnet(Clone)");
        Host.RunSeconds(1f);
        Assert.Equal(0.25f, Position("StageParent/Iron(Clone)").y, 2);
    }

    [Fact]
    public void TheCoinMagnetPullsTheCoinsItFacesAndHoldsThem()
    {
        StartAt(4);
        Drag("StageParent/PlugCoinMagnet(Clone)", "StageParent/SocketCoinMagnet(Clone)");
        Host.RunSeconds(1f);

        // Every magnet coin ends between z 21 and 22.3 and is made kinematic, so it stays held,
        // while the iron body stays at x −3.
        foreach (var coin in Object.FindObjectsOfType<StageObject>().Where(o => o.name == "MagnetCoin(Clone)"))
        {
            Assert.InRange(coin.transform.position.z, 21f, 22.3f);
            Assert.True(coin.GetComponent<Rigidbody>().isKinematic);
        }
        Assert.Equal(-3f, Position("StageParent/Iron(Clone)").x, 2);
    }

    [Fact]
    public void AMagnetBlockIsFreeOnlyWhileADraggedThingStaysOnIt()
    {
        StartAt(4);
        // The block starts fixed: not movable and kinematic. Putting the plug on the block frees
        // it within 0.5 s, and moving the plug away fixes it again.
        var block = Get<MagnetBlock>("StageParent/Block(Clone)");
        Assert.False(block.IsMovable);
        Assert.True(block.GetComponent<Rigidbody>().isKinematic);

        var plug = Find("StageParent/PlugMagnet(Clone)").transform;
        plug.position = new Vector3(0f, 1.3f, 17f);
        Host.RunSeconds(0.5f);
        Assert.True(block.IsMovable);
        Assert.False(block.GetComponent<Rigidbody>().isKinematic);

        plug.position = new Vector3(-4f, 0.25f, 10f);
        Host.RunSeconds(0.2f);
        Assert.False(block.IsMovable);
    }

    [Fact]
    public void TheDoorWingsSwapPlacesWhenPoweredAndGoBackWhenUnplugged()
    {
        StartAt(5);
        var door = Get<AutomaticDoor>("StageParent/Door(Clone)");
        // The close collision turns off as soon as the plug is in; after 1.6 s the wings have
        // swapped local x (left 1.5, right −0.5), and the collision is on again.
        Drag("StageParent/PlugDoor(Clone)", "StageParent/SocketDoor(Clone)");
        Assert.False(Get<Collider>("StageParent/Door(Clone)/CloseCollision").enabled);
        Host.RunSeconds(1.6f);
        Assert.Equal(1.5f, Find("StageParent/Door(Clone)/Left").transform.localPosition.x, 3);
        Assert.Equal(-0.5f, Find("StageParent/Door(Clone)/Right").transform.localPosition.x, 3);
        Assert.True(Get<Collider>("StageParent/Door(Clone)/CloseCollision").enabled && door.IsConnecting);

        // Unplugging swaps the wings back within 0.4 s.
        Unplug("StageParent/PlugDoor(Clone)");
        Host.RunSeconds(0.4f);
        Assert.Equal(-0.5f, Find("StageParent/Door(Clone)/Left").transform.localPosition.x, 3);
        Assert.Equal(1.5f, Find("StageParent/Door(Clone)/Right").transform.localPosition.x, 3);
        Assert.False(door.IsConnecting);

        // An unplug 0.3 s into opening still ends with the wings back in place.
        Drag("StageParent/PlugDoor(Clone)", "StageParent/SocketDoor(Clone)");
        Host.RunSeconds(0.3f);
        Unplug("StageParent/PlugDoor(Clone)");
        Host.RunSeconds(2f);
        Assert.Equal(-0.5f, Find("StageParent/Door(Clone)/Left").transform.localPosition.x, 3);
    }

    [Fact]
    public void ThePoweredArmGrabsThePlayerStretchesAndRetractsWhenSomethingElseHitsIt()
    {
        StartAt(5);
        // The animator's attack flag is set and the animator runs at once; after 5.5 s the arm is
        // stretched to scale 7 and the walker has been carried to x 5, and 2.5 s later the crate
        // is tagged Player and the arm is back at 1.5.
        Drag("StageParent/PlugArm(Clone)", "StageParent/SocketArm(Clone)");
        Assert.True(Get<Animator>("StageParent/Arm(Clone)").GetBool("attack"));
        Assert.NotEqual(0f, Get<Animator>("StageParent/Arm(Clone)").speed);
        Host.RunSeconds(5.5f);
        Assert.Equal(7f, Find("StageParent/Arm(Clone)/Arm").transform.localScale.x, 2);
        Assert.Equal(5f, Position("StageParent/Walker(Clone)").x, 0);

        Host.RunSeconds(2.5f);
        Assert.Equal("Player", Find("StageParent/Crate(Clone)").tag);
        Assert.Equal(1.5f, Find("StageParent/Arm(Clone)/Arm").transform.localScale.x, 2);
    }

    [Fact]
    public void TheFanSmokesAndItsFirstUnplugSendsThePropellerOffAndTheFanAway()
    {
        StartAt(5);
        Drag("StageParent/PlugFan(Clone)", "StageParent/SocketFan(Clone)");
        // Smoke plays while powered. After the first unplug, the propeller is between y 2 and 4 at
        // 2.9 s, the fan is hidden by 3.4 s, and the PlayerPrefs counter records one such event.
        Assert.True(Get<ParticleSystem>("StageParent/Fan(Clone)/Smoke").isPlaying);

        Unplug("StageParent/PlugFan(Clone)");
        Host.RunSeconds(2.9f);
        Assert.InRange(Position("StageParent/Fan(Clone)/Propeller").y, 2f, 4f);
        Host.RunSeconds(0.5f);
        Assert.False(Find("StageParent/Fan(Clone)").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("OnOrOffCount_VentilationTimeUp"));
    }

    [Fact]
    public void TheProjectorScreenComesDownWithItsLightAndGoesBackUp()
    {
        StartAt(5);
        // The light is off until powered; 2 s after plugging in, it is on and the screen has
        // dropped 6.09 from y 7, and 2 s after unplugging both are back.
        var light = Get<MeshRenderer>("StageParent/Screen(Clone)/Light");
        Assert.False(light.enabled);
        Drag("StageParent/PlugScreen(Clone)", "StageParent/SocketScreen(Clone)");
        Host.RunSeconds(2f);
        Assert.True(light.enabled);
        Assert.Equal(7f - 6.09f, Position("StageParent/Screen(Clone)/Screen").y, 1);

        Unplug("StageParent/PlugScreen(Clone)");
        Host.RunSeconds(2f);
        Assert.False(light.enabled);
        Assert.Equal(7f, Position("StageParent/Screen(Clone)/Screen").y, 1);
    }

    [Fact]
    public void ABeamThatHitsNothingGrowsToItsFullLength()
    {
        // Builds a laser by hand: the beam child carries the line, a kinematic Rigidbody and
        // CustomLine, the nozzle is the laser's own transform, and the mask is -1, so every layer
        // is hit.
        var laser = new GameObject("Laser", typeof(MeshRenderer), typeof(Laser)).GetComponent<Laser>();
        var beam = new GameObject("Beam", typeof(LineRenderer), typeof(Rigidbody), typeof(CustomLine));
        beam.transform.SetParent(laser.transform);
        beam.GetComponent<Rigidbody>().isKinematic = true;
        Host.SetField(laser, "line", beam.GetComponent<CustomLine>());
        Host.SetField(laser, "nozzle", laser.transform);
        Host.SetField(laser, "mask", (LayerMask)(-1));
        laser.SetPlug(new GameObject("Plug", typeof(Plug)).GetComponent<Plug>());
        new GameObject("AudioManager", typeof(AudioManager));
        laser.Init();

        laser.OnConnected();
        // Partway through, the beam end is between z 1 and 99; by 1.75 s it has reached its full
        // length of 100 with only two points.
        Host.RunSeconds(0.75f);
        var line = beam.GetComponent<LineRenderer>();
        Assert.InRange(line.GetPosition(1).z, 1f, 99f);
        Host.RunSeconds(1f);
        Assert.Equal(2, line.positionCount);
        Assert.Equal(100f, line.GetPosition(1).z, 1);

        // With colliders placed at z 5 and z −5 on both sides of the nozzle, the reconnected beam
        // ends up with 100 points.
        new GameObject("Mirror", typeof(BoxCollider)).transform.position = new Vector3(0f, 0f, 5f);
        new GameObject("Mirror", typeof(BoxCollider)).transform.position = new Vector3(0f, 0f, -5f);
        laser.OnConnected();
        Host.RunSeconds(3f);
        Assert.Equal(100, line.positionCount);
    }

    [Fact]
    public void AGadgetWhosePlugHasAControllerReportsToItAndHidesThePlugWhileOn()
    {
        // The screen's private panel and light are set by reflection, and its plug gets a
        // PlugController; on connect the screen joins the controller's running objects and the
        // plug is hidden, and on disconnect it leaves and the plug shows again.
        var screen = new GameObject("Screen", typeof(MovieScreenObject)).GetComponent<MovieScreenObject>();
        Host.SetField(screen, "screen", new GameObject("Panel"));
        Host.SetField(screen, "light", new GameObject("Light", typeof(MeshRenderer)));
        var plug = new GameObject("Plug", typeof(Plug)).GetComponent<Plug>();
        plug.controller = new GameObject("Controller", typeof(PlugController)).GetComponent<PlugController>();
        screen.SetPlug(plug);

        screen.OnConnected();
        Assert.Contains(screen, plug.controller.RunningObjects);
        Assert.False(plug.gameObject.activeSelf);

        screen.OnDisconnected();
        Assert.Empty(plug.controller.RunningObjects);
        Assert.True(plug.gameObject.activeSelf);
    }
}
