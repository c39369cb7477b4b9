using UnityEngine;
using Xunit;

public class MendTests
{
    [Fact]
    public void DoorCannotBeUsedAgainUntilItsCooldownHasPassed()
    {
        Play.Load("Level1");
        Play.Place("Player", 85, 1.31f);
        // The door moves the player between 85 and 95. A third use 5 frames later is ignored.
        Play.Input("5");
        Play.Input("1 Interact");
        Assert.Equal(95, Play.Player.transform.position.x);
        Play.Input("5");
        Play.Input("1 Interact");
        Assert.Equal(85, Play.Player.transform.position.x);
        Play.Input("5");
        Play.Input("1 Interact");
        Assert.Equal(85, Play.Player.transform.position.x);
        // After 50 frames the player leaves and re-enters the trigger before Interact works again.
        Play.Input("50");
        Play.Input("15 Horizontal=-1");
        Play.Input("15 Horizontal=1");
        Play.Input("1 Interact");
        Assert.Equal(95, Play.Player.transform.position.x);
    }

    [Theory]
    [InlineData(24, -1, 95)]
    [InlineData(24, 1, 100)]
    [InlineData(16, 1, 95)]
    [InlineData(16, -1, 100)]
    public void StageThreeEyeBeamHitsOnlyAPlayerWhoFacesTheMummy(float x, int facing, int health)
    {
        Play.Load("Boss");
        Play.Get<MummyController>("Mummy").currentStage = MummyController.stages.stage3;
        Play.Place("Player", x, 1.31f);
        Play.Input("1 Horizontal=" + facing);
        Play.Input("140");
        Assert.Equal(health, Play.Player.player_CurrentHealth);
    }
}
