using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of JOBS.md, through the example's scenes and input, then the rules they rest on.
public class JobTests
{
    /// <summary>
    /// The Ability press, 25 frames of flight and 130 more frames outlast the bat time. By then the
    /// cooldown slider has only just begun to refill.
    /// </summary>
    [Fact]
    public void BatFliesForItsTimeThenCoolsDownAndAbilityDoesNothingMeanwhile()
    {
        Play.Load("Level1");
        Play.Input("1 Ability");
        Assert.True(Play.Player.getIsTransformed());
        // Gravity is off while transformed, so 25 frames of Vertical=1 must lift the bat more than
        // 4 units.
        Assert.Equal(0, Play.Get<Rigidbody2D>("Player").gravityScale);
        Assert.True(Play.Sound("Bat").isPlaying);
        float y = Play.Player.transform.position.y;
        Play.Input("25 Vertical=1");
        Assert.True(Play.Player.transform.position.y > y + 4);
        Play.Input("130");
        Assert.False(Play.Player.getIsTransformed());
        Assert.False(Play.Sound("Bat").isPlaying);
        Assert.InRange(Play.Get<Slider>("slider_BatTimer").value, 0.001f, 0.1f);
        // Ability during the cooldown must not transform again.
        Play.Input("1 Ability");
        Assert.False(Play.Player.getIsTransformed());
    }

    [Fact]
    public void WithNoDaggersLeftFire1ThrowsNoneAndTheCanistersAreDimmed()
    {
        Play.Load("Level1");
        // Five throws use up all the ammo, which is why every canister is at half alpha.
        for (int i = 0; i < 5; i++) Play.Input("1 Fire1");
        Assert.Equal(0, Play.Player.player_CurrentDaggerAmmo);
        Assert.All(Play.Player.L_daggerCanisters, c => Assert.Equal(0.5f, c.GetComponent<Image>().color.a));
        Play.Input("1 Fire1");
        // Pickups are DaggerControllers too, so only non-pickup daggers are counted. The sixth
        // Fire1 leaves the count at five.
        Assert.Equal(5, Host.Objects.Count(g => g.GetComponent<DaggerController>() is DaggerController d && !d.isPickup));
    }

    [Fact]
    public void DaggerPickupAddsADaggerButStaysAtFullAmmo()
    {
        Play.Load("Level1");
        Play.Input("2");
        // The bool conversion of a Unity object skips objects without the component. Exactly one
        // dagger, the level's pickup, must exist two frames in.
        DaggerController pickup = Host.Objects.Select(g => g.GetComponent<DaggerController>()).Single(d => d);
        Assert.InRange(pickup.transform.position.x, 5, 10);
        Play.Place("Player", pickup.transform.position.x, 1.31f);
        // At full ammo touching the pickup must leave it in place.
        Play.Input("2");
        Assert.True(pickup);
        Play.Input("1 Fire1");
        // The player steps away and back after one throw so that the pickup trigger is entered
        // again.
        Play.Place("Player", 0, 1.31f);
        Play.Input("2");
        Play.Place("Player", pickup.transform.position.x, 1.31f);
        Play.Input("2");
        Assert.False(pickup);
        Assert.Equal(5, Play.Player.player_CurrentDaggerAmmo);
    }

