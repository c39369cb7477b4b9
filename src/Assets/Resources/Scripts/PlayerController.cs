using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [Header("Player Stats")]
    public float player_Speed = 5f;
    public float player_BatSpeed = 10f;
    public float player_SpeedMultiplier = 1f;
    public int player_GravityScale = 5;
    public int player_JumpHeight;
    public int player_BatCoolDownTimer = 15;
    public float player_BatTimer;
    public int player_MaxHealth = 100;
    public int player_CurrentHealth = 100;
    public int player_MeleeDamage;
    public int player_MaxDaggerAmmo = 5;
    public int player_CurrentDaggerAmmo = 5;
    public int player_DaggerDamage=5;
    public float player_MeleeRange = 2.5f;
    public float player_MeleeCooldown = 1.5f;
    
    //functionality based members
    private bool player_Grounded = true;
    private int player_Facing = 1;
    // working member that stores the worjking speed during gameplay & -1 == left and +1 = right
    private float player_WorkingSpeed;
    private bool player_isTransformed;
    private float player_BatTimerWorking;
    private float player_BatCoolDownTimerWorking;
    public float player_MeleeCooldownWorking;
    private GameObject GO_BatCoolDownSlider;
    public LayerMask groundMask;

    //Weapon & UI
    [Header("Weapons & Stats")] 
    public GameObject dagger;
    public GameObject heartCan;
    public GameObject daggerCan;
    public List<GameObject> L_heartCanisters = new List<GameObject>();
    public List<GameObject> L_daggerCanisters = new List<GameObject>();

    //artwork based members
    [Header("Player Sprites")] 
    public Sprite bat;
    public Sprite player;
    
    //animation based members
    public Animator _Animator;
    
    //Audio based members
    public GameObject AudioManager;
    private GameObject CurrentTrackPlaying;
    
    private CommonFunctions _CommonFunctions = new CommonFunctions();

    //Short Description: Sets working speed to player speed determined by user; 
    void Start()
    {
        AudioManager = GameObject.Find("AudioManager");
        GO_BatCoolDownSlider = GameObject.Find("slider_BatTimer");
        
        //create and instantiate heart Cans == player_MaxHealth
        for (int i = 0; i < player_MaxHealth; i++)
        {
            GameObject temp = Instantiate(heartCan, GameObject.Find("HeartScrollContents").transform);
            this.L_heartCanisters.Add(temp);
        }

        //create and instantiate dagger Cans == player_Max Dagger ammo count
        for (int i = 0; i < player_MaxDaggerAmmo; i++)
        {
            GameObject temp = Instantiate(daggerCan, GameObject.Find("DaggerScrollContents").transform);
            this.L_daggerCanisters.Add(temp);
        }
        
        //set working speed
        this.player_WorkingSpeed = player_Speed;
        
        //initialise health & dagger count
        this.calculateHealth(0);
        this.daggerAmmo(0);
        
        //get animator
        this._Animator = GetComponent<Animator>();
    }


    //Short Description: Checks the user inputs for the following cases: a,d, space, b, lm, rm and applies selected behaviours; 
    
    void Update()
    {
        if (player_CurrentHealth > 0)
        {
            Vector3 velocity = Vector3.zero;
        
            //performs the following: if a +1 else if == 0 remain as is(0) else set -1
            velocity.x = Input.GetAxis("Horizontal") * player_Speed * player_SpeedMultiplier;
            player_Facing = Input.GetAxis("Horizontal") > 0 ? 1 : Input.GetAxis("Horizontal") == 0 ? player_Facing : -1;

            if (gameObject.GetComponent<Rigidbody2D>().velocity.x != 0)
            {
                _Animator.SetBool("IsWalking", true);
                _Animator.SetBool("IsIdle", false);
            }
            else
            {
                _Animator.SetBool("IsWalking", false);
                _Animator.SetBool("IsIdle", true);
            }

            //transform player to bat
            if (Input.GetButtonDown("Ability") && player_BatTimerWorking <= 0 && player_BatCoolDownTimerWorking <= 0)
            {
                toggle_TransformPlayer();
            }
            
            //fire!
            if (Input.GetButtonDown("Fire1") && player_CurrentDaggerAmmo > 0)
            {
                AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[5]),this.gameObject,false);
                GameObject spawnedDagger =  Instantiate(dagger, this.transform.position,this.transform.rotation);
                //delegate damage needed to change damage in dagger for upgrades
                spawnedDagger.GetComponent<DaggerController>().daggerDamage = player_DaggerDamage;
                //delegate direction
                spawnedDagger.GetComponent<DaggerController>().daggerDirection = player_Facing;
                daggerAmmo(-1);
                
               _Animator.Play("Ranged");
               
            }
            
            //checking if melee has a cool down if it has continuely remove from melee timer
            //but if its 0 then always stick to 0, done to avoid double dipping (pressing melee then due to delaying of deltaTime it can plant to -ive then pressing
            //melee attack again causing extra cooldown to add.
            if (player_MeleeCooldownWorking > 0)
            {
                player_MeleeCooldownWorking -= Time.deltaTime;
            }else if (player_MeleeCooldownWorking <= 0)
            {
                player_MeleeCooldownWorking = 0;
            }
            
            //checking if player pressed melee attack button then verifying cool down is 0 or lower
            if (Input.GetButtonDown("Fire2") && player_MeleeCooldownWorking<=0)
            {
                doMelee();
               _Animator.Play("Melee"); 
               Debug.Log("Melee call");
            }

            //check if batman
            if (!player_isTransformed)
            {
                //check if pressed jump & check the location is the ground mask(layer)
                if (Input.GetButtonDown("Jump"))
                {
                    do_PlayerJump();
                }
                //leave velocity.y as rigid body velocity.y - basically as is if its falling its downwards 
                velocity.y = this.GetComponent<Rigidbody2D>().velocity.y;
                
            }
            else if (player_isTransformed)
            {
                velocity.y = Input.GetAxis("Vertical") * player_BatSpeed;
                velocity.x = Input.GetAxis("Horizontal") * player_BatSpeed;
            }

            //checks cool downs once the timers are 0 i will always check for cool down system
            if (player_BatTimerWorking <= 0 || player_BatCoolDownTimerWorking <= 0)
            {
                checkBatCoolDown();
            }
            
            player_Facing = Input.GetAxis("Horizontal") > 0 ? 1 : Input.GetAxis("Horizontal") == 0 ? player_Facing : -1;
            
            //call move function (transform player)
            _move(velocity);

            GetComponent<SpriteRenderer>().flipX = player_Facing == 1 ? false : true;
            
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 0, 0);    
        }
        else if (!_Animator.GetBool("IsDed"))
        {
            playerDie();
            
        }
        
    }

    private void playerDie()
    {
        _Animator.SetBool("IsDed",true);
        StartCoroutine(_CommonFunctions._waitForSecondsThenMethod(1.5f,this.gameObject,"PlayerController","callGameOver"));
        AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[6]),this.gameObject,false);

    }

    public void callGameOver()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().gameOver();
    }

    //Short Description: Will move player by setting its velocity; 
    
    void _move(Vector3 velocity)
    {
        transform.GetComponent<Rigidbody2D>().velocity = velocity;
    }

    //Short Description: Will check cool down of abilities with reset behaviours; 

    void checkBatCoolDown()
    {
            //checking abilities cool downs (bat) - timer determines how long you can stay transformed
            if (player_BatTimerWorking > 0)
            {
                //start bat ability & cool down
                player_BatTimerWorking -= Time.deltaTime;
                //Timer Works
                GO_BatCoolDownSlider.GetComponent<Slider>().value = player_BatTimerWorking / player_BatTimer;
                //Toggle bat off
                if (player_BatTimerWorking <= 0)
                {
                    //adding this here ensures that return cool down is applied only after transform is done instead of the end of method basically if its transformed asign working
                    //cool down with 0 as its cool down which will always bypass cool down checks to activate transform
                    //rather if cool down timer 
                    player_BatCoolDownTimerWorking = player_BatCoolDownTimer;
                    toggle_TransformPlayer();
                }
            }
            else
            {
                this.player_BatTimerWorking = 0;
            }

            //this if statement will now check that the oobat has finished its timer for being transformed and is currently in bat mode, if so start the cool down process.
            //after its cool down is finished, the checking of player batTimer will be skipped allowing player to transform again.
            if (player_BatCoolDownTimerWorking > 0 && this.player_BatTimerWorking <= 0)
            {
                this.player_BatCoolDownTimerWorking -= Time.deltaTime;
                //Timer Works in Reverse This says, take away say 12 from 1 until cool down is 0
                GO_BatCoolDownSlider.GetComponent<Slider>().value = 1-
                                                                    (player_BatCoolDownTimerWorking / player_BatCoolDownTimer);
            }
            else
            {
                player_BatCoolDownTimerWorking = 0;
            }
    }

    //Short Description: Will fire a raycasting line to detect if any enemies are nearby on the enemy layer mask then start the melee cool down; 


    private void doMelee()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.right * this.player_Facing, this.player_MeleeRange,LayerMask.GetMask("Enemies"));

        if (hit)
        {
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Enemies"))
            {
                Debug.Log("hit enemy");
                hit.transform.GetComponent<EnemyBase>().calculateHealth(-player_MeleeDamage);
            }
            else
            {
                Debug.Log("Hit something");
            }
        }
        
        this.player_MeleeCooldownWorking = this.player_MeleeCooldown;
    }

    //Short Description: Will check on jump press if the player is grounded and will perform a jump; 
    private void do_PlayerJump()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position,Vector3.down,1.5f, groundMask);
        if (hit.collider != (null))
        {
            if (hit.collider.tag == "Ground" || hit.collider.tag == "Enemies")
            {
                
                player_Grounded = true;
            }
        }
        else
        {
            player_Grounded = false;
        }
        
       if (player_Grounded)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(transform.up * this.player_JumpHeight, ForceMode2D.Impulse);
            AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[1]),this.gameObject,false);
        }
    }

    //Short Description: Will toggle between bat and player and will perform either bat or player procedures; 
    private void toggle_TransformPlayer()
    {
        player_isTransformed = !player_isTransformed;
        //Batman behaviour
        if (player_isTransformed)
        {
            _Animator.SetTrigger("StandingToBat");
            transform.GetComponent<Rigidbody2D>().gravityScale = 0;
            transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            transform.GetComponent<CapsuleCollider2D>().size = new Vector2(transform.GetComponent<CapsuleCollider2D>().size.x, 1);
            player_WorkingSpeed = player_BatSpeed;
            player_BatTimerWorking = player_BatTimer;
            
            CurrentTrackPlaying = AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[2]),this.gameObject,true);
        }else if (!player_isTransformed)
        {
            AudioManager.GetComponent<Audio>().stopCurrentPlaying(CurrentTrackPlaying);
            transform.GetComponent<CapsuleCollider2D>().size = new Vector2(transform.GetComponent<CapsuleCollider2D>().size.x, 2.6f);
            transform.GetComponent<Rigidbody2D>().gravityScale = player_GravityScale;
            player_WorkingSpeed = player_Speed;
            _Animator.SetTrigger("BatToStanding");
        }
        toggleSpriteAndCollider();
    }

    //Short Description: Will add to player health & calculate health & refresh player health UI & play sound on add to health; 
    public bool calculateHealth(int amount)
    {
        
        //the greater than 0 check is to remove sound spam of maxed health then trying to add health to player & get audio sound on adding health to player
     if(amount > 0 && player_CurrentHealth != player_MaxHealth){
         AudioManager.GetComponent<Audio>().CreateNewAudioSouce((AudioManager.GetComponent<Audio>().L_AudioClipsInfo[10]),this.gameObject,false);
    }

     //if player max health == true then stop adding health & return false saying no health needed
     if (amount>0 && player_CurrentHealth == player_MaxHealth)
     {
         return false;
     }
        
        if (player_CurrentHealth + amount > player_MaxHealth)
        {
            player_CurrentHealth = player_MaxHealth;
        }
        else
        {
            player_CurrentHealth += amount;
        }

        if (player_CurrentHealth < 0)
        {
            player_CurrentHealth = 0;
        }
        
        //update UI
        for (int i = 0; i < player_MaxHealth; i++)
        {
            //create copy of can & colour
            Color tempColor = this.L_heartCanisters[i].transform.GetComponent<Image>().color;

            if (i+1 > player_CurrentHealth)
            {
                //update copy of can colour
                this.L_heartCanisters[i].transform.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
            }
            else
            {
                this.L_heartCanisters[i].transform.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 255);
            }
        }
        
        return true;
    }

    //Short Description: Will return the state of transformed bat in boolean format; 
    public bool getIsTransformed()
    {
        return this.player_isTransformed;
    }
    
    //Short Description: Will be ability to add or subtract dagger ammo from player & update UI behaviours; 
    public int daggerAmmo(int ammoAmount)
    {
        //almost like health check
     //calculate total player ammo        
        if (player_CurrentDaggerAmmo + ammoAmount > player_MaxDaggerAmmo)
        {
            this.player_CurrentDaggerAmmo = this.player_MaxDaggerAmmo;
        }else if(player_CurrentDaggerAmmo + ammoAmount < 0)
        {
            player_CurrentDaggerAmmo = 0;
        }else
        {
            player_CurrentDaggerAmmo += ammoAmount;
        }

     //update player UI
     for (int i = 0; i < player_MaxDaggerAmmo; i++)
     {
         //create copy of can & colour
         Color tempColor = this.L_daggerCanisters[i].transform.GetComponent<Image>().color;

         if (i+1 > player_CurrentDaggerAmmo)
         {
             //update copy of can colour
             this.L_daggerCanisters[i].transform.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
         }
         else
         {
             this.L_daggerCanisters[i].transform.GetComponent<Image>().color =new Color(tempColor.r, tempColor.g, tempColor.b, 255);
         }
     }
     return player_CurrentDaggerAmmo;
    }
    
    //Short Description: Will set the sprite matching the current transform state; 
    private void toggleSpriteAndCollider()
    {
        if (player_isTransformed)
        {
            transform.GetComponent<SpriteRenderer>().sprite = bat;
        }else if (!player_isTransformed)
        {
            transform.GetComponent<SpriteRenderer>().sprite = player;
        }
    }

    public int GetPlayerFacing()
    {
        return this.player_Facing;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        //this is to handle end of level
        if (collision.name == "ExitDoor")
        {
            //only go, if all enemies have been eradicated
            if (GameObject.Find("GameManager").GetComponent<GameManager>()._canEndGame())
            {
                GameObject.Find("ButtonManager").GetComponent<ButtonManager>().ChangeScene(GameObject.Find("GameManager").GetComponent<GameManager>().nextScene);
            
            }
        }
        
    }
}
