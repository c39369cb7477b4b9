/*
 * Projectile that turns to face its velocity, then on first touching ground or the player sticks
 * to it and, for the player, deals the damage set through setDamage once.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    private int damageToGive;
    private bool hasHit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Skipped after a hit, when the Rigidbody2D has already been destroyed.
        if(!hasHit)
        {
            transform.up = GetComponent<Rigidbody2D>().velocity;
        }
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == LayerMask.NameToLayer("Ground") || collision.gameObject.tag == "Player")
        {
            if(!hasHit)
            {
                transform.parent = collision.gameObject.transform;
                Destroy(transform.GetComponent<Rigidbody2D>());

                if(collision.gameObject.tag == "Player")
                {
                    // A negative amount lowers health.
                    collision.transform.GetComponent<PlayerController>().calculateHealth(-damageToGive);
                }
            }
            
            hasHit = true;
        }
    }

    public void setDamage(int dmg)
    {
        damageToGive = dmg;
    }
}
