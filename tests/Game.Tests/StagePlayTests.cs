/*
 * Covers the core stage loop: plugging into sockets, unplugging, clearing, game over and retry,
 * skipping, coins, the tutorial hand, skin dressing, moving obstacles, socket choice, the clear
 * point gauge and the rope generator. StageText shows the saved level plus one, so level 1 reads
 * "2". The RopeGenerator fact uses a small local mesh generator in place of a real one, so it
 * needs no stage.
 */
using StandIn;
using UnityEngine;
using WelnoLio.RopeGenerator;
using WelnoLio.RopeGenerator.MeshGenerator;
using Xunit;

public class StagePlayTests : SceneTest
{
    /// <summary>
    /// PlugA is looked up again on every access, so it always finds the plug of the stage currently
    /// built.
    /// </summary>
    private static Plug PlugA => Get<Plug>("StageParent/PlugA(Clone)");

    private static string StageText => Text("Canvas/InGamePanel/StageText");

    [Fact]
    public void DraggingAPlugOntoASocketPowersItsGadget()
    {
        Start(3f);
        var gadget = Find("StageParent/GadgetA(Clone)").GetComponent<NoBatteryObject>();
        int connected = 0;
        PlugA.OnConnected += () => connected++;

        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");

        // After the drag, the plug's socket is SocketA, the gadget is powered and connected, and
        // OnConnected has fired exactly once.
        Assert.Same(Find("StageParent/SocketA(Clone)").GetComponent<PlugSocket>(), PlugA.ConnectingSocket);
        Assert.True(gadget.IsPowerOn && gadget.IsConnecting);
        Assert.Equal(1, connected);
    }

    [Fact]
    public void APlugWithoutAGadgetStillGoesIn()
    {
        Start(3f);
        // The plug is detached from its gadget, yet the socket must still report a connection.
        PlugA.SetObject(null);
        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");
        Assert.True(Get<PlugSocket>("StageParent/SocketA(Clone)").IsConnecting);
    }

    [Fact]
    public void APlugWhosePinFallsOnASocketSnapsItsAnchorOntoIt()
    {
        Start(3f);
        var socket = Get<PlugSocket>("StageParent/SocketA(Clone)");
        var plug = PlugA;
        // The plug is moved under a plain holder, placed just above the socket at (1, 1.05, 13.2),
        // made non-kinematic so it falls, and given the socket as an overlap. Within a second it
        // is seated, with its Anchor on the socket to two decimals.
        plug.transform.SetParent(new GameObject("Holder").transform);
        plug.transform.position = new Vector3(1f, 1.05f, 13.2f);
        plug.Body.isKinematic = false;
        plug.OverlapSocketList.Add(socket);
        Host.RunSeconds(1f);
        Assert.Same(socket, plug.ConnectingSocket);
        Assert.Equal(0f, Vector3.Distance(socket.transform.position, plug.Anchor.position), 2);
    }

    [Fact]
    public void PullingAPlugAwayUnplugsItAndItStaysOutWhereNoSocketIs()
    {
        Start(3f);
        var gadget = Find("StageParent/GadgetA(Clone)").GetComponent<NoBatteryObject>();
        var socket = Find("StageParent/SocketA(Clone)").GetComponent<PlugSocket>();
        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");

        // Dragged to a screen point with no socket, the plug comes out, the socket and gadget turn
        // off, and it settles at a height of 0.2 to 0.3.
        Drag("StageParent/PlugA(Clone)", new Vector2(Screen.width / 2f, 300f));
        Host.RunSeconds(1f);

        Assert.Null(PlugA.ConnectingSocket);
        Assert.False(socket.IsConnecting);
        Assert.False(gadget.IsPowerOn || gadget.IsConnecting);
        Assert.InRange(PlugA.transform.position.y, 0.2f, 0.3f);
    }

    [Fact]
    public void PoweringEveryGadgetClearsTheStageRaisesTheLevelAndFillsTheGauge()
    {
        Start(3f);
        // One step after both gadgets are powered, the stage is cleared, the saved level becomes 1
        // and 30 points are saved. Five seconds later the next stage shows "2" with 30 points on
        // the gauge.
        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");
        Drag("StageParent/PlugB(Clone)", "StageParent/SocketB(Clone)");
        Host.Step();

        Assert.Equal(GameState.StageClear, GamePlayManager.Instance.State);
        Assert.Equal(1, Saved.StageLevel);
        Assert.Equal(30, Saved.StageClearPoint);

        Host.RunSeconds(5f);
        Assert.Equal("2", StageText);
        Assert.Equal("30", Text("Canvas/InGamePanel/ClearPointGauge/Container/Point"));
        Assert.True(PlugA.IsRendererd);
        Assert.True(Find("StageParent/SocketA(Clone)").transform.position.z > Camera.main.transform.position.z);
    }

