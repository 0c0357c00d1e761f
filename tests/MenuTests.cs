/*
 * Tests for the game's menus, driven through the GameTest base class. Each test feeds press and
 * frame commands to Run, then checks which GUI panel is active, the labels shown, and Manager
 * state such as the selected boat, mode, settings and unlocked levels. Purchase paths are
 * exercised without payment, so they must leave nothing granted. The last test calls the shop's
 * ConsumeProduct directly to check what a completed unlock purchase grants.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Pads the tile number to two digits, so tile 2 looks up "Level02". Returns whether its
    /// "Info/Lock" child object is active, meaning the lock overlay is showing.
    /// </summary>
    static bool Locked(int tile) { return Find("Level" + tile.ToString("00")).transform.FindChild("Info/Lock").gameObject.activeSelf; }

    [Fact]
    public void StartShowsChooseRideWithEachBoatsStars()
    {
        Assert.True(Gui.panelChooseRide.activeSelf);
        // At the start, every one of the three boats shows zero of thirty stars.
        foreach (string boat in new[] { "Boat1", "Boat2", "Boat3" })
            Assert.Equal("0/30", Find(boat).transform.FindChild("Stars").GetComponent<UILabel>().text);
    }

    [Fact]
    public void FirstBoatChoiceOpensTheSteeringSetupThenTheModePanel()
    {
        Run("press Boat1");
        Assert.True(Gui.panelSteerSetting.activeSelf);
        // After the first boat choice, the "setSteering" preference is stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("setSteering"));
        Run("press EnterChooseMode");
        Assert.True(Gui.panelChooseMode.activeSelf);
        // Choosing a boat again skips steering setup and goes straight to the mode panel; Boat2
        // maps to selectedCar 1.
        Run("press EnterChooseRide", "press Boat2");
        Assert.True(Gui.panelChooseMode.activeSelf);
        Assert.Equal(1, Manager.selectedCar);
    }

    [Fact]
    public void SteeringSettingsAreExclusiveAndMusicMutes()
    {
        Run("press EnterSettings", "press Buttons");
        Assert.True(Manager.settings.buttonSteering);
        // Choosing one steering type clears the other two, in both the settings and the sprites.
        Assert.False(Manager.settings.wheelSteering || Manager.settings.tiltSteering);
        Assert.True(Find("Buttons").GetComponentInChildren<UISprite>().enabled);
        Assert.False(Find("Wheel").GetComponentInChildren<UISprite>().enabled || Find("Tilt").GetComponentInChildren<UISprite>().enabled);
        Run("press Music");
        Assert.True(Manager.audio.mute);
        Run("press LeaveSettings");
        Assert.True(Gui.panelChooseRide.activeSelf);
    }

    [Fact]
    public void FreeModeOpensTheLevelsAndALockedModeStaysLockedUnpaid()
    {
        Run("press Boat1", "press EnterChooseMode", "press ModeFun");
        // An unbought mode only logs "not bought"; the selected mode stays normal and the panel
        // does not change.
        Assert.Contains("not bought", log.ToString());
        Assert.Equal(GameManager.GameModes.normal, Manager.selectedMode);
        Assert.False(Manager.IsModeUnlocked(GameManager.GameModes.fun));
        Assert.True(Gui.panelChooseMode.activeSelf);
        Run("press ModeNormal");
        Assert.True(Gui.panelLevels.activeSelf);
        Run("press BackFromLevels");
        Assert.True(Gui.panelChooseMode.activeSelf);
    }

    [Fact]
    public void LevelSelectionOpensTheFirstLevelAndKeepsTheOthersLocked()
    {
        Run("press Boat1", "press EnterChooseMode", "press ModeNormal");
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.Equal("0", Find("Level01").transform.FindChild("Info/Label - score").GetComponent<UILabel>().text);
        Run("press Level02");
        Assert.True(Gui.panelLevels.activeSelf);
        // levelsUnlocked is indexed by boat and then by level from zero, so Level02 of boat 0 is
        // [0][1]; 0 means it is still locked.
        Assert.Equal(0, Manager.levelsUnlocked[0][1]);
        // The level loads in two steps: "loading" after one frame, then "level01" two frames
        // later.
        Run("press Level01", "frames 1");
        Assert.Equal("loading", Application.loadedLevelName);
        Run("frames 2");
        Assert.Equal("level01", Application.loadedLevelName);
        Assert.Equal("LEVEL 01", Gui.bigLevel.text);
        Assert.True(Gui.bigLevel.gameObject.activeInHierarchy);
        // After 121 more frames the big level banner is hidden, and the small label keeps the same
        // text.
        Run("frames 121");
        Assert.False(Gui.bigLevel.gameObject.activeInHierarchy);
        Assert.Equal("LEVEL 01", Gui.smallLevel.text);
    }

    [Fact]
    public void ShopGrantsNothingUnpaidAndReturnsToItsMenu()
    {
        Run("press EnterShop", "press BuyUnlockLevel", "press BuyProtection", "press BuyModeFun", "press BuyModeKids", "press BuyModeBaby", "press RestorePruchases");
        Assert.Equal(0, Manager.levelsUnlocked[0][1]);
        Assert.False(Manager.crashProtectionBought);
        Assert.False(Manager.IsModeUnlocked(GameManager.GameModes.baby));
        Run("press LeaveShop");
        Assert.True(Gui.panelChooseRide.activeSelf);
        Run("press ShowMoreGames");
        Assert.Contains("ad for FreeGames requested", log.ToString());
    }

    [Fact]
    public void ShopUnlockGrantsTheFirstLockedLevelOfTheBoat()
    {
        Manager.selectedCar = 2;
        ShopController.instance.ConsumeProduct(PluginsConfiguration.ShopItems.unlockLevel);
        // Boat 2 starts as {1,0,0}, and the unlock sets index 1, its first locked level, giving
        // {1,1,0}; boat 0 is left unchanged.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Manager.levelsUnlocked[2][0], Manager.levelsUnlocked[2][1], Manager.levelsUnlocked[2][2] });
        Assert.Equal(0, Manager.levelsUnlocked[0][1]);
    }
}
