/*
 * Drives a ghost enemy every frame while its health is positive. Near the player it steers with a
 * speed fraction scaled by distance, farther away it bobs in place, and within stun range it
 * freezes the player's movement on a cooldown. Once health reaches zero it runs a death sequence a
 * single time.
 */
using UnityEngine;

public class GhostController : EnemyBase
{
    [Header("Ghost Properties")]
    public float maxDistance;
    public float minDistance;
    public float ignoreDistance;

    public float stunDistance;
    public float stunTimer;
    public float stunPlayerForX;
    float stunTimerWorking;

    CommonFunctions _CommonFunctions = new CommonFunctions();

    /// <summary>
    /// Guards the death branch so it runs only on the first frame that health is at or below zero.
    /// </summary>
    bool update = true;

    void Awake()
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
            float distance = getPlayerDistance();

            if (distance < ignoreDistance)
            {
                // Maps distance into 0..1 between minDistance and maxDistance. For example, min 2,
                // max 10 and distance 6 give (6-2)/8 = 0.5, and any distance under 2 gives 0.
                float clampedDistance = Mathf.Clamp(distance, minDistance, maxDistance);

                float distanceBetweenMinAndMaxRange = maxDistance - minDistance;

                float distanceFromMinToCurrent = clampedDistance - minDistance;
                float percentage = distanceFromMinToCurrent / distanceBetweenMinAndMaxRange;

                moveLeftRight(directionToMoveHorizontal(), percentage);
                moveUpDown(directionToMoveVertical(), percentage);
            }

            else
            {
                // Out of range, the ghost drifts up and down by a sine of level time, moving at
                // most 0.005 units per frame.
                float maxWithinSeconds = Time.timeSinceLevelLoad / 1.5f;
                float transformation = 0.005f * Mathf.Sin(maxWithinSeconds);
                this.transform.position += Vector3.up * transformation;
            }

            // stunTimerWorking acts as a cooldown: a stun sets it to stunTimer, and it must count
            // back down to zero before another stun can happen.
            if (distance <= stunDistance && stunTimerWorking <= 0)
            {
                stunTimerWorking = stunTimer;
                Player.GetComponent<PlayerController>().player_SpeedMultiplier = 0;
                // Hands a coroutine helper the delay stunPlayerForX, this object and the method
                // name "removePlayerStun", so lifting the stun happens outside this loop.
                StartCoroutine(_CommonFunctions._waitForSecondsThenMethod(stunPlayerForX, this.gameObject, "GhostController", "removePlayerStun"));
            }

            else if (stunTimerWorking > 0)
            {
                stunTimerWorking -= Time.deltaTime;
            }

            flip();
            // Zeroing linear and angular velocity every frame cancels any motion that collisions
            // left on the body.
            this.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            this.transform.GetComponent<Rigidbody2D>().angularVelocity = 0;
        }

        else if (update)
        {
            this.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Making the collider a trigger stops the dead ghost from blocking other bodies.
            this.transform.GetComponent<Collider2D>().isTrigger = true;
            calcEnemiesLeft();
            update = false;
            AudioManager.GetComponent<Audio>().CreateNewAudioSouce(AudioManager.GetComponent<Audio>().L_AudioClipsInfo[6], this.gameObject, false);
            _Animator.SetBool("ZombieDie", true);
        }
    }
}
