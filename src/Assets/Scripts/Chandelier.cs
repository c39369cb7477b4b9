/*
 * Ceiling hazard that looks straight down each frame; when the first thing below is the player or
 * an enemy, it swings, and half a second later falls by gaining gravity. Only once off the ceiling
 * does touching it hurt the player or an enemy. Landing on ground puts it on the NonColliding
 * layer, turns its collider solid and plays a sound.
 */
using UnityEngine;

public class Chandelier : MonoBehaviour
{
    public bool onCeiling = true;
    public int damageToGive;
    public float gravityScale;
    private CommonFunctions ChandelierDropTimer = new CommonFunctions();
    private Animator _Animator;
    private GameObject AudioManager;
    
	void Start () {
        _Animator = transform.GetComponent<Animator>();
        AudioManager = GameObject.Find("AudioManager");
	}
	
	void Update () {
        if (onCeiling)
        {
            chandelierCheckFall();
        }
	}

    void chandelierCheckFall()
    {
        // Only the first collider under the chandelier counts, so a floor or wall in between keeps
        // it from triggering.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down);

        if(hit)
        {
            
            if (hit.transform.tag == "Player" || hit.transform.gameObject.layer == LayerMask.NameToLayer("Enemies"))
            {
                onCeiling = false;
                _Animator.SetTrigger("ChandelierSwing");
                // The helper finds the component by the name "Chandelier" and invokes
                // dropChandelier by name, so renaming either stops the drop.
                StartCoroutine(ChandelierDropTimer._waitForSecondsThenMethod(0.5f, gameObject, "Chandelier", "dropChandelier"));

            }
        }
    }

    public void dropChandelier()
    {
        transform.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player" && onCeiling == false)
        {
            collision.transform.GetComponent<PlayerController>().calculateHealth(-damageToGive);
        }
        else if (collision.transform.gameObject.layer == LayerMask.NameToLayer("Enemies") && onCeiling == false)
        {
            collision.transform.GetComponent<EnemyBase>().calculateHealth(-damageToGive);
        }

        if(collision.tag == "Ground" || collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            gameObject.layer = LayerMask.NameToLayer("NonColliding");
            transform.GetComponent<PolygonCollider2D>().isTrigger = false;
            AudioManager.GetComponent<Audio>().CreateNewAudioSouce(AudioManager.GetComponent<Audio>().L_AudioClipsInfo[4], gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            gameObject.layer = LayerMask.NameToLayer("NonColliding");
        }

    }
}
