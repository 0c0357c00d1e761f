/*
 * Loads level 1, drives the boat through every checkpoint onto the parking area and checks the
 * landing step. Park opens the landing view, and TouchIndicator then waits frame by frame for the
 * moving indicator to reach a set distance from the strip centre before touching the screen at its
 * projected pixel. A touch on the indicator near the centre lands the plane and wins; a touch far
 * from the centre or beside the indicator crashes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LandingTests : GameTest
{
    public LandingTests() : base(1) { }

    static Transform Indicator { get { return Boat.landingStrip.transform.FindChild("LandingIndicator"); } }

    static void Park()
    {
        // The checkpoints are visited in list order for two frames each, because the level counts
        // them only in order.
        foreach (Transform checkpoint in BoatManager.instance.checkpoints.ToArray())
        {
            Boat.transform.position = checkpoint.position + Vector3.up * 0.5f;
            Frames(2);
        }
        // The fifty frames on the parking centre are what every test here relies on for the
        // landing view to be open.
        Boat.transform.position = Find("ParkingAreaCenter").transform.position + Vector3.up * 0.5f;
        Frames(50);
    }

    /// <summary>Waits for the indicator to be that far from the strip centre, then touches the screen
    /// that far beside it.</summary>
    static void TouchIndicator(float fromCentre, float pixelsBeside)
    {
        while (Mathf.Abs(Vector3.Distance(Indicator.position, Boat.landingStripCenter.position) - fromCentre) > 0.1f) Frames(1);
        // The indicator's world position is projected to pixels, so pixelsBeside shifts the touch
        // sideways on the screen, not in the world.
        Vector3 p = Camera.main.WorldToScreenPoint(Indicator.position);
        Run("touch " + (p.x + pixelsBeside) + " " + p.y + " 1");
    }

    [Fact]
    public void ParkedBoatOpensTheLanding()
    {
        Park();
        Assert.True(Gui.landingInfo.activeSelf);
        Assert.False(Gui.panelGame.activeSelf);
        Assert.False(TouchSteering.instance.enabled);
        Assert.Equal(Boat.landingStripCenter, Camera.main.GetComponent<CamSmoothFollow>().target);
    }

    [Fact]
    public void TouchNearTheCentreLandsThePlaneAndWins()
    {
        Park();
        TouchIndicator(0, 0);
        Assert.Equal(13, AirPlaneManager.instance.path.Cast<Vector3>().Count());
        Frames(400);
        Assert.True(Gui.panelSummary.activeSelf);
        Assert.Equal("MISSION 1", Gui.summaryLevelNumber.text);
        Assert.Equal(1, Manager.levelsUnlocked[0][1]);
    }

    /// <summary>
    /// The first row touches the indicator when it is 3.5 units from the strip centre; the second
    /// touches 200 pixels to its right while it is at the centre. Both must crash.
    /// </summary>
    [Theory]
    [InlineData(3.5f, 0)]
    [InlineData(0, 200)]
    public void TouchOnTheIndicatorFarFromTheCentreOrBesideItCrashesThePlane(float fromCentre, float pixelsBeside)
    {
        Park();
        TouchIndicator(fromCentre, pixelsBeside);
        Frames(400);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Null(Find("AirPlane(Clone)"));
        Assert.True(Gui.panelSummaryFailed.activeSelf);
    }
}
