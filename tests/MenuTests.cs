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
}