    [Fact]
    public void TheMouseEatingItsMeatEndsTheStageAndRetryBuildsItAgain()
    {
        // On stage 2, powering the gadget makes the mouse eat its meat and ends the stage without
        // raising the saved level. Retry rebuilds the same level, which displays "3".
        StartAt(2);

        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");
        Host.RunSeconds(0.2f);

        Assert.Equal(GameState.GameOver, GamePlayManager.Instance.State);
        Assert.True(Find("Canvas/GameOverPanel").activeSelf);
        Assert.Equal(2, Saved.StageLevel);

        Tap("Canvas/GameOverPanel/RetryButton");
        Host.RunSeconds(3f);
        Assert.Equal("3", StageText);
        Assert.Equal(GameState.InGame, GamePlayManager.Instance.State);
        Assert.False(Find("Canvas/GameOverPanel").activeSelf);
    }

    [Fact]
    public void TheSkipButtonSavesTheNextLevelAndBuildsIt()
    {
        Start(3f);

        // Skip saves level 1 at once, but the next stage only shows "2" after it is built.
        Tap("Canvas/InGamePanel/SkipButton");

        Assert.Equal(1, Saved.StageLevel);
        Host.RunSeconds(3f);
        Assert.Equal("2", StageText);
    }

    [Fact]
    public void APickedUpCoinRaisesTheSavedCoinsAndTheLabels()
    {
        // Picking up the coin takes the saved total from 4 to 5, shows 1 for this stage and 5 in
        // total, in the same step as the drag.
        Save("{\"Coin\":4}");
        Start(3f);

        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");
        Host.Step();

        Assert.True(Find("StageParent/Coin(Clone)").GetComponent<StageObjectCoin>().IsGet);
        Assert.Equal(5, Saved.Coin);
        Assert.Equal("1", Text("Canvas/InGamePanel/CoinText"));
        Assert.Equal("5", Text("Canvas/InGamePanel/TotalCoinText"));
    }

    [Fact]
    public void TheTutorialHandMovesUntilThePlayerPlugsInThenHides()
    {
        // The hand must have moved within half a second and be hidden as soon as a plug goes in.
        StartAt(1);
        var hand = Find("Canvas/InGamePanel/TutorialHand");
        var before = hand.transform.position;
        Host.RunSeconds(0.5f);

        Assert.True(hand.activeSelf);
        Assert.NotEqual(before, hand.transform.position);

        Drag("StageParent/PlugA(Clone)", "StageParent/SocketA(Clone)");
        Assert.False(hand.activeSelf);
    }

