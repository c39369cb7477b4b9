// Builds the game's scenes in code, as a level designer would in Unity's editor: blank placeholder sprites and clips.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Menu holds only a ButtonManager, while Level1 and Boss are built by the methods below.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Menu"] = () => Make("ButtonManager").AddComponent<ButtonManager>();
        Host.Scenes["Level1"] = Level1;
        Host.Scenes["Boss"] = Boss;
    }

    /// <summary>
    /// Position is set after SetParent, so x and y are world coordinates. The zombie's health bar,
    /// made at (25, 2.5) under the zombie at (25, 1), ends with a local offset of (0, 1.5). The tag
    /// goes through the GameObject.tag setter, which passes it to Settings.CheckTag.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null, string layer = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent) gameObject.transform.SetParent(parent.transform);
        gameObject.transform.position = new Vector3(x, y, 0);
        if (tag != null) gameObject.tag = tag;
        if (layer != null) gameObject.layer = LayerMask.NameToLayer(layer);
        return gameObject;
    }

    /// <summary>
    /// Passes the object to Host.MakePrefab and returns it, so creating and registering can be
    /// written as one nested call.
    /// </summary>
    static GameObject Prefab(GameObject gameObject)
    {
        Host.MakePrefab(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Polygon colliders get four corners centred on the object, listed counter-clockwise from the
    /// bottom-left: width 2 and height 6 give (-1,-3), (1,-3), (1,3), (-1,3). Capsules get the
    /// size, and any other collider type keeps only the trigger flag.
    /// </summary>
    static T Box<T>(GameObject gameObject, float width, float height, bool trigger = false) where T : Collider2D, new()
    {
        T collider = gameObject.AddComponent<T>();
        collider.isTrigger = trigger;
        if (collider is PolygonCollider2D polygon)
            polygon.points = new[] { new Vector2(-width / 2, -height / 2), new Vector2(width / 2, -height / 2), new Vector2(width / 2, height / 2), new Vector2(-width / 2, height / 2) };
        if (collider is CapsuleCollider2D capsule) capsule.size = new Vector2(width, height);
        return collider;
    }

    /// <summary>
    /// Each object given a body also gets an Animator and a SpriteRenderer with a new sprite named
    /// after the object. The player and the mummy are later handed that same sprite as
    /// player.player and mummy.normal.
    /// </summary>
    static Rigidbody2D Body(GameObject gameObject, float gravityScale = 1, float mass = 1)
    {
        Rigidbody2D body = gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        body.mass = mass;
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = gameObject.name };
        gameObject.AddComponent<Animator>();
        return body;
    }

    static GameObject Text(string name, string text, GameObject parent = null, bool active = false)
    {
        GameObject gameObject = Make(name, parent: parent);
        gameObject.AddComponent<Text>().text = text;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Objects tagged Ghost get no gravity and all others a gravity scale of 1. Every enemy has
    /// mass 20, starts at full health and is put on the Enemies layer.
    /// </summary>
    static T Enemy<T>(string name, float x, float y, string tag, int health, GameObject projectile) where T : EnemyBase, new()
    {
        GameObject gameObject = Make(name, x, y, tag: tag, layer: "Enemies");
        Body(gameObject, tag == "Ghost" ? 0 : 1, 20);
        T enemy = gameObject.AddComponent<T>();
        enemy.enemy_maxHealth = enemy.enemy_currentHealth = health;
        enemy.projectile = projectile;
        return enemy;
    }

    static InteractableObjectController Interactable(string name, float x, InteractableObjectController.InteractableObjects what, GameObject parent = null)
    {
        // A 1 by 2 trigger at height 1 spans y 0 to 2 above the ground's top at 0, so the player's
        // capsule can overlap it.
        GameObject gameObject = Make(name, x, 1, parent);
        Box<PolygonCollider2D>(gameObject, 1, 2, true);
        // The fields below must be set before the component's Awake reads WhatObject. AddComponent
        // wakes a component at once only when Host.building is false.
        InteractableObjectController interactable = gameObject.AddComponent<InteractableObjectController>();
        interactable.WhatObject = what;
        // Index 3 is the Door entry because the default list follows the enum order. Only doors
        // get a cooldown of 1 second, and the rest keep 0.
        interactable.listOfIntObjects[3] = new InteractableObjectController.interactableObjectProperties { objectName = InteractableObjectController.InteractableObjects.Door, cooldownTimer = 1 };
        return interactable;
    }

    static GameObject Arrow()
    {
        GameObject arrow = Prefab(Make("Arrow"));
        Body(arrow);
        Box<CapsuleCollider2D>(arrow, 0.2f, 0.2f, true);
        arrow.AddComponent<ArrowController>();
        return arrow;
    }

    /// <summary>
    /// Puts the spawner and its first spawn point at from and the second at to, all at height 1.3,
    /// with waitToSpawn 5.
    /// </summary>
    static void DaggerSpawner(float from, float to, GameObject dagger)
    {
        DaggerSpawner spawner = Make("DaggerSpawner", from, 1.3f).AddComponent<DaggerSpawner>();
        spawner.spawnPos1 = Make("SpawnPos1", from, 1.3f);
        spawner.spawnPos2 = Make("SpawnPos2", to, 1.3f);
        spawner.dagger = dagger;
        spawner.waitToSpawn = 5;
    }

    // What both levels hold: ground and walls, the player, camera, audio, game manager, buttons and HUD.
    static GameObject Common(string nextScene, float length, GameObject dagger, GameObject gameWonMenu = null)
    {
        // The ground is centred at length / 2 - 10, so it spans x from -10 to length - 10 with its
        // top at y 0; for Level1's 120 that is -10 to 110.
        GameObject ground = Make("Ground", length / 2 - 10, -0.5f, tag: "Ground", layer: "Ground");
        Box<PolygonCollider2D>(ground, length, 1);
        // Each wall is 1 wide and centred half a unit beyond an end of the ground, so its inner
        // face meets that end. Both walls stand from y 0 to 20.
        foreach (float x in new[] { -10.5f, length - 9.5f }) Box<PolygonCollider2D>(Make("Wall", x, 10, tag: "Ground", layer: "Ground"), 1, 20);

        GameObject hud = Make("HUD");
        Make("HeartScrollContents", parent: hud);
        Make("DaggerScrollContents", parent: hud);
        Make("slider_BatTimer", parent: hud).AddComponent<Slider>();

        // The 2.6-high capsule centred at 1.35 has its bottom at 0.05, just above the ground's
        // top.
        GameObject playerObject = Make("Player", 0, 1.35f, tag: "Player", layer: "Player");
        Body(playerObject, 5);
        Box<CapsuleCollider2D>(playerObject, 1, 2.6f);
        PlayerController player = playerObject.AddComponent<PlayerController>();
        player.player_JumpHeight = 15;
        player.player_BatTimer = 3;
        player.player_MeleeDamage = 10;
        player.groundMask = LayerMask.GetMask("Ground");
        player.dagger = dagger;
        player.heartCan = Prefab(Make("HeartCanister"));
        player.heartCan.AddComponent<Image>();
        player.daggerCan = Prefab(Make("DaggerCanister"));
        player.daggerCan.AddComponent<Image>();
        player.bat = new Sprite { name = "Bat" };
        player.player = playerObject.GetComponent<SpriteRenderer>().sprite;

        Make("Main Camera", 0, 1.35f, tag: "MainCamera").AddComponent<CameraController>();

        GameObject audioManager = Make("AudioManager");
        Audio audio = audioManager.AddComponent<Audio>();
        audio.EmptyAudioSource = Prefab(Make("EmptyAudioSource"));
        audio.EmptyAudioSource.AddComponent<AudioSource>();
        audio.EmptyAudioSource.AddComponent<AudioSourceController>();
        // Entries are added in this order, so each name's position is its index in
        // L_AudioClipsInfo, from Background at 0 to MeleeHit at 15.
        string[] clips = { "Background", "Jump", "Bat", "Explosion", "ChandelierCrash", "DaggerThrow", "Death", "Clip7", "Clip8", "Clip9", "Heal", "Clip11", "Clip12", "Clip13", "Clip14", "MeleeHit" };
        foreach (string clip in clips)
        {
            // Background and Bat loop with a 60-second clip, and the rest are 1-second clips with
            // KillAfterPlay set. Only Background gets the AudioManager as its Locator.
            bool oneShot = clip != "Background" && clip != "Bat";
            audio.L_AudioClipsInfo.Add(new AudioClipsInfo
            {
                _AudioClip = new AudioClip { name = clip, length = oneShot ? 1 : 60 },
                Loop = !oneShot, PlayOnAwake = true, KillAfterPlay = oneShot,
                Locator = clip == "Background" ? audioManager : null,
            });
        }

        GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
        // Level1 hands over to Boss, and Boss hands back to Menu. Only the Boss scene passes a
        // GameWonMenu; Level1 leaves it null.
        gameManager.nextScene = nextScene;
        gameManager.pauseMenu = Text("PauseMenu", "Paused");
        gameManager.GameOverTitle = Text("GameOverTitle", "Game Over");
        gameManager.GameWonMenu = gameWonMenu;
        // Program's click command finds the ButtonManager by name, so each scene built here has
        // one.
        Make("ButtonManager").AddComponent<ButtonManager>();

        DaggerSpawner(5, 10, dagger);
        return playerObject;
    }

    static GameObject Dagger()
    {
        GameObject dagger = Prefab(Make("Dagger", layer: "Player"));
        Body(dagger, 0);
        Box<PolygonCollider2D>(dagger, 0.5f, 0.2f);
        dagger.AddComponent<DaggerController>();
        return dagger;
    }

    static void Level1()
    {
        Common("Boss", 120, Dagger());
        Interactable("Altar", 15, InteractableObjectController.InteractableObjects.Altar);

        GameObject bomb = Prefab(Make("BrainBomb"));
        Body(bomb);
        bomb.AddComponent<CircleCollider2D>().isTrigger = true;
        BrainBomb brainBomb = bomb.AddComponent<BrainBomb>();
        brainBomb.bombRadius = 2;
        // The Bloodbag is built as an ordinary interactable at x 0 and then passed to
        // Host.MakePrefab before the zombie receives it.
        GameObject bloodbag = Prefab(Interactable("Bloodbag", 0, InteractableObjectController.InteractableObjects.Bloodbag).gameObject);
        ZombieController zombie = Enemy<ZombieController>("Zombie", 25, 1, "Enemy", 20, bomb);
        Box<CapsuleCollider2D>(zombie.gameObject, 1, 2);
        zombie.enemy_meleeDamage = zombie.enemy_rangedDamage = 10;
        zombie.enemy_aggroRangeMin = 4;
        zombie.enemy_aggroRangeMax = 8;
        zombie.enemy_speed = 2;
        zombie.meleeCooldown = 1;
        zombie.rangedCooldown = 3;
        zombie.movementLayerMask = LayerMask.GetMask("Player", "Ground");
        zombie.bloodbag = bloodbag;
        zombie.EnemyHealthGUI = Make("ZombieHealth", 25, 2.5f, zombie.gameObject);
        zombie.EnemyHealthGUI.AddComponent<Slider>().value = 1;

        Skeleton skeleton = Enemy<Skeleton>("Skeleton", 40, 1, "Enemy", 15, Arrow());
        Box<CapsuleCollider2D>(skeleton.gameObject, 1, 2);
        skeleton.enemy_rangedDamage = 10;
        skeleton.enemy_aggroRangeMin = 3;
        skeleton.enemy_aggroRangeMax = 10;
        skeleton.rangedCooldown = 2;

        GameObject lightRay = Make("LightRay", 55, 3);
        Box<PolygonCollider2D>(lightRay, 2, 6, true).points[3].x = -2;
        lightRay.AddComponent<MeshFilter>();
        lightRay.AddComponent<MeshRenderer>();
        LightRayController light = lightRay.AddComponent<LightRayController>();
        light.GhostDamageTimer = 0.5f;
        light.GhostDamageGiven = -5;
        light.PlayerDamageTimer = 1;
        light.PlayerDamageGiven = -5;

        // The ghost gets no projectile and, from its tag, no gravity. Its max and ignore distances
        // are both 6.
        GhostController ghost = Enemy<GhostController>("Ghost", 62, 2, "Ghost", 10, null);
        ghost.gameObject.AddComponent<CircleCollider2D>();
        ghost.enemy_speed = 2;
        ghost.minDistance = 1;
        ghost.maxDistance = ghost.ignoreDistance = 6;
        ghost.stunDistance = 2.5f;
        ghost.stunTimer = 3;
        ghost.stunPlayerForX = 1;

        // The chandelier's body starts with gravity 0, and the Chandelier component keeps its own
        // gravityScale of 1.
        GameObject chandelierObject = Make("Chandelier", 70, 6, layer: "Ignore Raycast");
        Body(chandelierObject, 0);
        Box<PolygonCollider2D>(chandelierObject, 1, 1, true);
        Chandelier chandelier = chandelierObject.AddComponent<Chandelier>();
        chandelier.damageToGive = 20;
        chandelier.gravityScale = 1;

        Interactable("Soul", 78, InteractableObjectController.InteractableObjects.Soul);
        // Both doors must be children of one object and be named Door1 and Door2, since toggleDoor
        // finds the partner through the parent. Door1 at x 85 sends the player to x 95, and Door2
        // sends it back, across the wall at 90.
        GameObject doors = Make("Doors");
        Interactable("Door1", 85, InteractableObjectController.InteractableObjects.Door, doors);
        Interactable("Door2", 95, InteractableObjectController.InteractableObjects.Door, doors).doorType = InteractableObjectController.doorTypeSelect.doorTwo;
        Box<PolygonCollider2D>(Make("Wall", 90, 10, tag: "Ground", layer: "Ground"), 1, 20);
        Box<PolygonCollider2D>(Make("ExitDoor", 105, 1), 1, 2, true);
    }

    static void Boss()
    {
        // The won menu is built before Common so it can be handed to the GameManager. SoulsText is
        // active but sits inside the inactive menu.
        GameObject gameWonMenu = Text("GameWonMenu", "You won!");
        Make("Title", parent: gameWonMenu);
        Text("SoulsText", "", Make("Panel", parent: gameWonMenu), true);
        Common("Menu", 50, Dagger(), gameWonMenu);
        // This must come after Common, which creates the HUD that Find looks up. Program's state
        // line reads this slider.
        Make("slider_BossHealth", parent: GameObject.Find("HUD")).AddComponent<Slider>().value = 1;

        // The mummy's mass is raised to 1000 after Enemy set it to 20, and its Eyes child sits 1
        // above its centre.
        MummyController mummy = Enemy<MummyController>("Mummy", 20, 1.5f, "Enemy", 40, Arrow());
        Box<CapsuleCollider2D>(mummy.gameObject, 2, 3);
        mummy.gameObject.GetComponent<Rigidbody2D>().mass = 1000;
        mummy.gameObject.AddComponent<LineRenderer>();
        Make("Eyes", 20, 2.5f, mummy.gameObject);
        mummy.enemy_rangedDamage = 5;
        mummy.canFireTimer = 3;
        mummy.bandageSpread = 2;
        mummy.normal = mummy.GetComponent<SpriteRenderer>().sprite;
        mummy.red = new Sprite { name = "Red" };
        mummy.GameWonScreen = gameWonMenu;
    }
}
