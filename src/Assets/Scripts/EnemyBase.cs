/*
 * Shared enemy behaviour: it finds the tagged player, works out which way the player lies, moves
 * toward them, and runs melee and ranged attacks with cooldowns. setPlayer must run first, because
 * the distance, direction and attack methods all read Player. Each cooldown counts down only
 * inside its own attack method, so that method has to be called every frame to re-arm. Health
 * changes update an optional slider, and damage knocks the enemy back and blinks its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBase : MonoBehaviour
{
    //Enemy Data
    [Header("Enemy Stats")]
    public int enemy_maxHealth;
    public int enemy_currentHealth;
    public int enemy_meleeDamage;
    public int enemy_rangedDamage;
    public int enemy_damageModifier;
    public int enemy_aggroRangeMax;
    public int enemy_aggroRangeMin;
    public int enemy_speed;

    //Enemy objects
    public GameObject projectile;
    public GameObject EnemyHealthGUI;
    public GameObject Player;

    //Movement variables
    int dirToMoveVertical;
    int dirToMoveHorizontal;

    //Attacking Variables
    [HideInInspector]
    public bool canMelee = true;
    public float meleeCooldown;
    [HideInInspector]
    public float meleeCooldownWorking;

    [HideInInspector]
    public bool canRanged = true;
    public float rangedCooldown;
    [HideInInspector]
    public float rangedCooldownWorking;

    //Common Functions
    private CommonFunctions _CommonFunctions = new CommonFunctions();

    //Animations
    public Animator _Animator;
    public GameObject AudioManager;

    public void setPlayer()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        _Animator = gameObject.GetComponent<Animator>();
            

    }

    public float getPlayerDistance()
    {
        return Vector3.Distance(transform.position, Player.transform.position);
    }

    /// <summary>
    /// The amount is signed and is not clamped to zero or to the maximum; only a negative amount
    /// triggers the knockback and the flash.
    /// </summary>
    public void calculateHealth(int amount)
    {
        enemy_currentHealth += amount;
        if (EnemyHealthGUI)
        {
            updateHealthGUI();
        }

        if (amount < 0)
        {
            addForce(100);
            flashColor();
        }


    }

    //Movement Functions

    public void moveLeftRight(int direction, float speedModifier)
    {
        // The direction is expected to be -1, 0 or 1, and scaling by Time.deltaTime makes
        // enemy_speed a rate in units per second.
        transform.Translate(Vector3.right * direction * Time.deltaTime * (enemy_speed * speedModifier));
    }
    public void moveUpDown(int direction, float speedModifier = 1)
    {
        transform.Translate(Vector3.up * direction * Time.deltaTime * (enemy_speed * speedModifier));
    }

    /// <summary>
    /// This is the sign of the player's x in the enemy's local space; for example, a player at
    /// local x of -3 gives -1, and exactly 0 gives 0.
    /// </summary>
    public int directionToMoveHorizontal()
    {
        dirToMoveHorizontal = 0;

        Vector3 dir = transform.InverseTransformPoint(Player.transform.position);

        if (dir.x > 0)
        {
            dirToMoveHorizontal = 1;
        }
        else if (dir.x < 0)
        {
            dirToMoveHorizontal = -1;
        }

        return dirToMoveHorizontal;
    }

    public int directionToMoveVertical()
    {
        dirToMoveVertical = 0;

        Vector3 dir = transform.InverseTransformPoint(Player.transform.position);

        if (dir.y > 0)
        {
            dirToMoveVertical = 1;
        }
        else if (dir.y < 0)
        {
            dirToMoveVertical = -1;
        }

        return dirToMoveVertical;
    }


    public void flip()
    {
        SpriteRenderer _SpriteRenderer = transform.GetComponent<SpriteRenderer>();
        // Moving left faces left; standing still keeps an existing left-facing state; otherwise
        // the sprite faces right.
        if (dirToMoveHorizontal < 0)
        {
            _SpriteRenderer.flipX = true;
        }
        else if (transform.GetComponent<SpriteRenderer>().flipX && dirToMoveHorizontal == 0)
        {
            _SpriteRenderer.flipX = true;
        }
        else
        {
            _SpriteRenderer.flipX = false;
        }
    }

    //Attack Functions

    public void meleeAttack()
    {

        // This casts 2 units along x toward the player's side, hitting only colliders on the
        // Player layer.
        RaycastHit2D raycast = Physics2D.Raycast(transform.position, Vector2.right * directionToMoveHorizontal(), 2, LayerMask.GetMask("Player"));

        if (raycast && raycast.transform.tag == "Player" && canMelee)
        {
            Debug.Log(raycast.transform.tag + canMelee.ToString());
            raycast.transform.GetComponent<PlayerController>().calculateHealth(-enemy_meleeDamage);
            AudioManager.GetComponent<Audio>().CreateNewAudioSouce(AudioManager.GetComponent<Audio>().L_AudioClipsInfo[15], gameObject);
            meleeCooldownWorking = meleeCooldown;
            canMelee = false;
        }

        // This ticks down only while the method keeps being called; the call after it reaches zero
        // or below re-enables melee. For example, a cooldown of 1.5 at 60 frames per second takes
        // about 90 calls.
        if (meleeCooldownWorking > 0)
        {
            meleeCooldownWorking -= Time.deltaTime;
        }
        else if (meleeCooldownWorking <= 0 && canMelee == false)
        {
            meleeCooldownWorking = 0;
            canMelee = true;
        }

    }

    public void rangedAttack(string type)
    {
        // A shot fires only when the distance is strictly between the minimum and maximum aggro
        // ranges.
        if (canRanged && Vector3.Distance(Player.transform.position, transform.position) > enemy_aggroRangeMin && Vector3.Distance(Player.transform.position, transform.position) < enemy_aggroRangeMax)
        {
            GameObject lastSpawned = Instantiate(projectile, transform.position, transform.rotation);
            // The impulse comes from CommonFunctions.SetTrajectory aimed at the player's position
            // at the moment of firing.
            lastSpawned.GetComponent<Rigidbody2D>().AddForce(_CommonFunctions.SetTrajectory(lastSpawned.GetComponent<Rigidbody2D>(), Player.transform.position, 10, 0.5f), ForceMode2D.Impulse);

            // The type string picks which component receives the ranged damage; any other string
            // passes no damage to the projectile.
            switch (type)
            {
                case "bomb":
                    lastSpawned.GetComponent<BrainBomb>().setDamage(enemy_rangedDamage);
                    break;

                case "arrow":
                    lastSpawned.GetComponent<ArrowController>().setDamage(enemy_rangedDamage);
                    break;
            }

            canRanged = false;
            rangedCooldownWorking = rangedCooldown;
        }

        if (rangedCooldownWorking > 0)
        {
            rangedCooldownWorking -= Time.deltaTime;
        }
        else if (rangedCooldownWorking <= 0 && canRanged == false)
        {
            rangedCooldownWorking = 0;
            canRanged = true;
        }
    }

    void removePlayerStun()
    {
        // This sets the player's speed multiplier back to 1.
        Player.GetComponent<PlayerController>().player_SpeedMultiplier = 1;
    }

    void updateHealthGUI()
    {
        // The float cast avoids integer division; for example, 30 of 100 gives 0.3 on the slider.
        EnemyHealthGUI.GetComponent<Slider>().value = (float)enemy_currentHealth/enemy_maxHealth;
        Debug.Log((float)enemy_currentHealth / enemy_maxHealth);
    }

    void addForce(float force)
    {
        // The push goes away from the player horizontally and upward with equal strength; with the
        // player to the right (direction 1) and force 100, the vector is (-100, 100).
        transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * -directionToMoveHorizontal(), force * 1));
    }

    void flashColor()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // Invoke finds toggleFlash by its name string, so renaming that method stops the sprite
        // from reappearing.
        Invoke("toggleFlash", 0.1f);
    }

    void toggleFlash()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }


    public void calcEnemiesLeft()
    {
        // Each call made while health is at zero or below lowers the GameManager count by one
        // again.
        if (enemy_currentHealth <= 0)
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().calcEnemyCount(-1);
        }
    }
}
