/*
 * Runs the game scene through Start and checks what a fresh save produces: the generator's first
 * stage, the stage label, the camera position, which stage models are active, the ball material
 * and the background skin. It also checks the private stage-table lookup, which it reaches by
 * reflection.
 */
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageStartTests : SceneTest
{
    [Fact]
    public void NewSaveBuildsStageOneAndMovesTheCamera()
    {
        Start(3f);

        var generator = Object.FindObjectOfType<StageGenerator>();
        Assert.Equal(1, generator.CurrentStage.DataIndex);
        Assert.Equal("1", Find("Canvas/InGamePanel/StageText").GetComponent<Text>().text);
        Assert.Equal(new Vector3(0f, 15f, 3f), Camera.main.transform.position);
        Assert.True(Find("StageParent/Model1-0-5").activeSelf);
        Assert.False(Find("StageParent/Model1-0-2").activeSelf);
        Assert.Equal("BallPlastic", Find("Ball").GetComponent<Renderer>().sharedMaterial.name);
        Assert.NotNull(Find("Background/BackgroundSkin0(Clone)"));
    }

    [Fact]
    public void StageTableGivesTheLevelsPlaceOrMinusOne()
    {
        Start(0f);
        var generator = Object.FindObjectOfType<StageGenerator>();
        // The lookup is private, so reflection fetches it. Invoke returns a boxed int, which
        // Assert.Equal compares with the int literals.
        var lookup = typeof(StageGenerator).GetMethod("GetStageDataIndexByStageTable", BindingFlags.NonPublic | BindingFlags.Instance);

        // The table is read as dash-separated levels. Level 7 is the third entry, so its
        // zero-based place is 2. Level 4 is absent, so the result is -1.
        Assert.Equal(2, lookup.Invoke(generator, new object[] { 7, "3-5-7" }));
        Assert.Equal(-1, lookup.Invoke(generator, new object[] { 4, "3-5-7" }));
        // Level 2 gives -1 although the entry 12 contains the digit 2, so entries must match
        // whole.
        Assert.Equal(-1, lookup.Invoke(generator, new object[] { 2, "1-12" }));
    }
}
