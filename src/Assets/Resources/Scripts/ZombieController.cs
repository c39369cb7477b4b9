/*
 * Each frame while alive, the zombie casts a ray toward its movement direction and walks only when
 * the player is inside aggro range and is the first object hit. It then tries melee and ranged
 * "bomb" attacks. On death it drops a bloodbag once, disables gravity and solid collision, and
 * updates the enemy count.
 */
using UnityEngine;

public class ZombieController : EnemyBase
{
    [Header("Zombie Properties")] 
    public LayerMask movementLayerMask;
    public GameObject bloodbag;
    private bool update = true;
    /// <summary>
    /// Awake runs before Start, so the player reference and AudioManager already exist before the
    /// first Update.
    /// </summary>
    private void Awake()
    {
        setPlayer();
        AudioManager = GameObject.Find("AudioManager");
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (enemy_currentHealth > 0)
        {
            directionToMoveHorizontal();
            flip();
            
            // Ray has no length limit; only colliders on movementLayerMask can block it.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * this.directionToMoveHorizontal(), float.PositiveInfinity, movementLayerMask);
            
            if (hit)
            {
                // If an object on the mask sits between the zombie and the player, the zombie
                // idles instead of walking.
                if (this.getPlayerDistance() < enemy_aggroRangeMax && hit.transform.tag == "Player")
                {
                    moveLeftRight(this.directionToMoveHorizontal(),1);
                    _Animator.SetBool("ZombieWalk",true);
                    _Animator.SetBool("ZombieIdle",false);
                }
                else
                {
                    _Animator.SetBool("ZombieWalk",false);
                    _Animator.SetBool("ZombieIdle",true);
                }
            }
            // Attacks run every living frame, whether or not the ray hit anything.
            meleeAttack();
            rangedAttack("bomb");
        }else if (update)
        {
            Instantiate(this.bloodbag, transform.position, transform.rotation);
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
            this.GetComponent<Collider2D>().isTrigger = true;
            _Animator.SetBool("ZombieDie",true);
            update = false;
           AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[6]),this.gameObject,false);
           calcEnemiesLeft();

        }
    }
}
