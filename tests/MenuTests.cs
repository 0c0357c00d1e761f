using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsChooseRideWithEachBoatsStars()
    {
        Assert.True(Gui.panelChooseRide.activeSelf);
        foreach (string boat in new[] { "Boat1", "Boat2", "Boat3" })
            Assert.Equal("0/30", Find(boat).transform.FindChild("Stars").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ChooseModeShowsTheModePanelOnceSteeringIsSet()
    {
        Run("press Boat1", "press EnterChooseMode");
        Assert.True(Gui.panelChooseMode.activeSelf);
        Run("press ModeNormal", "press BackFromLevels");
        Assert.True(Gui.panelChooseMode.activeSelf);
        Assert.False(Gui.panelLevels.activeSelf);
    }
}
