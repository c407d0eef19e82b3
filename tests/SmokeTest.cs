using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
    [Fact]
    public void RaceEndsOnStandings()
    {
        StartGame();
        Assert.IsType<GUIMainMenuFrame>(Frame);
        OpenLevel();
        var ride = RaceToFinish();
        Assert.IsType<GUIFinishFrame>(Frame);
        Assert.Equal(1, ride.GetLocalPlayer().finishPosition);
    }
}
