/*
 * Runs a three-stage boss that attacks on a cooldown and moves to later stages as its health
 * fraction drops. Update counts the cooldown down and, once it is clear, calls the current stage's
 * attack; that attack either fires projectiles or schedules an eye attack, then restarts the
 * cooldown. Update also mirrors health onto the boss health slider and, after death, shows the win
 * screen and reports the win once. The eye attack runs through timed Invoke calls: stage3 arms it,
 * TestToShoot checks whether the player faces the boss, and resetToNormal hides the beam a quarter
 * second later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MummyController : EnemyBase
{
    /// <summary>
    /// StageDamage is indexed by (int)currentStage. The eye attack comes only from stage3, so it
    /// reads index 2, which is 5 by default.
    /// </summary>
    [Header("Mummy Stats")]
    public List<int> StageDamage = new List<int>
    {
        1, 3, 5
    };
    public float canFireTimer;
    /// <summary>
    /// Seconds left until the next attack; canFire turns true once this reaches zero.
    /// </summary>
    public float canFireTimerWorking;
    public int bandageSpread;    
    public enum stages { stage1, stage2, stage3 }
    public stages currentStage;

    CommonFunctions _CommonFunctions = new CommonFunctions();

    bool canFire = true;

    public Sprite normal;
    public Sprite red;

    /// <summary>
    /// isDead is set on the frame health drops to zero or below, and the win branch runs on the
    /// following frame; hasWon keeps that branch to a single run.
    /// </summary>
    bool isDead;
    bool hasWon;

    public GameObject GameWonScreen;

    void Start()
    {
        Player = GameObject.Find("Player");

        currentStage = stages.stage1;

        AudioManager = GameObject.Find("AudioManager");
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDead)
        {
            if (canFireTimerWorking > 0)
            {
                canFireTimerWorking -= Time.deltaTime;
            }

            else if (canFireTimerWorking <= 0)
            {
                canFireTimerWorking = 0;
                canFire = true;
            }

            if (canFire)
            {
                switch (currentStage)
                {
                    case stages.stage1:
                        stage1();
                        break;

                    case stages.stage2:
                        stage2();
                        break;

                    case stages.stage3:
                        stage3();
                        break;
                }
            }

            // Looks up the slider by name every frame. The float cast avoids integer division, so
            // 15 of 30 health shows 0.5.
            GameObject.Find("slider_BossHealth").GetComponent<Slider>().value = (float)enemy_currentHealth / enemy_maxHealth;

            if (enemy_currentHealth <= 0)
            {
                isDead = true;
                AudioManager.GetComponent<Audio>().CreateNewAudioSouce(AudioManager.GetComponent<Audio>().L_AudioClipsInfo[6], this.gameObject, false);
            }
        }

        else if (isDead && !hasWon)
        {
            hasWon = true;
            GameWonScreen.SetActive(true);
            GameObject.Find("GameManager").GetComponent<GameManager>().gameWon();
        }

    }

    void stage1()
    {
        GameObject
            projec1 = Instantiate(projectile, this.transform.position, this.transform.rotation);
        Vector2 p1 = _CommonFunctions.SetTrajectory(
            projec1.GetComponent<Rigidbody2D>(),
            Player.transform.position, 10, .5f);

        // A zero vector from SetTrajectory counts as no usable shot, so the projectile is
        // destroyed instead of launched.
        if (p1 !=Vector2.zero && canFire)
        {
            projec1.GetComponent<Rigidbody2D>().AddForce(p1, ForceMode2D.Impulse);
            projec1.GetComponent<ArrowController>().setDamage(enemy_rangedDamage);
        }

        else
        {
            Destroy(projec1);
        }

        canFireTimerWorking = canFireTimer;
        canFire = false;

        // Launched projectiles expire after five seconds if nothing else removes them first.
        Destroy(projec1, 5);

        // The stage check runs after each shot, so a switch takes effect from the next attack.
        // With 30 max health, 20 (0.667) stays in stage1 and 19 (0.633) moves on.
        if (((float)enemy_currentHealth / enemy_maxHealth) <= .66f)
        {
            Debug.Log((enemy_currentHealth / enemy_maxHealth));
            currentStage = stages.stage2;
        }
    }

    void stage2()
    {
        GameObject
            projec1 = Instantiate(projectile, this.transform.position, this.transform.rotation),
            projec2= Instantiate(projectile, this.transform.position, this.transform.rotation),
            projec3 = Instantiate(projectile, this.transform.position, this.transform.rotation);


        // The three shots aim at the player's x shifted by -bandageSpread, 0 and +bandageSpread at
        // the same height, forming a spread.
        Vector2 p1 = _CommonFunctions.SetTrajectory(
            projec1.GetComponent<Rigidbody2D>(),
            new Vector2(Player.transform.position.x - bandageSpread, Player.transform.position.y), 15, .5f),
            p2 = _CommonFunctions.SetTrajectory(
            projec2.GetComponent<Rigidbody2D>(),
            Player.transform.position, 15, .5f),
            p3 = _CommonFunctions.SetTrajectory(
            projec3.GetComponent<Rigidbody2D>(),
            new Vector2(Player.transform.position.x + bandageSpread, Player.transform.position.y), 15, .5f);

        if (p1 != Vector2.zero && canFire)
        {
            projec1.GetComponent<Rigidbody2D>().AddForce(p1, ForceMode2D.Impulse);
            // (int)stages.stage2 is 1, so this multiplier leaves enemy_rangedDamage unchanged.
            projec1.GetComponent<ArrowController>().setDamage(enemy_rangedDamage * (int)currentStage);
        }

        else
        {
            Destroy(projec1);
        }

        if (p2 != Vector2.zero && canFire)
        {
            projec2.GetComponent<Rigidbody2D>().AddForce(p2, ForceMode2D.Impulse);
            projec2.GetComponent<ArrowController>().setDamage(enemy_rangedDamage * (int)currentStage);
        }

        else
        {
            Destroy(projec2);
        }

        if (p3 != Vector2.zero && canFire)
        {
            projec3.GetComponent<Rigidbody2D>().AddForce(p3, ForceMode2D.Impulse);
            projec3.GetComponent<ArrowController>().setDamage(enemy_rangedDamage * (int)currentStage);
        }

        else
        {
            Destroy(projec3);
        }

        canFireTimerWorking = canFireTimer;
        canFire = false;

        Destroy(projec1, 5);
        // Staggered lifetimes of 5, 6 and 7 seconds remove the three projectiles one after
        // another.
        Destroy(projec2, 6);
        Destroy(projec3, 7);

        if (((float)enemy_currentHealth / enemy_maxHealth) <= .33f)
        {
            currentStage = stages.stage3;
            // Entering stage 3 also lengthens the cooldown to 6 seconds, overwriting the inspector
            // value.
            canFireTimer = 6;
        }

    }

    void stage3()
    {
        // The red sprite gives a 2.5-second warning before TestToShoot decides whether to fire.
        // The cooldown starts now, so the next warning begins 6 seconds after this one.
        this.transform.GetComponent<SpriteRenderer>().sprite = red;

        canFire = false;
        canFireTimerWorking = canFireTimer;
        Invoke("TestToShoot", 2.5f);

    }

    void TestToShoot()
    {
        // The eye attack hits only when the player faces the boss: either to its right and facing
        // negative, or to its left and facing positive. If both x positions are equal, neither
        // branch runs and the sprite stays red.
        if (Player.transform.position.x > this.transform.position.x)
        {
            if (Player.GetComponent<PlayerController>().GetPlayerFacing() < 0)
            {
                Debug.Log("FACING");
                attackWithEyes();
            }

            else
            {
                resetToNormal();
            }
        }

        else if (Player.transform.position.x < this.transform.position.x)
        {
            if (Player.GetComponent<PlayerController>().GetPlayerFacing() > 0)
            {
                Debug.Log("FACING");
                attackWithEyes();
            }

            else
            {
                resetToNormal();
            }
        }
    }

    void attackWithEyes()
    {
        // Draws the beam from the first child's position to the player by widening the
        // LineRenderer; removeAttackWithEyes later narrows it back to zero.
        this.transform.GetComponent<LineRenderer>().SetPosition(0, this.transform.GetChild(0).transform.position);
        this.transform.GetComponent<LineRenderer>().SetPosition(1, Player.transform.position);
        this.transform.GetComponent<LineRenderer>().startWidth = .2f;
        this.transform.GetComponent<LineRenderer>().endWidth = .1f;
        Debug.Log("did an eye");
        // Passes the stage damage negated: with the default list, stage3 reads index 2 and sends
        // -5.
        Player.GetComponent<PlayerController>().calculateHealth(-StageDamage[(int)currentStage]);
        resetToNormal();
    }

    void resetToNormal()
    {
        this.transform.GetComponent<SpriteRenderer>().sprite = normal;
        Invoke("removeAttackWithEyes", .25f);
    }

    public void removeAttackWithEyes()
    {
        this.transform.GetComponent<LineRenderer>().startWidth = 0;
        this.transform.GetComponent<LineRenderer>().endWidth = 0;
    }
}
