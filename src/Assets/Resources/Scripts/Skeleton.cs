/*
 * Each frame while health is above zero, the skeleton faces and turns using EnemyBase helpers and
 * calls rangedAttack with "arrow". Once health reaches zero, it stops its body, plays death sound
 * and animation, and updates the enemy count.
 */
using UnityEngine;

public class Skeleton : EnemyBase
{
    
    /// <summary>
    /// Cleared after the death branch first runs, so that branch executes only once.
    /// </summary>
    private bool update = true;
    
    private void Start()
    {
        setPlayer();
        AudioManager = GameObject.Find("AudioManager");
    }

    private void Update()
    {
        if (enemy_currentHealth > 0)
        {
            directionToMoveHorizontal();
            
            flip();
            rangedAttack("arrow");
        }else if (update)
        {
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
            this.GetComponent<Collider2D>().isTrigger = true;
             AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[6]),this.gameObject,false);
             _Animator.SetBool("ZombieDie",true);
            update = false;
            calcEnemiesLeft();

        }
    }
}