    [Fact]
    public void HealthClampsAndAtZeroTheGameIsOverAndTheSceneReloads()
    {
        Play.Load("Level1");
        PlayerController player = Play.Player;
        // daggerAmmo clamps to 0..5 and returns the count: +10 gives 5, -10 gives 0.
        Assert.Equal(5, player.daggerAmmo(10));
        Assert.Equal(0, player.daggerAmmo(-10));
        // From 70, +1000 reports true and clamps to 100. At 100, +5 reports false.
        player.calculateHealth(-30);
        Assert.True(player.calculateHealth(1000));
        Assert.Equal(100, player.player_CurrentHealth);
        Assert.False(player.calculateHealth(5));
        player.calculateHealth(-1000);
        Assert.Equal(0, player.player_CurrentHealth);
        Assert.Equal(0.5f, player.L_heartCanisters[0].GetComponent<Image>().color.a);
        // Death runs in steps. IsDed is set after 1 frame and the death sound after 11. The title
        // shows only by frame 81, and the reload by frame 341 restores 100 health.
        Play.Input("1");
        Assert.True(Play.Get<Animator>("Player").GetBool("IsDed"));
        Play.Input("10");
        Assert.Equal(1, Play.Count("Death Source"));
        Assert.Null(GameObject.Find("GameOverTitle"));
        Play.Input("70");
        Assert.NotNull(GameObject.Find("GameOverTitle"));
        Play.Input("260");
        Assert.Equal(100, Play.Player.player_CurrentHealth);
        Assert.Null(GameObject.Find("GameOverTitle"));
    }

    [Fact]
    public void ZombieChasesAndHitsThePlayerAndDropsABloodBagOnDeath()
    {
        Play.Load("Level1");
        // From x 19 the zombie has closed in past 22 and hit the player within 150 frames.
        Play.Place("Player", 19, 1.31f);
        Play.Input("150");
        ZombieController zombie = Play.Get<ZombieController>("Zombie");
        Assert.True(zombie.transform.position.x < 22);
        Assert.True(Play.Player.player_CurrentHealth < 100);
        // The zombie has 20 health, so -20 empties its slider. The blood bag drops one frame
        // later.
        zombie.calculateHealth(-20);
        Assert.Equal(0, zombie.EnemyHealthGUI.GetComponent<Slider>().value);
        Play.Input("1");
        Assert.Equal(1, Play.Count("Bloodbag(Clone)"));
        Assert.NotNull(Play.Sound("Death"));
    }

    [Fact]
    public void SkeletonArrowHurtsAndSticksInThePlayerOrInTheGround()
    {
        Play.Load("Level1");
        Play.Place("Player", 34, 1.31f);
        // One frame in view lets the skeleton shoot. The player then leaves, so the arrow sticks
        // in the Ground.
        Play.Input("1");
        Play.Place("Player", 0, 1.31f);
        Play.Input("100");
        Assert.NotNull(GameObject.Find("Ground").transform.Find("Arrow(Clone)"));
        Play.Place("Player", 34, 1.31f);
        Play.Input("100");
        // One arrow costs 10 health and sticks as a child of the player.
        Assert.Equal(90, Play.Player.player_CurrentHealth);
        Assert.NotNull(Play.Player.transform.Find("Arrow(Clone)"));
    }

    [Fact]
    public void GhostFloatsToThePlayerStunsItLetsDaggersPassAndDiesToMelee()
    {
        Play.Load("Level1");
        Play.Place("Player", 58, 1.31f);
        // Within 20 frames the ghost has come closer than 62.
        Play.Input("20");
        Assert.True(GameObject.Find("Ghost").transform.position.x < 62);
        Play.Place("Ghost", 59.5f, 1.31f);
        // Touching the ghost sets the speed multiplier to 0. It is back to 1 within 61 frames.
        Play.Input("1");
        Assert.Equal(0, Play.Player.player_SpeedMultiplier);
        Play.Input("60");
        Assert.Equal(1, Play.Player.player_SpeedMultiplier);
        Play.Place("Ghost", 58.5f, 1.31f);
        Play.Input("10");
        Assert.Equal(58.5f, GameObject.Find("Ghost").transform.position.x);
        Play.Place("Ghost", 59.5f, 1.31f);
        // The thrown dagger passes through, so the ghost keeps all 10 health. One melee hit then
        // kills it.
        Play.Input("1 Fire1");
        Play.Input("20");
        Assert.Equal(10, Play.Get<EnemyBase>("Ghost").enemy_currentHealth);
        Play.Input("1 Fire2");
        Assert.Equal(0, Play.Get<EnemyBase>("Ghost").enemy_currentHealth);
    }

