/*
 * Falling bomb that explodes on first touching a Ground-tagged collider: it stops in place, widens
 * its circle collider to bombRadius, starts the explode animation and plays a sound. Whether the
 * player is hurt is decided once at impact by distance; Update then applies that damage a single
 * time and removes the bomb after five seconds.
 */
using UnityEngine;

public class BrainBomb : MonoBehaviour
{
    public float bombRadius = 5;
    public float totalTimeToDamage = 5;

    public float damageTimer;
    public int damageToGive;

    private float damageTimerWorking;
    private bool hasExploded;
    private bool foundPlayer;
    private bool hasDamaged;

    private GameObject player;
    private GameObject AudioManager;

	void Start () {
        AudioManager = GameObject.Find("AudioManager");
        player = GameObject.Find("Player");
	}
	
	void Update () {
		if (hasExploded)
        {

            transform.up = GetComponent<Rigidbody2D>().velocity;
            Debug.Log(foundPlayer);
            transform.GetComponent<CircleCollider2D>().enabled = false;

            Destroy(this.gameObject, 5);

            if (foundPlayer && hasDamaged == false)
            {
                player.GetComponent<PlayerController>().calculateHealth(-damageToGive);
                hasDamaged = true;
            }
                
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (hasExploded == false && collision.tag == "Ground")
        {
            transform.GetComponent<CircleCollider2D>().radius = bombRadius;
            transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            transform.GetComponent<Rigidbody2D>().angularVelocity = 0;
            transform.GetComponent<Rigidbody2D>().gravityScale = 0;
            damageTimerWorking = damageTimer;
            hasExploded = true;
            transform.GetComponent<Animator>().SetBool("isExplode", true);

            // Checked only at the moment of impact: with bombRadius 5, a player 4.2 units away is
            // hit, while one who walks in later is not.
            if (Vector2.Distance(transform.position, player.transform.position) <= bombRadius)
            {
                foundPlayer = true;
            }

            // Plays the clip entry at index 3 of the manager's list at the bomb.
            AudioManager.GetComponent<Audio>().CreateNewAudioSouce(AudioManager.GetComponent<Audio>().L_AudioClipsInfo[3], gameObject);
        }
    }

    public void setDamage(int dmg)
    {
        damageToGive = dmg;
    }
}
