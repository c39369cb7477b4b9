/*
 * Dagger that either flies horizontally as a thrown weapon or lies as a pickup, chosen by
 * isPickup, which must be set before Start runs. A thrown dagger moves by daggerDirection times
 * daggerSpeed per second, and on striking a non-Ghost enemy deals daggerDamage, stops, sticks to
 * the enemy and is removed three seconds later. A pickup becomes a trigger and is taken by a
 * player below player_MaxDaggerAmmo.
 */
using UnityEngine;

public class DaggerController : MonoBehaviour
{

    public int daggerDirection;
    public int daggerDamage = 5;
    public int daggerSpeed = 10;
    public bool isPickup;

    private Color transitionColour;
    private Color originalColor;

    private float startTime;

    void Start()
    {
        transitionColour = transform.GetComponent<SpriteRenderer>().color;
        originalColor = transform.GetComponent<SpriteRenderer>().color;
        transitionColour.a = 0;

        // The sprite faces right only for a positive direction; zero or negative flips it.
        if (daggerDirection > 0)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }

        if(isPickup)
        {
            transform.GetComponent<Collider2D>().isTrigger = true;
            gameObject.layer = LayerMask.NameToLayer("Default");
        }

        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPickup)
        {
            if (daggerSpeed > 0)
            {
                // With direction -1 and speed 10, it moves 10 units left per second.
                transform.position += Vector3.right * daggerDirection * Time.deltaTime * daggerSpeed;
            }
            else
            {
                Destroy(gameObject, 3);
            }
        }
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!isPickup)
        {
            if(collision.gameObject.layer == LayerMask.NameToLayer("Enemies") && collision.gameObject.tag != "Ghost")
            {
                collision.gameObject.GetComponent<EnemyBase>().calculateHealth(-daggerDamage);

                daggerSpeed = 0;
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                Destroy(gameObject.GetComponent<Collider2D>());
                transform.SetParent(collision.gameObject.transform);
            }
        }
        

        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The count returned by daggerAmmo(0) is compared with the maximum, so a player at the
        // limit leaves the pickup in place.
        if(isPickup && collision.gameObject.tag == "Player" && collision.gameObject.GetComponent<PlayerController>().daggerAmmo(0) < collision.gameObject.GetComponent<PlayerController>().player_MaxDaggerAmmo)
        {
            collision.gameObject.GetComponent<PlayerController>().daggerAmmo(1);
            Destroy(gameObject);
        }

    }


}