    [Fact]
    public void BrainBombExplodesOnTheGroundAndHurtsThePlayerOnce()
    {
        Play.Load("Level1");
        ZombieController zombie = Play.Get<ZombieController>("Zombie");
        // Speed 0 and a 100 cooldown keep the zombie in place and throwing at most once in the
        // window.
        zombie.enemy_speed = 0;
        zombie.rangedCooldown = 100;
        Play.Place("Player", 20, 1.31f);
        Play.Input("100");
        Assert.Equal(90, Play.Player.player_CurrentHealth);
        Assert.Equal(2, Host.Objects.Single(g => g.name == "BrainBomb(Clone)").GetComponent<CircleCollider2D>().radius);
        Assert.NotNull(Play.Sound("Explosion"));
        // After 300 more frames health is still 90, so the explosion hurt only once and the bomb
        // is gone.
        Play.Input("300");
        Assert.Equal(90, Play.Player.player_CurrentHealth);
        Assert.Equal(0, Play.Count("BrainBomb(Clone)"));
    }

    [Fact]
    public void ChandelierSwingsDropsOnThePlayerAndCrashesOnTheGround()
    {
        Play.Load("Level1");
        Play.Place("Player", 70, 1.31f);
        Play.Input("100");
        // A falling chandelier costs 20 health.
        Assert.Equal(80, Play.Player.player_CurrentHealth);
        Assert.Equal("ChandelierSwing", Play.Get<Animator>("Chandelier").lastTrigger);
        Assert.NotNull(Play.Sound("ChandelierCrash"));
    }

    [Fact]
    public void LightRayHurtsGhostsAndThePlayerButNotTheBat()
    {
        Play.Load("Level1");
        // Six indices make two triangles, which is a four-point outline.
        Assert.Equal(6, Play.Get<MeshFilter>("LightRay").mesh.triangles.Length);
        Play.Place("Player", 55, 1.31f);
        Play.Place("Ghost", 55, 3);
        // The ray takes 5 from the ghost in 30 frames and 5 from the player in the next 25. As a
        // bat, 100 frames cost nothing.
        Play.Input("30");
        Assert.Equal(5, Play.Get<EnemyBase>("Ghost").enemy_currentHealth);
        Play.Input("25");
        Assert.Equal(95, Play.Player.player_CurrentHealth);
        Play.Input("1 Ability");
        Play.Input("100");
        Assert.Equal(95, Play.Player.player_CurrentHealth);
    }

    [Fact]
    public void BloodBagHealsATenthAndStaysAtFullHealth()
    {
        Play.Load("Level1");
        Play.Get<EnemyBase>("Zombie").calculateHealth(-20);
        Play.Input("1");
        Play.Place("Player", GameObject.Find("Zombie").transform.position.x, 1.31f);
        Play.Input("2");
        // At full health Interact leaves the bag. At 50 it heals a tenth of 100, giving 60, and
        // uses up the bag.
        Play.Input("1 Interact");
        Assert.Equal(1, Play.Count("Bloodbag(Clone)"));
        Play.Player.calculateHealth(-50);
        Play.Input("1 Interact");
        Assert.Equal(60, Play.Player.player_CurrentHealth);
        Assert.Equal(0, Play.Count("Bloodbag(Clone)"));
    }

    [Fact]
    public void SoulIsCountedInPlayerPrefsAndGone()
    {
        Play.Load("Level1");
        Play.Place("Player", 78, 1.31f);
        Play.Input("2");
        Play.Input("1 Interact");
        Assert.Equal(1, PlayerPrefs.GetInt("Souls"));
        Assert.Null(GameObject.Find("Soul"));
    }

