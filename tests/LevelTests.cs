using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests() : base(1) { }

    /// <summary>
    /// The frame at the origin comes first so that the next move onto the building starts a new
    /// contact, which lets two calls in a row count as two hits.
    /// </summary>
    static void HitBuilding()
    {
        Boat.transform.position = new Vector3(0, 0.5f, 0);
        Frames(1);
        Boat.transform.position = Find("Building1").transform.position;
        Frames(1);
    }

    /// <summary>Heading change in degrees over 2 s of full gas from a stop, with any extra touches.</summary>
    static float Turn(params Touch[] extra)
    {
        Boat.Stop();
        float before = Boat.transform.eulerAngles.y;
        for (int i = 0; i < 100; i++)
        {
            // Input.touches is replaced every frame with the gas touch at (200, 600) followed by
            // the extra touches, so a hundred frames make the 2 s named above.
            Input.touches = new[] { new Touch { position = new Vector2(200, 600) } }.Concat(extra).ToArray();
            Frames(1);
        }
        // The difference is wrapped into -180 to 180: from 350 to 10 gives 10 - 350 + 180 = -160,
        // Repeat makes it 200, and minus 180 leaves 20.
        return Mathf.Repeat(Boat.transform.eulerAngles.y - before + 180, 360) - 180;
    }

    static float PropellerStep()
    {
        Transform propeller = Boat.transform.FindChild("Propeller");
        float before = propeller.localRotation.eulerAngles.z;
        Frames(1);
        // Repeat keeps a wrapped step positive, so going from 350 to 10 degrees reads as 20.
        return Mathf.Repeat(propeller.localRotation.eulerAngles.z - before, 360);
    }

    [Fact]
    public void BoatFloatsGoesWithThePedalAndSlowsWithoutInput()
    {
        // A hundred idle frames let the boat settle near the water line before the idle propeller
        // speed is sampled.
        Frames(100);
        Assert.InRange(Boat.transform.position.y, 0.4f, 0.6f);
        float idle = PropellerStep();
        Run("touch 200 600 250");
        Assert.True(Boat.transform.position.z > 5);
        Assert.True(Boat.audio.pitch > 0.6f);
        Assert.True(PropellerStep() > 5 * idle);
        float speed = Boat.currentSpeed;
        // After a hundred frames without input the speed must have dropped below half of what it
        // was.
        Frames(100);
        Assert.True(Boat.currentSpeed < speed / 2);
    }

    [Fact]
    public void WheelButtonsAndTiltEachTurnTheBoat()
    {
        // The touch at (900, 300) works the wheel, which steers with no setting changed; buttons
        // and then tilt are each turned on with the other ways off, and a tilt of -1 turns the
        // boat to negative headings.
        Assert.True(Turn(new Touch { position = new Vector2(900, 300) }) > 5);
        Manager.settings.wheelSteering = false;
        Manager.settings.buttonSteering = true;
        Run("hold TurnRight");
        Assert.True(Turn() > 5);
        Run("release TurnRight");
        Manager.settings.buttonSteering = false;
        Manager.settings.tiltSteering = true;
        Run("tilt -1");
        Assert.True(Turn() < -5);
    }

    [Fact]
    public void CameraButtonsPlaceAndTurnTheCamera()
    {
        CamSmoothFollow follow = Camera.main.GetComponent<CamSmoothFollow>();
        Run("frames 5", "press CameraCenter", "frames 1");
        // The centre view puts the camera 15 units above the boat, and forward.y below -0.99
        // allows about 8 degrees off straight down.
        Assert.Equal(15, Camera.main.transform.position.y - Boat.transform.position.y, 1);
        Assert.True(Camera.main.transform.forward.y < -0.99f);
        Run("press CameraCenter", "press CameraFront", "frames 1");
        Assert.Equal(Find("Front").transform.position, Camera.main.transform.position);
        Run("press CameraFront", "press CameraZoom");
        Assert.Equal(new[] { 5f, 2.5f }, new[] { follow.distance, follow.height });
        float rotation = TouchSteering.instance.cameraRotation;
        // Fifty frames of holding CameraTurnLeft must lower cameraRotation by 90 degrees, which is
        // 1.8 degrees a frame.
        Run("hold CameraTurnLeft", "frames 50", "release CameraTurnLeft");
        Assert.Equal(rotation - 90, TouchSteering.instance.cameraRotation, 1);
        Run("press CameraAuto");
        Boat.transform.rotation = Quaternion.Euler(0, 90, 0);
        Frames(1);
        // In auto mode the wanted angle follows the boat's heading, here 90 once the boat is
        // turned.
        Assert.Equal(Boat.transform.eulerAngles.y, follow.wantedRotationAngle, 1);
    }

    [Fact]
    public void CheckpointsCountOnlyInOrderAndThenOpenTheParking()
    {
        var checkpoints = BoatManager.instance.checkpoints;
        Assert.Equal(new[] { "CP01", "CP02", "CP03" }, checkpoints.Select(c => c.name));
        // Passing the second checkpoint before the first is refused.
        Assert.False(BoatManager.instance.TryToCheckPoint(checkpoints[1]));
        foreach (Transform checkpoint in checkpoints.ToArray())
        {
            Assert.False(BoatManager.instance.canPark);
            Assert.True(checkpoint.gameObject.activeSelf);
            Boat.transform.position = checkpoint.position + Vector3.up * 0.5f;
            Frames(2);
            Assert.False(checkpoint.gameObject.activeSelf);
        }
        Assert.True(BoatManager.instance.canPark);
        Assert.NotNull(Find("ParkingAreaCenter"));
    }

    [Fact]
    public void ParkingShowsAccuracySpeedAndEngineWarningWhileInside()
    {
        // canPark is set by hand so the checkpoints can be skipped.
        BoatManager.instance.canPark = true;
        Boat.transform.position = Find("ParkingArea").transform.position + new Vector3(4, 0.5f, 0);
        Run("touch 200 600 2");
        Assert.True(Gui.progressBar.activeSelf);
        Assert.InRange(int.Parse(Text("parkingAcc").TrimEnd('%')), 45, 50);
        Assert.Matches(@"^Speed: \d+\.\d\d kn/h \( max 2kn/h \)$", Text("parkingSpeedLabel"));
        Assert.True(Gui.parkingEngineWarning.enabled);
        Frames(60);
        Assert.False(Gui.parkingEngineWarning.enabled);
        Assert.False(AirPlaneManager.instance.canLand);
        // Leaving for the origin must hide the progress bar within two frames.
        Boat.transform.position = new Vector3(0, 0.5f, 0);
        Frames(2);
        Assert.False(Gui.progressBar.activeSelf);
    }

    [Fact]
    public void WinSummaryShowsTheRunKeepsTheBestAndUnlocksTheNextLevel()
    {
        // guiTime is in seconds, so 125 shows as 02:05 against a target of 01:00 and earns a
        // single star.
        Timer.instance.guiTime = 125;
        Manager.GameOver(true);
        Assert.True(Gui.panelSummary.activeSelf);
        Assert.Equal(new[] { "MISSION 1", "48", "02:05", "02:05", "01:00" },
            new[] { Gui.summaryLevelNumber, Gui.summaryScore, Gui.summaryTime, Gui.summaryBestTime, Gui.summaryTargetTime }.Select(l => l.text));
        Assert.Equal(new[] { true, false, false }, Gui.summaryStars.Select(s => s.enabled));
        Assert.Equal(1, Manager.levelsUnlocked[0][1]);
        Timer.instance.guiTime = 50;
        Manager.GameOver(true);
        Assert.Equal(new[] { true, true, true }, Gui.summaryStars.Select(s => s.enabled));
        // A worse run at 90 after 50 keeps the best time at 00:50 and the stored stars at 3, while
        // the summary shows two stars for this run.
        Timer.instance.guiTime = 90;
        Manager.GameOver(true);
        Assert.Equal(new[] { "120", "00:50" }, new[] { Gui.summaryScore.text, Gui.summaryBestTime.text });
        Assert.Equal(new[] { true, true, false }, Gui.summaryStars.Select(s => s.enabled));
        Assert.Equal(3, Manager.levelStars[0][0]);
        Run("press NextLevel", "frames 3");
        Assert.Equal("level02", Application.loadedLevelName);
        Assert.Equal("LEVEL 02", Gui.smallLevel.text);
    }

    [Fact]
    public void RetryReloadsTheLevelAndMainMenuCountsTheWonStars()
    {
        Timer.instance.guiTime = 30;
        Manager.GameOver(true);
        Run("press Retry", "frames 3");
        Assert.Equal("level01", Application.loadedLevelName);
        Assert.True(Gui.panelGame.activeSelf);
        Assert.True(Timer.instance.guiTime < 1);
        Manager.GameOver(true);
        Run("press LoadMainMenu", "frames 3");
        Assert.True(Gui.panelChooseRide.activeSelf);
        // The 3/30 label on Boat1 counts the stars stored from the wins at 30 s and below 1 s.
        Assert.Equal("3/30", Find("Boat1").transform.FindChild("Stars").GetComponent<UILabel>().text);
    }

    [Fact]
    public void CrashesShowContinueUntilTheProtectionsRunOutThenTheFailedSummary()
    {
        // The default mode starts with one protection; after two hits the continue panel shows,
        // the game is frozen at timeScale 0 and the label still reads 1.
        HitBuilding();
        HitBuilding();
        Assert.True(Gui.panelContinue.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1", Text("protectionsFromGameModeLabel"));
        Run("press UseContinue");
        Assert.True(Gui.panelGame.activeSelf);
        Assert.Equal(1, Time.timeScale);
        HitBuilding();
        Assert.Equal("0", Text("protectionsFromGameModeLabel"));
        // With no protections left, UseContinue only logs and leaves the continue panel up.
        Run("press UseContinue");
        Assert.Contains("protection not bought", log.ToString());
        Assert.True(Gui.panelContinue.activeSelf);
        // A stored best of 125 s must come out as 02:05 on the failed summary, which follows 101
        // frames of fail splash.
        Manager.levelTimes[0][0] = 125;
        Run("press CancelContinue");
        Assert.True(Gui.failSplash.activeSelf);
        Frames(101);
        Assert.True(Gui.panelSummaryFailed.activeSelf);
        Assert.Equal("02:05", Gui.summaryFailedBestTime.text);
    }

    [Fact]
    public void ProtectionsComeFromTheModeAndBabyModeNeverEndsTheRun()
    {
        var expected = new[] { 1, 3, 5, -1 };
        // Modes 0 to 3 give 1, 3, 5 and -1 protections; Load does not run a frame, so the
        // Frames(1) below starts the last loaded level.
        for (int mode = 0; mode < 4; mode++)
        {
            Manager.selectedMode = (GameManager.GameModes)mode;
            Engine.Load(1);
            Assert.Equal(expected[mode], Manager.crashProtectionsFromMode);
        }
        Frames(1);
        HitBuilding();
        HitBuilding();
        HitBuilding();
        // In the last mode three hits bring up no continue panel and time keeps running.
        Assert.False(Gui.panelContinue.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CrocodilePatrolsChasesANearBoatAndBites()
    {
        Transform crocodile = Find("Crocodile").transform;
        Vector3 start = crocodile.position;
        Frames(50);
        Assert.True(Vector3.Distance(start, crocodile.position) > 2);
        // The boat is placed seven units beside the crocodile on the water line and given 150
        // frames to be chased and bitten.
        Boat.transform.position = new Vector3(crocodile.position.x + 7, 0.5f, crocodile.position.z);
        Frames(150);
        Assert.True(Gui.panelContinue.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Run("press Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Gui.panelPause.activeSelf);
        Run("press Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Gui.panelGame.activeSelf);
    }

    [Fact]
    public void HudStandsBeforeTheCameraAndLeftHandedPlayMirrorsItAndThePedal()
    {
        Transform wheel = Find("HudWheel").transform;
        Vector3 screen = Camera.main.WorldToScreenPoint(wheel.position);
        // The wheel must sit one unit in front of the camera on the right half of the screen;
        // left-handed play moves it to the left half and the pedal to a touch at x 800.
        Assert.Equal(1, screen.z, 1);
        Assert.True(screen.x > Screen.width / 2);
        Run("press Pause", "press EnterSettings", "press LeftHanded", "press LeaveSettings", "press Resume");
        Assert.True(Camera.main.WorldToScreenPoint(wheel.position).x < Screen.width / 2);
        Run("touch 800 600 10");
        Assert.True(TouchSteering.instance.gasValue > 0);
    }

    [Fact]
    public void GameOverCameraCirclesItsTarget()
    {
        // The boat is moved 200 units along z and given 50 frames so the camera has caught up
        // before GameOver; the camera must then stay within 2 units of the boat's x while it
        // circles.
        Boat.transform.position = new Vector3(0, 0.5f, 200);
        Frames(50);
        Camera.main.GetComponent<CamSmoothFollow>().GameOver();
        Frames(100);
        Assert.InRange(Camera.main.transform.position.x - Boat.transform.position.x, -2, 2);
    }
}