    [Fact]
    public void TheSavedSkinDressesTheBallThePhoneAndTheBackground()
    {
        // The saved skin info selects the BallNormal ball material, the PhonePink gadget material
        // and background skin 1.
        Save("{\"CurrentSkinInfo\":{\"Item1\":4,\"Item2\":true,\"Item5\":1}}");
        Start(3f);

        Assert.Equal("BallNormal", Find("Ball").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal("PhonePink", Find("StageParent/GadgetA(Clone)").GetComponent<Renderer>().sharedMaterial.name);
        Assert.NotNull(Find("Background/BackgroundSkin1(Clone)"));
    }

    [Fact]
    public void ObstaclesMoveBackAndForth()
    {
        Start(3f);
        var obstacle = Find("StageParent/Model1-1-5/Obstacle0").transform;
        var movable = Find("StageParent/Model1-1-1").transform;
        float x0 = obstacle.position.x;

        Host.RunSeconds(1.5f);
        // The obstacle moves 0.5 to 3 units right by 1.5 seconds and is back within 0.5 of its
        // start by 4.5 seconds, while Model1-1-1 stays at z 12.
        Assert.InRange(obstacle.position.x - x0, 0.5f, 3f);
        Host.RunSeconds(3f);
        Assert.InRange(obstacle.position.x - x0, -3f, 0.5f);
        Assert.Equal(12f, movable.position.z, 3);
    }

    [Fact]
    public void AReleasedPlugGoesIntoTheNearestFreeSocketItOverlaps()
    {
        Start(3f);
        var plug = PlugA;
        var far = Find("StageParent/SocketB(Clone)").GetComponent<PlugSocket>();
        var near = Find("StageParent/SocketA(Clone)").GetComponent<PlugSocket>();
        // Of the overlapped sockets the nearer is chosen; once PlugB occupies it, the farther free
        // one is chosen; and a plug still moving gets none.
        plug.OverlapSocketList.AddRange(new[] { far, near });
        Assert.Same(near, plug.GetNearSocket());

        Find("StageParent/PlugB(Clone)").GetComponent<Plug>().PlugIn(near);
        Assert.Same(far, plug.GetNearSocket());

        plug.Body.velocity = Vector3.one;
        Assert.Null(plug.GetNearSocket());
    }

    [Fact]
    public void AStageIsClearedWhenEveryGadgetIsPoweredAndOverWhenTheMouseAteMeat()
    {
        Start(3f);
        var stage = Object.FindObjectOfType<StageGenerator>().CurrentStage;
        Drag("StageParent/PlugB(Clone)", "StageParent/SocketB(Clone)");
        Assert.False(stage.IsClear());

        // Powering only PlugB does not clear the stage, while eating the meat alone makes it game
        // over. On a coin stage, clearing also needs the coin.
        StageManager.Current.OnEatMeat();
        Assert.True(stage.IsGameOver());

        stage.IsCoinStage = true;
        Assert.False(stage.IsClear());
        Find("StageParent/Coin(Clone)").GetComponent<StageObjectCoin>().GetCoin();
        Assert.True(stage.IsClear());
    }

    [Fact]
    public void TheGaugeFiresItsFullEventAt100AndKeepsTheRest()
    {
        Save("{\"StageClearPoint\":80}");
        Start(3f);
        var gauge = Object.FindObjectOfType<StageClearPointGauge>();
        int full = 0;
        gauge.OnFullPointEvent += () => full++;

        // 80 + 10 = 90 fires nothing. 90 + 30 = 120 wraps to 20 and fires the full event once
        // within 1.5 seconds, leaving the gauge available.
        gauge.AddPoint(10);
        Assert.Equal(90, gauge.CurrentPoint);
        Host.RunSeconds(2f);
        Assert.Equal(0, full);

        gauge.AddPoint(30);
        Assert.Equal(20, gauge.CurrentPoint);
        Host.RunSeconds(1.5f);
        Assert.Equal(1, full);
        Assert.True(gauge.IsAvailable);
        // Filled, the gauge shows its full image without the tip.
        const string container = "Canvas/InGamePanel/ClearPointGauge/Container/";
        Assert.True(Shown(container + "GaugeFull") && !Shown(container + "Tip"));
    }

    /// <summary>
    /// Returns a mesh named after the bone count, so the test can tell which mesh the renderer
    /// received.
    /// </summary>
    private class TubeMesh : IRopeMeshGenerator
    {
        public Result Create(float radius, float length, int boneCount, bool restrictFirstBone) =>
            new Result(new Mesh { name = $"Tube{boneCount}" }, new[] { new Material { name = "Rope" } });
    }

    [Fact]
    public void TheRopeGeneratorBuildsAJointedChainOfBones()
    {
        var parent = new GameObject("Rope");
        var generator = new RopeGenerator(new TubeMesh(), parent)
        {
            Length = 4f, ColliderRadius = 0.1f, BoneCount = 4, MassOfBone = 0.5f, JointAngleLimit = 30, RotateAngleLimit = 10,
            AngularDriveSpringStart = 100f, AngularDriveSpringStop = 10f, RestrictFirstBone = true,
        };

        // Four bones over a length of 4 are 1 apart, putting the last at z 3, and each capsule is
        // 1 high. The first bone is kinematic, each joint hangs on the previous bone, and the last
        // bone's drive spring is the stop value 10 rather than the start value 100. A zero length
        // is rejected.
        var bones = generator.MakeOne();

        Assert.Equal(4, bones.Length);
        Assert.Equal(new Vector3(0f, 0f, 3f), bones[3].transform.position);
        Assert.True(bones[0].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1f, bones[2].GetComponent<CapsuleCollider>().height);
        var joint = bones[3].GetComponent<ConfigurableJoint>();
        Assert.Same(bones[2].GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal((30f, 10f, 10f), (joint.angularYLimit.limit, joint.highAngularXLimit.limit, joint.angularXDrive.positionSpring));
        Assert.Equal("Tube4", parent.GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
        Assert.Throws<System.ArgumentOutOfRangeException>(() => generator.Length = 0f);
    }
}