    [Fact]
    public void ExitDoorLoadsTheNextSceneOnlyWhenNoEnemiesAreLeft()
    {
        Play.Load("Level1");
        Play.Place("Player", 105, 1.31f);
        // With enemies alive the door does nothing. Afterwards the player must leave and re-enter
        // its trigger.
        Play.Input("2");
        Assert.Equal("Level1", Play.Scene);
        foreach (string enemy in new[] { "Zombie", "Skeleton", "Ghost" }) Play.Get<EnemyBase>(enemy).calculateHealth(-100);
        Play.Place("Player", 0, 1.31f);
        Play.Input("2");
        Play.Place("Player", 105, 1.31f);
        Play.Input("2");
        Assert.Equal("Boss", Play.Scene);
    }

    [Fact]
    public void MummyGoesThroughItsStagesAndItsDeathWinsTheGame()
    {
        Play.Load("Boss");
        MummyController mummy = Play.Get<MummyController>("Mummy");
        Play.Place("Player", 18.4f, 1.31f);
        // Each melee hit from 18.4 takes a quarter of the boss health. The waits let stage 2 and
        // then stage 3 begin.
        Play.Input("1 Fire2");
        Assert.Equal(0.75f, Play.Get<Slider>("slider_BossHealth").value, 2);
        Play.Input("80");
        Play.Input("1 Fire2");
        Play.Input("75");
        Assert.Equal(MummyController.stages.stage2, mummy.currentStage);
        Play.Input("1 Fire2");
        Play.Input("150");
        Assert.Equal(MummyController.stages.stage3, mummy.currentStage);
        Play.Input("1 Fire2");
        Play.Input("2");
        Assert.Equal("You found 0 / 6 souls!", Play.Get<Text>("SoulsText").text);
        Play.Input("500");
        Assert.Equal("Menu", Play.Scene);
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheMenuUntilResumed()
    {
        Play.Load("Level1");
        Play.Input("1 Pause");
        float time = Time.time;
        // While paused, Time.time stands still and movement input is ignored.
        Play.Input("10 Horizontal=1");
        Assert.Equal(time, Time.time);
        Assert.Equal(0, Play.Player.transform.position.x);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Play.Input("click PauseGame");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
    }

    [Fact]
    public void MenuButtonsLoadScenesAndResetSoulsForTheMenuAndOnExit()
    {
        Play.Load("Menu");
        PlayerPrefs.SetInt("Souls", 3);
        // GoToScene keeps the soul count. ChangeScene to Menu and ExitGame reset it to 0.
        Play.Input("click GoToScene Level1");
        Assert.Equal("Level1", Play.Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("Souls"));
        Play.Input("click ChangeScene Menu");
        Assert.Equal("Menu", Play.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Souls"));
        PlayerPrefs.SetInt("Souls", 2);
        Play.Input("click ExitGame");
        Assert.True(Host.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("Souls"));
    }

    [Fact]
    public void AudioManagerStartsLocatedClipsAndRemovesOneShotsAfterTheirLength()
    {
        Play.Load("Level1");
        Assert.True(Play.Sound("Background").isPlaying);
        Play.Input("1 Jump");
        Assert.True(Play.Sound("Jump").isPlaying);
        // A one-shot source is removed within 60 frames of playing.
        Play.Input("60");
        Assert.Null(Play.Sound("Jump"));
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsStartingOffset()
    {
        Play.Load("Level1");
        Play.Input("50 Horizontal=1");
        // One idle frame lets the camera catch up before x is compared.
        Play.Input("1");
        Assert.Equal(Play.Player.transform.position.x, GameObject.Find("Main Camera").transform.position.x);
    }

    [Fact]
    public void TrajectoryOutOfReachIsZero()
    {
        // The Menu load only resets the host before a bare body is made. A target 100 away at 10
        // is out of reach and gives zero, while 5 away is reachable.
        Play.Load("Menu");
        Rigidbody2D body = new GameObject("Body").AddComponent<Rigidbody2D>();
        Assert.Equal(Vector2.zero, new CommonFunctions().SetTrajectory(body, new Vector2(100, 0), 10));
        Assert.NotEqual(Vector2.zero, new CommonFunctions().SetTrajectory(body, new Vector2(5, 0), 10));
    }
}
