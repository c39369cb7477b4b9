using UnityEngine;
using Xunit;

public class PhysicsTests
{
    [Fact]
    public void PlayerOnTheGroundJumpsAndInMidAirDoesNot()
    {
        Play.Load("Level1");
        // Ten frames let the player settle on the ground first.
        Play.Input("10");
        float ground = Play.Player.transform.position.y;
        Play.Input("1 Jump");
        Play.Input("15");
        Rigidbody2D body = Play.Get<Rigidbody2D>("Player");
        Assert.True(Play.Player.transform.position.y > ground + 1.5f);
        float rising = body.velocity.y;
        // A mid-air Jump must add nothing, so velocity keeps falling under gravity.
        Play.Input("1 Jump");
        Assert.True(body.velocity.y < rising);
        // A value after = that is not a number throws.
        Assert.Throws<System.ArgumentException>(() => Play.Input("1 Horizontal=abc"));
    }

    [Fact]
    public void ThrownDaggerTakesDaggerDamageFromEnemy()
    {
        Play.Load("Level1");
        Play.Input("1 Fire1");
        Play.Input("150");
        // The zombie starts at 20 health. A hit dagger is not returned, leaving 4.
        Assert.Equal(20 - Play.Player.player_DaggerDamage, Play.Get<EnemyBase>("Zombie").enemy_currentHealth);
        Assert.Equal(4, Play.Player.player_CurrentDaggerAmmo);
    }

    [Fact]
    public void InteractWorksOnlyInsideTheTrigger()
    {
        Play.Load("Level1");
        Play.Player.calculateHealth(-60);
        // Outside the altar trigger Interact does nothing. Inside, it heals 50 and removes the
        // altar.
        Play.Input("1 Interact");
        Assert.Equal(40, Play.Player.player_CurrentHealth);
        Play.Input("150 Horizontal=1");
        Play.Input("1 Interact");
        Assert.Equal(90, Play.Player.player_CurrentHealth);
        Assert.Null(GameObject.Find("Altar"));
    }

    [Fact]
    public void MeleeRayHurtsEnemyWithinRangeOnly()
    {
        Play.Load("Level1");
        // Melee reach lies between 2.8 and 3.2 from a player at x 0.
        Play.Place("Skeleton", 3.2f, 1);
        Play.Input("1 Fire2");
        Assert.Equal(15, Play.Get<EnemyBase>("Skeleton").enemy_currentHealth);
        Play.Input("100");
        Play.Place("Skeleton", 2.8f, 1);
        Play.Input("1 Fire2");
        Assert.Equal(15 - Play.Player.player_MeleeDamage, Play.Get<EnemyBase>("Skeleton").enemy_currentHealth);
    }
}
