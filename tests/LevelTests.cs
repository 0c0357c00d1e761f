using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests() : base(1) { }

    static void HitBuilding()
    {
        Boat.transform.position = Find("Building1").transform.position;
        Frames(1);
        Boat.transform.position = new Vector3(0, 0.5f, 0);
        Frames(1);
    }

    [Fact]
    public void TwoBuildingHitsShowContinueAndUseContinueSpendsTheModesProtection()
    {
        HitBuilding();
        HitBuilding();
        Assert.True(Gui.panelContinue.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1", Text("protectionsFromGameModeLabel"));
        Run("press UseContinue");
        Assert.True(Gui.panelGame.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Manager.crashProtectionsFromMode);
    }

    [Fact]
    public void WinSummaryShowsTheStarsOfEachWinAndTimesAsMinutesAndSeconds()
    {
        Timer.instance.guiTime = 125;
        Manager.GameOver(true);
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(Gui.summaryStars, s => s.enabled));
        Assert.Equal("02:05", Gui.summaryBestTime.text);
        Timer.instance.guiTime = 50;
        Manager.GameOver(true);
        Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(Gui.summaryStars, s => s.enabled));
        Assert.Equal("00:50", Gui.summaryBestTime.text);
    }

    [Fact]
    public void FailedSummaryShowsTheBestTimeAsMinutesAndSeconds()
    {
        Manager.levelTimes[0][0] = 125;
        Manager.GameOver(false);
        Frames(101);
        Assert.True(Gui.panelSummaryFailed.activeSelf);
        Assert.Equal("02:05", Gui.summaryFailedBestTime.text);
    }

    [Fact]
    public void GameOverCameraCirclesItsTarget()
    {
        Boat.transform.position = new Vector3(0, 0.5f, 200);
        Frames(50);
        Camera.main.GetComponent<CamSmoothFollow>().GameOver();
        Frames(100);
        Assert.InRange(Camera.main.transform.position.x - Boat.transform.position.x, -2, 2);
    }
}
