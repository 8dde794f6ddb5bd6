/*
 * Builds the gameplay scene in code. Build first creates the player, camera, HUD, result screen
 * and spawn manager objects with their main scripts, so each later builder can take references to
 * the others. It then adds the shared menu screens under a "UI" root with no main menu. Next come,
 * in order, the effect pools, player and checkpoints, aim and guns, spawn manager with sharks and
 * boss, HUD with powers and tutorial, the result screen, and last the aircraft, ship and ground
 * enemies. Objects meant only for copying are made hidden and passed to SceneKit.Prefab once all
 * their parts are added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene New_Swamp, built from the game's classes with their fields set as the scene
/// would set them: the player's boat with its guns and aim, the HUD with its pause and tutorial
/// panels, the in-play store and top bar, the shark spawn manager with its spawn points, shark and
/// boss prefabs and boss paths, the effect pools, the checkpoints, the airstrike, the mines and the
/// result screen. Ground, air and sea enemies are prefabs kept in EnemyPrefabs for their callers.
/// </summary>
public static class SwampScene
{
    /// <summary>
    /// The enemy prefabs of the last build by kind: "plane", "copter", "ship", "tank", "soldier".
    /// </summary>
    public static Dictionary<string, EnemyScript> EnemyPrefabs;

    /// <summary>
    /// Shared origin for the player, the checkpoint row and the jet; Point3, for example, is placed
    /// at (0, 5, 0) + (0, 0, -60) = (0, 5, -60).
    /// </summary>
    static readonly Vector3 PLAYER_POSITION = new Vector3(0, 5, 0);

    public static void Build()
    {
        // The camera is a child one unit up, at (0, 6, 0) in the world; its MainCamera tag,
        // together with the Camera component BuildAim adds, is what Camera.main returns, which
        // Commands.Look uses as the aim.
        GameObject player = SceneKit.Make("Player", null, true, "Player");
        player.transform.position = PLAYER_POSITION;
        GameObject cam = SceneKit.Make("Main Camera", player, true, "MainCamera");
        cam.transform.localPosition = new Vector3(0, 1, 0);
        GameObject hud = SceneKit.Make("HUD", null, true, "Hud");
        GameObject result = SceneKit.Make("LevelCompleteFail", null, false);
        GameObject spawner = SceneKit.Make("SpawnManager", null, true, "SpawnManager");

        // Every main script is added before any builder runs, since the builders pass these
        // components to one another.
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        MouseLook look = cam.AddComponent<MouseLook>();
        HudScript hudScript = hud.AddComponent<HudScript>();
        LevelCompleteFailScript resultScript = result.AddComponent<LevelCompleteFailScript>();
        EnemySpawnManager spawnManager = spawner.AddComponent<EnemySpawnManager>();

        // The top bar, the store in play with its tutorial, the level selection, rate-us and the
        // cash/gem panel, as the menus hold them.
        MenuUi ui = MenuScenes.BuildUi(SceneKit.Make("UI", null), null);
        // The top bar from BuildUi gets this scene's result screen, the one link BuildUi cannot
        // make itself.
        ui.TopBar.levelComplete = result;
        BuildPools();
        BuildPlayer(playerScript, look, hudScript, spawnManager);
        BuildAim(look, playerScript, hud);
        BuildSpawnManager(spawnManager);
        BuildHud(hudScript, playerScript, ui.Store.gameObject, result, spawnManager);
        BuildResult(resultScript, hudScript, playerScript, ui);
        BuildEnemies();
    }

    // ---------------------------------------------------------------- player, aim and guns

    static void BuildPlayer(PlayerScript player, MouseLook look, HudScript hud, EnemySpawnManager spawnManager)
    {
        GameObject go = player.gameObject;
        // The boat's body, which rockets hit. Its top is 0.9 below the camera, where the aim's ray
        // starts, and its corners 1.4 aside, so the ray clears it even at the lowest aim (20 degrees down).
        BoxCollider body = go.AddComponent<BoxCollider>();
        body.center = new Vector3(0, -1.9f, 0);
        body.size = new Vector3(2, 4, 2);
        // The NavMeshAgent, with speed 10, sits on the player object itself beside the body
        // collider.
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 10;

        player.timer = go.AddComponent<Timer>();
        player.spawnManager = spawnManager;
        player.hudScript = hud;
        player.controlScript = look;
        player.gameOverdelay = 1;
        player.completeSound = go.AddComponent<AudioSource>();
        // The shake component goes on the camera object rather than the player, with strength 0.3.
        player.shake = look.gameObject.AddComponent<CameraShake>();
        player.shake.shake = 0.3f;

        // The visible boat is a child two units below the player origin, and both the wobble and
        // movTransform point at it rather than at the player object.
        GameObject boat = SceneKit.Make("Boat", go);
        boat.transform.localPosition = new Vector3(0, -2, 0);
        player.wobble = boat.AddComponent<ShipWobble>();
        player.movTransform = boat.transform;
        // The shield and the shark mark start at scale zero rather than hidden, so they stay
        // active with no size.
        player.shield = SceneKit.Make("Shield", go);
        player.shield.transform.localScale = Vector3.zero;

        GameObject hudObject = hud.gameObject;
        // The hit sprite, blood splat and shark mark are children of the HUD object, not the
        // player; only the hit sprite starts hidden.
        player.hitSprite = SceneKit.Add<tk2dSprite>("HitSprite", hudObject, false);
        player.BloodSplat = SceneKit.Add<tk2dSpriteAnimator>("BloodSplat", hudObject);
        player.sharkMark = SceneKit.Make("SharkMark", hudObject);
        player.sharkMark.transform.localScale = Vector3.zero;

        // Checkpoints Point1..Point8 behind the start, each with the guns placed there.
        GameObject checkpoints = SceneKit.Make("Checkpoints", null);
        player.GunsCheckPoint = new CheckPointGuns[8];
        for (int i = 0; i < 8; i++)
        {
            // Point places each checkpoint by world position, 30 units further back per index, so
            // Point1 sits at the player's start and Point8 at (0, 5, -210); each holds five active
            // slots, Gun1 to Gun5.
            GameObject point = Point("Point" + (i + 1), checkpoints, PLAYER_POSITION + new Vector3(0, 0, -30 * i));
            CheckPointGuns guns = point.AddComponent<CheckPointGuns>();
            guns.Gun1 = SceneKit.Make("Gun1", point);
            guns.Gun2 = SceneKit.Make("Gun2", point);
            guns.Gun3 = SceneKit.Make("Gun3", point);
            guns.Gun4 = SceneKit.Make("Gun4", point);
            guns.Gun5 = SceneKit.Make("Gun5", point);
            player.GunsCheckPoint[i] = guns;
        }

        // The switcher gets one starting position, the first checkpoint, and one spawn manager, so
        // both arrays have length one; the camera's MouseLook gets it as LevelSwitcher.
        GameObject switcher = SceneKit.Make("LevelSwitchHandler", null);
        LevelSwitchHandler levels = switcher.AddComponent<LevelSwitchHandler>();
        levels.player = player;
        levels.hud = hud;
        levels.levelStartingPositions = new Transform[] { checkpoints.transform.GetChild(0) };
        levels.levelSpawnManagers = new EnemySpawnManager[] { spawnManager };
        look.LevelSwitcher = levels;
    }

    static void BuildAim(MouseLook look, PlayerScript player, GameObject hud)
    {
        GameObject cam = look.gameObject;
        // Camera.main needs both the MainCamera tag set in Build and this component.
        cam.AddComponent<Camera>();
        look.drag = cam.AddComponent<DragRecognizer>();
        // A 300 pixel drag turns the aim 60 degrees.
        look.sensitivity = 6;
        // The five cast points are children of the camera at its origin, since Make zeroes each
        // child's local position and nothing moves them.
        look.bulletCastPoint = SceneKit.Make("BulletCastPoint", cam).transform;
        look.bulletCastPointLeft = SceneKit.Make("BulletCastPointLeft", cam).transform;
        look.bulletCastPointRight = SceneKit.Make("BulletCastPointRight", cam).transform;
        look.bulletCastPointUp = SceneKit.Make("BulletCastPointUp", cam).transform;
        look.bulletCastPointDown = SceneKit.Make("BulletCastPointDown", cam).transform;

        // The Guns container starts hidden, and the same object goes to MouseLook and to the
        // player.
        GameObject guns = SceneKit.Make("Guns", cam, false);
        look.Guns = guns;
        player.guns = guns;
        GameObject[] gun = new GameObject[5];
        Animator[] left = new Animator[5], right = new Animator[5];
        GameObject[] muzzleLeft = new GameObject[5], muzzleRight = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Gun > Body > Left/Right > front and two side barrels, as updateGun walks them.
            gun[i] = SceneKit.Make("Gun" + (i + 1), guns, i == 0);
            GameObject gunBody = SceneKit.Make("Body", gun[i]);
            GameObject l = GunSide("Left", gunBody, new Vector3(-0.5f, -0.4f, 1));
            GameObject r = GunSide("Right", gunBody, new Vector3(0.5f, -0.4f, 1));
            left[i] = l.AddComponent<Animator>();
            right[i] = r.AddComponent<Animator>();
            muzzleLeft[i] = SceneKit.Make("Muzzle", l, false);
            muzzleRight[i] = SceneKit.Make("Muzzle", r, false);
        }
        look.Gun1 = gun[0]; look.Gun2 = gun[1]; look.Gun3 = gun[2]; look.Gun4 = gun[3]; look.Gun5 = gun[4];
        look.Gun1Left = left[0]; look.Gun2Left = left[1]; look.Gun3Left = left[2]; look.Gun4Left = left[3]; look.Gun5Left = left[4];
        look.Gun1Right = right[0]; look.Gun2Right = right[1]; look.Gun3Right = right[2]; look.Gun4Right = right[3]; look.Gun5Right = right[4];
        look.Gun1MuzzleLeft = muzzleLeft[0]; look.Gun2MuzzleLeft = muzzleLeft[1]; look.Gun3MuzzleLeft = muzzleLeft[2];
        look.Gun4MuzzleLeft = muzzleLeft[3]; look.Gun5MuzzleLeft = muzzleLeft[4];
        look.Gun1MuzzleRight = muzzleRight[0]; look.Gun2MuzzleRight = muzzleRight[1]; look.Gun3MuzzleRight = muzzleRight[2];
        look.Gun4MuzzleRight = muzzleRight[3]; look.Gun5MuzzleRight = muzzleRight[4];
        // The fire points are Gun1's Left and Right sides, reached as the parents of its two
        // muzzles.
        look.firePoints = new Transform[] { muzzleLeft[0].transform.parent, muzzleRight[0].transform.parent };

        // Ten gun sounds and a shell sound, all AudioSources on the camera object.
        look.gunSounds = new AudioSource[10];
        for (int i = 0; i < 10; i++)
        {
            look.gunSounds[i] = cam.AddComponent<AudioSource>();
        }
        look.shellSound = cam.AddComponent<AudioSource>();

        // The blood splat is hidden at the scene root and, unlike the bullet, is not passed to
        // SceneKit.Prefab.
        GameObject bloodSplat = SceneKit.Make("BulletBlood", null, false);
        look.BloodSplat = bloodSplat;

        // The five bullet marks and the fire button sit under the HUD object; the reload text
        // starts hidden.
        GameObject bulletsBar = SceneKit.Make("Bullets", hud);
        look.bullets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            look.bullets[i] = SceneKit.Make("Bullet" + (i + 1), bulletsBar);
        }
        look.reloadText = SceneKit.Make("ReloadText", hud, false);
        look.FireButton = SceneKit.Add<tk2dSprite>("FireButton", hud);

        // The gun's bullets (the player's own turret shots) and their explosion.
        Explosion explosion = SceneKit.Add<Explosion>("Explosion", null, false);
        // The explosion gets its half-second duration and a straight 0-to-1 curve before
        // SceneKit.Prefab marks it, and the bullet then holds that marked object.
        explosion.duration = 0.5f;
        explosion.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        SceneKit.Prefab(explosion.gameObject);
        Bullet bullet = SceneKit.Add<Bullet>("Bullet", null, false);
        // This collider is added directly, so unlike the ones from Collider it is not a trigger.
        bullet.gameObject.AddComponent<BoxCollider>();
        bullet.explosionPrefab = explosion;
        bullet.shootSpeed = 60;
        SceneKit.Prefab(bullet.gameObject);
        look.bulletPrefab = bullet;
    }

    static GameObject GunSide(string name, GameObject parent, Vector3 position)
    {
        // The three barrels sit at the side's origin, each with a renderer using a new material on
        // the Diffuse shader found by name.
        GameObject side = SceneKit.Make(name, parent);
        side.transform.localPosition = position;
        Barrel("Front", side);
        Barrel("Side1", side);
        Barrel("Side2", side);
        return side;
    }

    static void Barrel(string name, GameObject parent)
    {
        GameObject barrel = SceneKit.Make(name, parent);
        barrel.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
    }

    // ---------------------------------------------------------------- pools

    static void BuildPools()
    {
        // The pool handler is active at the scene root; each template below is made hidden, set
        // up, marked and then stored in it.
        PoolHandler pools = SceneKit.Add<PoolHandler>("PoolHandler", null);

        RocketScript rocket = SceneKit.Add<RocketScript>("Rocket", null, false);
        rocket.movementSpeed = 30;
        // A 1 x 1 x 2 trigger box at the rocket's origin; the ship rocket gets the same speed and
        // box.
        Collider(rocket.gameObject, Vector3.zero, new Vector3(1, 1, 2));
        pools.rocketPrefab = Prefab(rocket);

        ShipRocketScript shipRocket = SceneKit.Add<ShipRocketScript>("ShipRocket", null, false);
        shipRocket.movementSpeed = 30;
        Collider(shipRocket.gameObject, Vector3.zero, new Vector3(1, 1, 2));
        pools.shipRocketPrefab = Prefab(shipRocket);

        // The fire effect is recycled after 0.3 seconds, moves at 100, and gets a Diffuse material
        // and a five-entry texture array.
        FireEffectParticleScript fire = SceneKit.Add<FireEffectParticleScript>("FireEffect", null, false);
        fire.recycleTime = 0.3f;
        fire.movementSpeed = 100;
        fire.currentMaterial = new Material(Shader.Find("Diffuse"));
        fire.fireTextures = new Texture[5];
        pools.fireEffectPrefab = Prefab(fire);

        // The blood splash's emitter and the spit's ParticleSystem go on their own objects, with
        // their delays and times set before marking.
        DeathBloodParticleScript blood = SceneKit.Add<DeathBloodParticleScript>("BloodSplash", null, false);
        blood.emitter = blood.gameObject.AddComponent<ParticleEmitter>();
        blood.startDelay = 0.1f;
        blood.animTime = 1;
        pools.bloodSplashPrefab = Prefab(blood);

        SpitParticleScript spit = SceneKit.Add<SpitParticleScript>("Spit", null, false);
        spit.ps = spit.gameObject.AddComponent<ParticleSystem>();
        spit.recycleTime = 2;
        pools.spitPrefab = Prefab(spit);

        // Counts for rockets (10), fire effects (10) and blood splashes (5).
        pools.rocketQuantity = 10;
        pools.fireEffectQuantity = 10;
        pools.bloodSplashQuantity = 5;
    }

    /// <summary>
    /// Marks the component's object and returns the same component, so a builder can mark and
    /// assign in one expression.
    /// </summary>
    static T Prefab<T>(T component) where T : Component
    {
        SceneKit.Prefab(component.gameObject);
        return component;
    }

    static BoxCollider Collider(GameObject go, Vector3 center, Vector3 size)
    {
        // Each box made here is a trigger: rocket, shark body and head, enemy, bomb blast and mine
        // boxes; boxes added directly, such as the player's body and the bullet's, are not.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = true;
        return box;
    }

    // ---------------------------------------------------------------- sharks and bosses

    static void BuildSpawnManager(EnemySpawnManager spawnManager)
    {
        // The level root sits at the world origin, so the world positions Point sets equal the
        // local ones under it.
        GameObject level = SceneKit.Make("Swamp", null);
        GameObject points = SceneKit.Make("SharkSpawnPoints", level);
        float[] angles = { -40, -20, 0, 20, 40 };
        for (int i = 0; i < angles.Length; i++)
        {
            float rad = angles[i] * Mathf.Deg2Rad;
            // Five points on an arc of radius 90 around the origin at y 0: the 0 degree point is
            // (0, 0, 90), the -40 degree one about (-57.9, 0, 68.9) and the 20 degree one about
            // (30.8, 0, 84.6).
            Point("SpawnPoint" + (i + 1), points, new Vector3(90 * Mathf.Sin(rad), 0, 90 * Mathf.Cos(rad)));
        }
        spawnManager.SharkSpawnPointParent = points;
        spawnManager.tutorialPoints = new GameObject[]
        {
            Point("TutorialPoint1", level, new Vector3(-10, 0, 60)),
            Point("TutorialPoint2", level, new Vector3(10, 0, 60))
        };
        spawnManager.levelCompleteOrBossShowDelay = 2;

        // The four sharks differ only in script type, movement, hit damage and canSpit, and of
        // these only the orange one can spit.
        spawnManager.graySharkPrefab = Shark<GraySharkScript>("GrayShark", SharkMovementScript.MovementType.Straight, 20, false);
        spawnManager.greenSharkPrefab = Shark<GreenSharkScript>("GreenShark", SharkMovementScript.MovementType.Wave, 15, false);
        spawnManager.orangeSharkPrefab = Shark<OrangeSharkScript>("OrangeShark", SharkMovementScript.MovementType.Straight, 25, true);
        spawnManager.blackSharkPrefab = Shark<BlackSharkScript>("BlackShark", SharkMovementScript.MovementType.Circle, 30, false);
        spawnManager.bossPrefab = Boss();

        // The boss spawns at z 120, beyond the spawn arc of radius 90.
        spawnManager.bossSpawnPoint = Point("BossSpawnPoint", level, new Vector3(0, 0, 120)).transform;
        spawnManager.bossWaypointParent = BossPaths(level);

        // The boat that brings the boss in on boss levels: it sails to its dock's place.
        GameObject dock = Point("BoatDock", level, new Vector3(25, 0, 10));
        // Made through the params overload, so it is active, and placed 100 units past its dock:
        // world (25, 0, 110).
        GameObject boat = SceneKit.Make("BossBoat", dock, typeof(BoatBehavior));
        boat.transform.localPosition = new Vector3(0, 0, 100);
        spawnManager.boat = boat;
    }

    static GameObject Point(string name, GameObject parent, Vector3 position)
    {
        // Parents first, then sets the world position, so the result does not depend on where the
        // parent is.
        GameObject point = SceneKit.Make(name, parent);
        point.transform.position = position;
        return point;
    }

    /// <summary>
    /// A shark prefab: its body collider as large as the body, a head collider for the kill shot, the
    /// fins and no-fins models with the snake animations, the health bar, the target mark and sounds.
    /// </summary>
    static T Shark<T>(string name, SharkMovementScript.MovementType movement, float hitDamage, bool canSpit) where T : BaseSharkScript
    {
        // The shark is tagged "enemy" and hidden; SharkBody adds the colliders and parts before
        // the movement script, and SceneKit.Prefab runs last so the mark covers every child.
        GameObject go = SceneKit.Make(name, null, false, "enemy");
        T shark = go.AddComponent<T>();
        SharkBody(shark, false);

        SharkMovementScript move = go.AddComponent<SharkMovementScript>();
        move.baseShark = shark;
        move.Movement = movement;
        // All sharks share these speeds, distances and delays; only movement, hitDamage and
        // canSpit come from the caller.
        move.movementSpeed = 12;
        move.hitDamage = hitDamage;
        move.hitDistance = 12;
        move.returnDistnace = 35;
        move.circlStopDistance = 30;
        move.circleSpeed = 20;
        move.jumpAtDistance = 20;
        move.killDistance = 10;
        move.attackDelay = 1;
        move.canSpit = canSpit;
        move.killshotDelay = 3;
        // The shark and its movement script reference each other, baseShark on one side and
        // movement on the other.
        shark.movement = move;
        shark.recycleDelay = 2;

        SceneKit.Prefab(go);
        return shark;
    }

    static void SharkBody(BaseSharkScript shark, bool boss)
    {
        GameObject go = shark.gameObject;
        // s scales each size and offset for the boss: the head box centred at (0, 1, 5) with side
        // 4 becomes (0, 3, 15) with side 12, and the body grows from 4 x 4 x 12 to 12 x 12 x 36.
        float s = boss ? 3 : 1;
        // The body collider first, so the object's collider is the body's.
        shark.bodyCollider = Collider(go, new Vector3(0, 0, 0), new Vector3(4, 4, 12) * s);
        shark.headCollider = Collider(go, new Vector3(0, 1, 5) * s, new Vector3(4, 4, 4) * s);
        // The head collider starts disabled, as does the HealthScript below.
        shark.headCollider.enabled = false;

        // Both models get the same eight clips, but the animator is given the Animation of the
        // no-fins model, which is the one left active.
        shark.FinsModel = SceneKit.Make("FinsModel", go, false);
        shark.NoFinsModel = SceneKit.Make("NoFinsModel", go);
        SnakeClips(shark.FinsModel);
        Animation anim = SnakeClips(shark.NoFinsModel);
        SnakeAnimator animator = go.AddComponent<SnakeAnimator>();
        animator.anim = anim;
        animator.isBoss = boss;
        animator.idleAnimSpeed = animator.SwimAnimSpeed = animator.DieAnimSpeed = animator.AttackAnimSpeed = 1;
        shark.anim = animator;

        shark.isBoss = boss;
        shark.healthScript = go.AddComponent<HealthScript>();
        shark.healthScript.enabled = false;
        // The death particles and target sprite start hidden; the spit point sits at (0, 1, 6), or
        // (0, 3, 18) for the boss.
        shark.particles = SceneKit.Add<ParticleEmitter>("DeathParticles", go, false);
        shark.targetSprite = SceneKit.Make("TargetSprite", go, false);
        shark.spitPoint = SceneKit.Make("SpitPoint", go);
        shark.spitPoint.transform.localPosition = new Vector3(0, 1, 6) * s;
        shark.deathSound = go.AddComponent<AudioSource>();
        shark.flyBySound = go.AddComponent<AudioSource>();
        shark.biteSound = go.AddComponent<AudioSource>();
        shark.swimSound = go.AddComponent<AudioSource>();
        shark.spitSound = go.AddComponent<AudioSource>();
        // Seven AudioSources in all on the shark object, two of them for the roar array.
        shark.roarSound = new AudioSource[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
    }

    static Animation SnakeClips(GameObject model)
    {
        // One empty clip under each name, so playing any of these eight names finds a clip.
        Animation anim = model.AddComponent<Animation>();
        foreach (string clip in new[] { "idle", "move", "death", "attack1", "attack2", "attack3", "biteForward", "biteBack" })
        {
            anim.AddClip(new AnimationClip(), clip);
        }
        return anim;
    }

    static BossSharkScript Boss()
    {
        // The boss goes through the same SharkBody with boss set, so its parts are three times
        // larger, and it gets BossAiScript in place of a SharkMovementScript, with damages 15, 10
        // and 5 for hit, spit and bite.
        GameObject go = SceneKit.Make("BossShark", null, false, "enemy");
        BossSharkScript boss = go.AddComponent<BossSharkScript>();
        SharkBody(boss, true);
        boss.recycleDelay = 2;
        BossAiScript ai = go.AddComponent<BossAiScript>();
        ai.baseShark = boss;
        ai.movementSpeed = 15;
        ai.rotationSpeed = 3;
        ai.attackDistance = 60;
        ai.hitTime = 3;
        ai.spitTime = 1;
        ai.biteTime = 3;
        ai.biteAttackInterval = 1;
        ai.hitDamageValue = 15;
        ai.spitDamageValue = 10;
        ai.biteDamageValue = 5;
        boss.aiScript = ai;
        SceneKit.Prefab(go);
        return boss;
    }

    /// <summary>
    /// The boss's paths Path1..Path4, each a few points named 0..n-1 around the boat.
    /// </summary>
    static GameObject BossPaths(GameObject level)
    {
        GameObject parent = SceneKit.Make("BossPaths", level);
        // Four paths of two points each; "" + j names them "0" and "1", each point gets delay 0.5,
        // and all lie between z 30 and z 80, closer in than the boss spawn point at z 120.
        Vector3[][] paths =
        {
            new[] { new Vector3(-30, 0, 70), new Vector3(0, 0, 40) },
            new[] { new Vector3(40, 0, 60), new Vector3(10, 0, 45) },
            new[] { new Vector3(-40, 0, 50), new Vector3(0, 0, 30) },
            new[] { new Vector3(30, 0, 80), new Vector3(0, 0, 60) }
        };
        for (int i = 0; i < paths.Length; i++)
        {
            GameObject path = SceneKit.Make("Path" + (i + 1), parent);
            for (int j = 0; j < paths[i].Length; j++)
            {
                PointData point = SceneKit.Add<PointData>("" + j, path);
                point.transform.position = paths[i][j];
                point.delay = 0.5f;
            }
        }
        return parent;
    }

    // ---------------------------------------------------------------- HUD, powers and tutorial

    static void BuildHud(HudScript hud, PlayerScript player, GameObject store, GameObject result, EnemySpawnManager spawnManager)
    {
        GameObject go = hud.gameObject;
        // HUDItems holds the power and pause buttons, the health bar and the level label, and the
        // player keeps it.
        GameObject items = SceneKit.Make("HUDItems", go);
        player.HUDItems = items;

        // The powers: airstrike, shield, mines.
        AirStrikeScript strike = SceneKit.Add<AirStrikeScript>("AirStrike", null);
        strike.player = player.gameObject;
        strike.jet = SceneKit.Make("F22", strike.gameObject, false);
        // The jet starts hidden 40 above and 30 ahead of the player's start, at (0, 45, 30).
        strike.jet.transform.position = PLAYER_POSITION + new Vector3(0, 40, 30);
        // A frame's step (SPEED / 30) stays inside the 0.2 window either side of the player's z.
        strike.SPEED = 9;
        strike.bombPrefab = Bomb();
        strike.jetSound = strike.gameObject.AddComponent<AudioSource>();
        strike.launchSound = strike.gameObject.AddComponent<AudioSource>();

        PowerMineScript mines = SceneKit.Add<PowerMineScript>("Mines", null);
        mines.player = player.gameObject;
        mines.minePrefab = Mine();

        // Three power buttons send their handlers to the airstrike, the player and the mines;
        // health-up and power-up get no target, and the tutorial receives all five as GameObjects.
        GameObject btnAirstrike = SceneKit.Button("AirstrikeButton", items, strike.gameObject, "launchStrike").gameObject;
        GameObject btnInVul = SceneKit.Button("ShieldButton", items, player.gameObject, "enableShield").gameObject;
        GameObject btnMines = SceneKit.Button("MinesButton", items, mines.gameObject, "deployMines").gameObject;
        GameObject btnHealthUp = SceneKit.Button("HealthUpButton", items).gameObject;
        GameObject btnPowerUp = SceneKit.Button("PowerUpButton", items).gameObject;

        // The pause panel is tagged "Pause" and hidden; the pause button sits among the HUD items
        // and the resume button inside the panel, both sending to the HUD object.
        GameObject pause = SceneKit.Make("PausePanel", go, false, "Pause");
        hud.pausePanel = pause;
        SceneKit.Button("PauseButton", items, go, "onBackPause");
        SceneKit.Label("PausedText", pause, "Paused");
        SceneKit.Button("ResumeButton", pause, go, "OnResumePressed");

        // The panel, its background and its arrow start hidden; Dialog hides each dialog and
        // points its Continue button at this panel, where TutorialScript is.
        GameObject tutorialPanel = SceneKit.Make("TutorialPanel", go, false);
        hud.TutorialPanel = tutorialPanel;
        TutorialScript tutorial = tutorialPanel.AddComponent<TutorialScript>();
        tutorial.player = player;
        tutorial.hud = hud;
        tutorial.bg = SceneKit.Make("Background", tutorialPanel, false);
        tutorial.welcomeDialog = SceneKit.Dialog(tutorialPanel, "WelcomeDialog", "Welcome aboard! Sea monsters are coming for your boat.", "OnWelcomeContinuePressed");
        tutorial.moveDialog = SceneKit.Dialog(tutorialPanel, "MoveDialog", "Drag to aim: the guns fire at a monster under the crosshair.", "OnTouchContinuePressed");
        tutorial.instructionDialogue = SceneKit.Dialog(tutorialPanel, "InstructionDialog", "Keep an eye on your health and on the powers.", "OnRojerThat");
        tutorial.killMoreDialog = SceneKit.Dialog(tutorialPanel, "KillShotDialog", "The last monster jumps at you: shoot its head while time slows down!", "OnKillShotContinuePressed");
        tutorial.tutorialCompleteDialog = SceneKit.Dialog(tutorialPanel, "TutorialCompleteDialog", "Tutorial complete!", "onTutorialContinuePressed");
        tutorial.tutorial2Dialog = SceneKit.Dialog(tutorialPanel, "Tutorial2Dialog", "The powers are yours now.", "onTutorial2DialogPressed");
        tutorial.instructionArrow = SceneKit.Make("InstructionArrow", tutorialPanel, false);
        tutorial.btnAirstrike = btnAirstrike;
        tutorial.btnInVul = btnInVul;
        tutorial.btnMines = btnMines;
        tutorial.btnHealthUp = btnHealthUp;
        tutorial.btnPowerUp = btnPowerUp;

        HudFields(hud, items, store, result, spawnManager, mines);
    }

    static void HudFields(HudScript hud, GameObject items, GameObject store, GameObject result, EnemySpawnManager spawnManager, PowerMineScript mines)
    {
        // The store here is the one BuildUi made under the UI root, and the HUD camera is a second
        // Camera on a child of the HUD.
        hud.store = store;
        hud.resultScreen = result;
        hud.spawnManager = spawnManager;
        hud.powerMines = mines;
        hud.healthBar = SceneKit.Make("HealthBar", items).transform;
        hud.txtLevel = SceneKit.Label("LevelLabel", items);
        hud.hudCamera = SceneKit.Add<Camera>("HudCamera", hud.gameObject);
    }

    static AirStrikeBomb Bomb()
    {
        // The explosion child is named Constants.N_A_EXPLOSION, and the 40-unit trigger box sits
        // on that child, not on the bomb; Prefab marks the bomb together with both.
        AirStrikeBomb bomb = SceneKit.Add<AirStrikeBomb>("Bomb", null, false);
        bomb.gameObject.AddComponent<MeshRenderer>();
        bomb.gameObject.AddComponent<AudioSource>();
        // The blast: its collider reaches the sharks around the bomb once it goes off.
        bomb.particles = SceneKit.Add<ParticleEmitter>(Constants.N_A_EXPLOSION, bomb.gameObject);
        Collider(bomb.particles.gameObject, Vector3.zero, new Vector3(40, 40, 40));
        return Prefab(bomb);
    }

    static MineItemScript Mine()
    {
        // The mine is named Constants.N_MINE, with a flat 2 x 1 x 2 trigger and an Explosion
        // particle child.
        MineItemScript mine = SceneKit.Add<MineItemScript>(Constants.N_MINE, null, false);
        mine.gameObject.AddComponent<MeshRenderer>();
        Collider(mine.gameObject, Vector3.zero, new Vector3(2, 1, 2));
        mine.particles = SceneKit.Add<ParticleEmitter>("Explosion", mine.gameObject);
        return Prefab(mine);
    }

    // ---------------------------------------------------------------- top bar, store, result

    static void BuildResult(LevelCompleteFailScript result, HudScript hud, PlayerScript player, MenuUi ui)
    {
        GameObject go = result.gameObject;
        result.hud = hud;
        result.player = player;
        result.failSound = go.AddComponent<AudioSource>();
        result.completeSound = go.AddComponent<AudioSource>();

        // The stats and rewards panels sit under OtherRoot; the count and value fields get the
        // very label objects the text fields hold, so each pair refers to one object.
        GameObject root = SceneKit.Make("OtherRoot", go);
        result.OtherRoot = root;
        result.StatsPanel = SceneKit.Make("StatsPanel", root);
        result.RewardsPanel = SceneKit.Make("RewardsPanel", root);
        result.CashText = SceneKit.Label("CashText", result.RewardsPanel);
        result.CoinsText = SceneKit.Label("CoinsText", result.RewardsPanel);
        result.PlayerHealthText = SceneKit.Label("PlayerHealthText", result.StatsPanel);
        result.txtLevel = SceneKit.Label("LevelText", result.StatsPanel);
        result.txtHeadshots = SceneKit.Label("HeadshotsText", result.StatsPanel);
        result.txtScore = SceneKit.Label("ScoreText", result.StatsPanel);
        result.MissionCount = result.txtLevel.gameObject;
        result.HeadshotCount = result.txtHeadshots.gameObject;
        result.ScoreCount = result.txtScore.gameObject;
        result.CoinImage = SceneKit.Make("CoinImage", result.RewardsPanel);
        result.CashImage = SceneKit.Make("CashImage", result.RewardsPanel);
        result.CoinValueText = result.CoinsText.gameObject;
        result.CashValueText = result.CashText.gameObject;
        // The win and fail texts, the medal root and each medal start hidden.
        result.WinText = SceneKit.Label("WinText", root, "Level complete!", false).gameObject;
        result.FailText = SceneKit.Label("FailText", root, "Level failed", false).gameObject;

        result.medalParent = SceneKit.Make("Medals", root);
        result.MedalsRoot = SceneKit.Make("MedalsRoot", result.medalParent, false);
        result.GoldMedal = SceneKit.Label("GoldMedal", result.MedalsRoot, "Gold medal", false).gameObject;
        result.SilverMedal = SceneKit.Label("SilverMedal", result.MedalsRoot, "Silver medal", false).gameObject;
        result.BrawnsMedal = SceneKit.Label("BronzeMedal", result.MedalsRoot, "Bronze medal", false).gameObject;

        // The four buttons: next, retry, home and level selection.
        result.btnContinue = SceneKit.Button("NextButton", go, go, "OnNext").gameObject;
        // Each button sends to the result object; the level selection button is kept in no field,
        // and Continue_Btn and Retry_Button alias the next and retry buttons.
        result.btnRetry = SceneKit.Button("RetryButton", go, go, "OnRetry").gameObject;
        result.Home_Btn = SceneKit.Button("HomeButton", go, go, "OnHome").gameObject;
        SceneKit.Button("LevelSelectionButton", go, go, "onLevelSelection");
        result.Continue_Btn = result.btnContinue;
        result.Retry_Button = result.btnRetry;

        // Rate-us (offered by the result screen) and the buy-weapon offer (shown after a tryout
        // level) sit on the result screen and go with it.
        result.rateUs = ui.RateUs;
        ui.RateUs.transform.parent = go.transform;
        ui.BuyWeapon.transform.parent = go.transform;
        result.buyWeaponDialog = ui.BuyWeapon.gameObject;
        // The link goes both ways: the result keeps the selection screen, and the selection keeps
        // the result as LevelScript.
        result.LevelSelectionPanel = ui.LevelSelect.gameObject;
        ui.LevelSelect.LevelScript = result;
        // Both arrays are set empty rather than left null.
        result.DestroySections = new GameObject[0];
        result.DestroyText = new GameObject[0];
    }

    // ---------------------------------------------------------------- aircraft, ships and ground enemies

    static void BuildEnemies()
    {
        // A new dictionary on each build, so the prefabs of an earlier build are dropped from it.
        EnemyPrefabs = new Dictionary<string, EnemyScript>();

        // A machine-gun plane flying straight in, firing a burst once within reach.
        EnemyPlaneMGScript plane = Enemy<EnemyPlaneMGScript>("plane", new Vector3(8, 2, 10));
        Mover(plane, GenericMovementScript.MovementType.Straight, 30, false);
        // Cannon's numbers are damage, fire rate and shots: the plane does 2 at rate 0.3 over 5
        // shots, the copter 5 at rate 2 with 0 shots.
        Cannon(plane, GenericCannonScript.PlaneType.JetPlane, GenericCannonScript.GunType.MachineGun, 2, 0.3f, 5);

        // A copter that flies in, circles the boat and fires rockets at it.
        EnemyCopterScript copter = Enemy<EnemyCopterScript>("copter", new Vector3(6, 3, 6));
        Mover(copter, GenericMovementScript.MovementType.Helicopter_Circle, 20, true);
        // These two settings are on the movement script Mover has just added, so they must come
        // after it.
        copter.movementScript.copterStopDistance = 40;
        copter.movementScript.circleSpeed = 20;
        Cannon(copter, GenericCannonScript.PlaneType.Helicopter, GenericCannonScript.GunType.Rocket, 5, 2, 0);

        // A ship that rises to full size and fires climbing rockets at the boat.
        EnemyShipScript ship = Enemy<EnemyShipScript>("ship", new Vector3(10, 6, 20));
        // The ship gets no Mover or Cannon; its ShipFireScript fires from a hidden muzzle 4 above
        // its origin, with rate 3 and damage 6.
        ship.fireScript = ship.gameObject.AddComponent<ShipFireScript>();
        ship.fireScript.Muzzle = SceneKit.Make("Muzzle", ship.gameObject, false);
        ship.fireScript.Muzzle.transform.localPosition = new Vector3(0, 4, 0);
        ship.fireScript.fireRate = 3;
        ship.fireScript.damage = 6;
        ship.fireScript.fireSound = ship.gameObject.AddComponent<AudioSource>();

        // A tank rolling in on the shore, firing a rocket once within reach.
        EnemyTankScript tank = Enemy<EnemyTankScript>("tank", new Vector3(6, 4, 8));
        tank.tankTop = SceneKit.Make("Top", tank.gameObject);
        tank.tankBarrel = SceneKit.Make("Barrel", tank.tankTop);
        // The cast reads particles as declared on EnemyScript, the DeathParticles emitter that
        // Enemy<T> set, and stores it in the field that tank.particles names.
        tank.particles = ((EnemyScript)tank).particles;
        tank.fireSound = tank.gameObject.AddComponent<AudioSource>();
        Mover(tank, GenericMovementScript.MovementType.Straight, 5, false);
        Cannon(tank, GenericCannonScript.PlaneType.JetPlane, GenericCannonScript.GunType.Rocket, 8, 2, 0);

        // A soldier running in, firing a machine-gun burst once within reach.
        EnemySoldierScript soldier = Enemy<EnemySoldierScript>("soldier", new Vector3(1, 2, 1));
        // The soldier's Animation sits on a Model child with its three clips, and its gun and head
        // area are plain children.
        soldier.anim = SceneKit.Add<Animation>("Model", soldier.gameObject);
        foreach (string clip in new[] { "soldierRun", "soldierFiring", "soldierDieFront" })
        {
            soldier.anim.AddClip(new AnimationClip(), clip);
        }
        soldier.gunObject = SceneKit.Make("Gun", soldier.gameObject);
        soldier.HeadArea = SceneKit.Make("HeadArea", soldier.gameObject);
        soldier.fireSound = soldier.gameObject.AddComponent<AudioSource>();
        soldier.stepsSound = soldier.gameObject.AddComponent<AudioSource>();
        Mover(soldier, GenericMovementScript.MovementType.Straight, 4, false);
        Cannon(soldier, GenericCannonScript.PlaneType.JetPlane, GenericCannonScript.GunType.MachineGun, 1, 0.5f, 10);

        // Marking waits until every part is added, so each enemy's children are marked with it.
        foreach (EnemyScript enemy in EnemyPrefabs.Values)
        {
            SceneKit.Prefab(enemy.gameObject);
        }
    }

    static T Enemy<T>(string kind, Vector3 size) where T : EnemyScript
    {
        // The collider is added before the script, so it is the first collider on the object; the
        // dictionary is keyed by kind, and a repeated kind replaces the earlier entry.
        GameObject go = SceneKit.Make("Enemy_" + kind, null, false, "enemy");
        Collider(go, Vector3.zero, size);
        T enemy = go.AddComponent<T>();
        enemy.particles = SceneKit.Add<ParticleEmitter>("DeathParticles", go);
        // Health starts disabled, as on the sharks.
        enemy.healthScript = go.AddComponent<HealthScript>();
        enemy.healthScript.enabled = false;
        enemy.recycleDelay = 2;
        enemy.deathSound = go.AddComponent<AudioSource>();
        enemy.flyBySound = go.AddComponent<AudioSource>();
        EnemyPrefabs[kind] = enemy;
        return enemy;
    }

    static void Mover(EnemyScript enemy, GenericMovementScript.MovementType movement, float speed, bool isCopter)
    {
        GenericMovementScript move = enemy.gameObject.AddComponent<GenericMovementScript>();
        // All generic movers share fireDistance 80, and each gets a Body child as jetBody.
        move.Movement = movement;
        move.movementSpeed = speed;
        move.isCopter = isCopter;
        move.fireDistance = 80;
        move.jetBody = SceneKit.Make("Body", enemy.gameObject);
        // Setting movementScript here is what lets Cannon link its cannon to the mover, so for
        // each enemy Mover must run before Cannon.
        enemy.movementScript = move;
    }

    static void Cannon(EnemyScript enemy, GenericCannonScript.PlaneType type, GenericCannonScript.GunType gun, int damage, float fireRate, int shots)
    {
        GenericCannonScript cannon = enemy.gameObject.AddComponent<GenericCannonScript>();
        cannon.EnemyType = type;
        cannon.Gun = gun;
        cannon.damage = damage;
        cannon.fireRate = fireRate;
        cannon.planeMgShots = shots;
        // The hidden muzzle's transform is also the fire transform.
        cannon.Muzzle = SceneKit.Make("Muzzle", enemy.gameObject, false);
        cannon.fireTransform = cannon.Muzzle.transform;
        cannon.fireSound = enemy.gameObject.AddComponent<AudioSource>();
        enemy.cannonScript = cannon;
        // With no mover yet, as when Cannon runs first, the enemy keeps the cannon but no movement
        // script is linked to it.
        if (enemy.movementScript != null)
        {
            enemy.movementScript.cannon = cannon;
        }
    }
}
