/*
 * Lets the player use an object by standing in its trigger and pressing Interact. The trigger
 * callbacks set or clear a flag, Update acts on it and starts a cooldown, and a switch on
 * WhatObject picks the action. An altar heals half the player's max health and removes itself. A
 * bloodbag heals a tenth and is removed only when calculateHealth returns true. A door moves the
 * player onto its partner, and a soul adds one to the saved Souls count and removes itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class InteractableObjectController : MonoBehaviour
{
    [Serializable]
    public enum InteractableObjects { Altar, Bloodbag, Dagger, Door, Soul }
    [Serializable]
    public enum doorTypeSelect { doorOne, doorTwo }

    public InteractableObjects WhatObject;

    [HideInInspector]

    public doorTypeSelect doorType;
    [Serializable]
    public struct interactableObjectProperties
    {
        public InteractableObjects objectName;
        public float cooldownTimer;
    }

    /// <summary>
    /// Entries follow the enum order, so Awake finds an object's own entry by casting WhatObject to
    /// an index; reordering either one breaks that lookup.
    /// </summary>
    public List<interactableObjectProperties> listOfIntObjects = new List<interactableObjectProperties>
    {
        new interactableObjectProperties
        {
            objectName = InteractableObjects.Altar,
        },

        new interactableObjectProperties
        {
            objectName = InteractableObjects.Bloodbag,
        },
        
        new interactableObjectProperties
        {
            objectName = InteractableObjects.Dagger,
        },

        new interactableObjectProperties
        {
            objectName = InteractableObjects.Door,
        },

        new interactableObjectProperties
        {
            objectName = InteractableObjects.Soul,
        }
    };
    bool interactable;
    float cooldownTimer;
    float cooldownTimerWorking;
    GameObject Player;
    GameObject AudioManager;

    void Awake()
    {
        // The player is found only once, here, so it must already exist when this component wakes.
        Player = GameObject.FindGameObjectWithTag("Player");
        cooldownTimer = listOfIntObjects[(int)WhatObject].cooldownTimer;
    }

    void Start()
    {
        AudioManager = GameObject.Find("AudioManager");
    }

    // Update is called once per frame
    void Update()
    {
        if (interactable && Input.GetButtonDown("Interact") && cooldownTimerWorking <= 0)
        {
            switchOnInteractableObject();
            cooldownTimerWorking = cooldownTimer;
        }

        // With a cooldown of 0 this block is skipped and the flag stays set. With a positive
        // cooldown the flag is cleared every frame until the time runs out, so another use needs a
        // fresh OnTriggerEnter2D.
        if (cooldownTimerWorking > 0)
        {
            cooldownTimerWorking -= Time.deltaTime;
            interactable = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            interactable = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            interactable = false;
        }
    }

    void switchOnInteractableObject()
    {
        switch (WhatObject)
        {
            case InteractableObjects.Altar:
                altar();
                break;

            case InteractableObjects.Bloodbag:
                bloodBag();
                break;

            case InteractableObjects.Door:
                toggleDoor();
                break;

            case InteractableObjects.Soul:
                getSoul();
                break;
        }
    }

    void altar()
    {
        Player.GetComponent<PlayerController>().calculateHealth(Player.GetComponent<PlayerController>().player_MaxHealth / 2);
        Destroy(this.gameObject);
    }

    void bloodBag()
    {
        // A max health of 95 heals FloorToInt(9.5) = 9, and the bag stays if calculateHealth
        // returns false.
        if (Player.GetComponent<PlayerController>().calculateHealth(Mathf.FloorToInt(Player.GetComponent<PlayerController>().player_MaxHealth * .1f)))
        {
            Destroy(this.gameObject);
        }
    }

    void toggleDoor()
    {
        // The partner is looked up by name under the shared parent.
        if (doorType == doorTypeSelect.doorOne)
        {
            Player.transform.position = this.transform.parent.transform.Find("Door2").transform.position;

        }

        else if (doorType == doorTypeSelect.doorTwo)
        {
            Player.transform.position = this.transform.parent.transform.Find("Door1").transform.position;
        }
    }

    void getSoul()
    {
        // PlayerPrefs.GetInt gives 0 for a missing key, so the first soul stores 1.
        PlayerPrefs.SetInt("Souls", PlayerPrefs.GetInt("Souls") + 1);
        Debug.Log(PlayerPrefs.GetInt("Souls"));

        Destroy(this.gameObject);
    }
}
