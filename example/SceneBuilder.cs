/*
 * Builds scene 0, the arena, the way the Unity editor's scene and Inspector would hold it: every
 * object the scripts look up, with their public fields, tags, layers, colliders, prefabs and the
 * animator controllers' clip events. The ground's top is at y = 0; the player starts at the origin
 * facing +z. The README gives the layout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Build is the only public entry point; every call creates new objects and wires their fields
    /// at that time.
    /// </summary>
    public static class SceneBuilder
    {
        // Base address of the leaderboard server (--scores); null keeps the addresses the code names.
        public static string ScoresUrl;

        /// <summary>
        /// This is Unity's built-in Ignore Raycast layer. The whole player is put on it, and spawn
        /// platforms look for the player through the mask 1 &lt;&lt; 2, which is 4.
        /// </summary>
        const int IgnoreRaycastLayer = 2;

        /// <summary>
        /// Order matters: the event object comes first because several builders take it, the player
        /// comes before the enemy spawner that targets it, and the collectables come before the
        /// canvas that is given their count.
        /// </summary>
        public static void Build()
        {
            // A single sprite object is shared as the icon of every collectable.
            var blank = new Sprite { name = "Blank" };

            GameObject events = Make("GameEventObject");
            events.AddComponent<GameEvent_Master>();
            events.AddComponent<GameEvent_ToggleMenu>();
            events.AddComponent<GameTimer>();
            var tracker = events.AddComponent<PickUp_Tracker>();
            var inserter = events.AddComponent<DataInserter>();
            // ScoresUrl is read while Build runs, so --scores must be set before the scene is
            // built. Program trims a trailing slash, so "/InsertUser.php" never gets a double
            // slash.
            if (ScoresUrl != null) inserter.CreateUserURL = ScoresUrl + "/InsertUser.php";

            // A centre at y -0.5 with height 1 puts the top at y = 0; the slab spans x -20 to 20
            // and z -10 to 30.
            Solid("Ground", new Vector3(0, -0.5f, 10), new Vector3(40, 1, 40), "Environment");
            // Spans x 6 to 10 and z 6 to 10, with its top flush with the ground's, overlapping it.
            Solid("BurnZone", new Vector3(8, -0.5f, 8), new Vector3(4, 1, 4), "BurnPlayer");
            // Spans x -3 to 3 and z -10 to -8, at the ground's near edge.
            Solid("KillZone", new Vector3(0, -0.5f, -9), new Vector3(6, 1, 2), "KillPlayer");
            // A centre at 0.65 with height 1.3 rests it on the ground with its top at y = 1.3.
            Solid("Table", new Vector3(-2, 0.65f, 2.2f), new Vector3(1, 1.3f, 1), "Environment");

            GameObject player = BuildPlayer(events);

            // Three collectables named Collectable1 to Collectable3 are stored in this order in
            // the tracker; each 0.5 box centred at y 0.5 spans 0.25 to 0.75.
            tracker.collectables = new[] { new Vector3(-5, 0.5f, 0), new Vector3(5, 0.5f, 0), new Vector3(0, 0.5f, -5) }
                .Select((position, i) =>
                {
                    GameObject collectable = Make("Collectable" + (i + 1), null, position);
                    collectable.tag = "Collectable";
                    Box(collectable, new Vector3(0.5f, 0.5f, 0.5f));
                    collectable.AddComponent<Item>().itemSprite = blank;
                    return collectable;
                }).ToArray();

            // Same x and z as the table; its 0.5 box centred at y 1.55 has its bottom at 1.3,
            // exactly on the table top.
            GameObject throwable = Make("Throwable", null, new Vector3(-2, 1.55f, 2.2f));
            throwable.tag = "Throwable";
            Box(throwable, new Vector3(0.5f, 0.5f, 0.5f));
            throwable.AddComponent<Rigidbody>();
            throwable.AddComponent<ThrowableObject>();
            throwable.AddComponent<RotationClamper>().centerOfMass = new Vector3(0, -0.1f, 0);

            BuildWall(events);
            BuildSpawnPlatform("SpawnPlatformA", new Vector3(12, 0, 0));
            BuildSpawnPlatform("SpawnPlatformB", new Vector3(-12, 0, 0));
            BuildEnemySpawner(events, player);
            BuildScenery();
            BuildCanvas(events, blank, tracker.collectables.Length);
        }

        /// <summary>
        /// SetParent with worldPositionStays false, then localPosition, places the object relative
        /// to its parent. With no parent the position is the world position, and the default is the
        /// origin.
        /// </summary>
        static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        /// <summary>
        /// Adds a new BoxCollider on each call, so one object can carry several; by default the box
        /// is solid and centred on the object.
        /// </summary>
        static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            box.center = center;
            return box;
        }

        /// <summary>
        /// Makes a root object with a solid box and a tag but no Rigidbody.
        /// </summary>
        static GameObject Solid(string name, Vector3 position, Vector3 size, string tag)
        {
            GameObject go = Make(name, null, position);
            go.tag = tag;
            Box(go, size);
            return go;
        }

        /// <summary>
        /// The particle object gets a DestroyMe with the given lifetime, 3 seconds unless set, and
        /// is handed to Host.MakePrefab only after its components are in place.
        /// </summary>
        static GameObject Effect(string name, float lifetime = 3f)
        {
            GameObject go = Make(name);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<DestroyMe>().destroyTime = lifetime;
            Host.MakePrefab(go);
            return go;
        }

        /// <summary>
        /// The rig object starts inactive and gets the event caller before its Animator, which is
        /// what gets returned.
        /// </summary>
        static Animator Rig(string name, Transform parent)
        {
            GameObject rig = Make(name, parent);
            rig.SetActive(false);
            rig.AddComponent<PlayerAnimationEventCaller>();
            return rig.AddComponent<Animator>();
        }

        /// <summary>
        /// Walks the whole subtree depth-first, so only children that exist at the time of the call
        /// get the layer.
        /// </summary>
        static void SetLayer(GameObject go, int layer)
        {
            go.layer = layer;
            for (int i = 0; i < go.transform.childCount; i++) SetLayer(go.transform.GetChild(i).gameObject, layer);
        }

        static GameObject BuildPlayer(GameObject events)
        {
            // A centre at y 1 with the 2-high box puts the player's feet at y = 0, on the ground
            // top.
            GameObject player = Make("PlayerObject", null, new Vector3(0, 1, 0));
            player.tag = "Player";
            player.AddComponent<Rigidbody>();
            Box(player, new Vector3(1, 2, 1));
            player.AddComponent<Player_Master>();
            player.AddComponent<PlayerInput>().gameEventObject = events;
            player.AddComponent<PlayerVitals>().gameEventObject = events;
            var fps = player.AddComponent<FPS>();
            fps.gameEventObject = events;
            // FPS starts disabled, although its camera and event object are still assigned.
            fps.enabled = false;
            player.AddComponent<Player_Equipment>().gameEventObject = events;
            player.AddComponent<Player_Inventory>();
            var recovery = player.AddComponent<Player_Recovery>();
            recovery.gameEventObject = events;
            var rigs = player.AddComponent<Player_RigManager>();
            var particles = player.AddComponent<Player_ParticleController>();
            var animation = player.AddComponent<PlayerAnimation>();
            player.AddComponent<PlayerPickUp>().gameEventObject = events;

            // The camera sits 0.6 above the player's centre, 1.6 above the ground.
            GameObject view = Make("PlayerCamera", player.transform, new Vector3(0, 0.6f, 0));
            fps.m_Camera = view.AddComponent<Camera>();
            view.AddComponent<DepthTexture>();
            var shoot = view.AddComponent<Shoot>();
            var punch = view.AddComponent<Punch>();
            // A trigger box 1.1 ahead of the camera, which moves with it as a child.
            GameObject hitBox = Make("PunchHitBox", view.transform, new Vector3(0, 0, 1.1f));
            Box(hitBox, new Vector3(0.8f, 0.8f, 1f), true);
            hitBox.AddComponent<PunchDamage>();
            punch.myHoldingPosition = Make("HoldPosition", view.transform, new Vector3(0, -0.2f, 1f)).transform;

            Animator caster = Rig("CasterRig", view.transform);
            GameObject hand = Make("CasterHand", caster.transform, new Vector3(0.4f, -0.3f, 0.6f));
            GameObject handParticles = Make("HandParticles", hand.transform);
            handParticles.AddComponent<ParticleSystem>();
            Animator fighter = Rig("FighterRig", view.transform);
            // RecoveryRig is not made with Rig, so it stays active and has no
            // PlayerAnimationEventCaller.
            Animator recoveryRig = Make("RecoveryRig", view.transform).AddComponent<Animator>();

            // The fighter's first call has two timed method names, at 0.1 and 0.3 seconds. Grab
            // and throw both fire at 0.2 and differ only in the parameter lists passed with them.
            Host.AddClipEvents(fighter, new[] { "isFire1" }, (0.1f, "CallPunchBeginEvent"), (0.3f, "CallPunchImpactEvent"));
            Host.AddClipEvents(fighter, new[] { "isFire2" }, (0.2f, "CallGrabImpactEvent"));
            Host.AddClipEvents(fighter, new[] { "!isFire2", "isHolding" }, (0.2f, "CallThrowImpactEvent"));
            Host.AddClipEvents(caster, new[] { "blast" }, (0.2f, "CallBlastFullChargeEvent"));

            shoot.beamFlashOrigin = hand.transform;
            // Each effect is a separate prefab with the default 3-second lifetime.
            shoot.beamFlashEffect = Effect("BeamFlash");
            shoot.impactEffect = Effect("ImpactEffect");
            shoot.blastEffect = Effect("BlastEffect");
            punch.myAnim = fighter;
            rigs.casterRig = caster.gameObject;
            rigs.fighterRig = fighter.gameObject;
            animation.casterRig = caster.gameObject;
            animation.fighterRig = fighter.gameObject;
            // PlayerAnimation gets all three rigs, while Player_RigManager gets only the caster
            // and fighter rigs.
            animation.recoveryRig = recoveryRig.gameObject;
            recovery.playerAnimator = recoveryRig;
            particles.particleObject = handParticles;

            // The head sits 0.9 above the player's centre, near the top of the 2-high box.
            GameObject head = Make("Head", player.transform, new Vector3(0, 0.9f, 0));
            head.AddComponent<Animation>();
            head.AddComponent<Player_PopHeadOff>().gameEventObject = events;

            // Runs last so that the camera, hit box, rigs, hand and head, all added above, also
            // take layer 2.
            SetLayer(player, IgnoreRaycastLayer);
            return player;
        }

        static void BuildWall(GameObject events)
        {
            // Placed at z 28, two units inside the ground's far edge.
            GameObject wall = Make("DestructibleWall", null, new Vector3(0, 0, 28));
            wall.AddComponent<Environment_Master>();
            wall.AddComponent<Environment_Vitals>();
            var swap = wall.AddComponent<Environment_SwapWall>();
            swap.gameEventObject = events;
            swap.grapicalWall = Make("WallGraphic", wall.transform, new Vector3(0, 1.5f, 0));
            // The whole wall's box is 6 wide, 3 high and 0.5 deep; centred at y 1.5, it spans from
            // the ground to y = 3.
            Box(swap.grapicalWall, new Vector3(6, 3, 0.5f));
            // Imported pieces lie turned -90 degrees about x, as the swap script sets them back.
            swap.rigidbodyWall = new[] { new Vector3(-1.5f, 0.75f, 0), new Vector3(1.5f, 0.75f, 0), new Vector3(-1.5f, 2.25f, 0), new Vector3(1.5f, 2.25f, 0) }
                .Select((position, i) =>
                {
                    // After the -90 degree turn, the box's 0.5 becomes depth and its 1.5 becomes
                    // height, so each piece is 3 wide by 1.5 high. The four centres tile the 6 by
                    // 3 wall as two columns and two rows.
                    GameObject piece = Make("WallPiece" + (i + 1), wall.transform, position);
                    piece.transform.localEulerAngles = new Vector3(-90, 0, 0);
                    Box(piece, new Vector3(3, 0.5f, 1.5f));
                    piece.AddComponent<Rigidbody>();
                    // The pieces start inactive, so at first only the whole-wall graphic is
                    // active.
                    piece.SetActive(false);
                    return piece;
                }).ToArray();
        }

        static void BuildSpawnPlatform(string name, Vector3 position)
        {
            GameObject platform = Make(name, null, position);
            var master = platform.AddComponent<SpawnPlatform_Master>();
            var detection = platform.AddComponent<SpawnPlatform_Detection>();
            var lights = platform.AddComponent<SpawnPlatform_Lights>();
            var destruction = platform.AddComponent<SpawnPlatform_Destruction>();
            // New material instances are made for each platform, so the two platforms do not share
            // them.
            lights.grayMat = new Material { name = "Gray" };
            lights.lampGrayMat = new Material { name = "LampGray" };
            lights.lampGreenMat = new Material { name = "LampGreen" };
            // The third renderer slot holds the same grayMat instance the lights component keeps.
            platform.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "Stone" }, new Material { name = "Metal" }, lights.grayMat };

            detection.mySpawnTransform = Make("SpawnPoint", platform.transform, new Vector3(0, 1, 0)).transform;
            // 1 << 2 is 4, the mask bit for the layer SetLayer gives the player.
            detection.playerLayer = 1 << IgnoreRaycastLayer;
            lights.myLight = Make("Lamp", platform.transform, new Vector3(0, 2.5f, 0));
            lights.myLight.AddComponent<Light>();
            destruction.nonDestroyedMesh = Make("PlatformMesh", platform.transform);
            // Three inactive debris pieces at 0.25 up, each with its own Rigidbody.
            destruction.destroyedMesh = new[] { new Vector3(-1, 0.25f, 0), new Vector3(1, 0.25f, 0), new Vector3(0, 0.25f, 1) }
                .Select((local, i) =>
                {
                    GameObject piece = Make("PlatformPiece" + (i + 1), platform.transform, local);
                    Box(piece, new Vector3(0.9f, 0.5f, 0.9f));
                    piece.AddComponent<Rigidbody>();
                    piece.SetActive(false);
                    return piece;
                }).ToArray();
            destruction.destructionParticles = Make("DestructionParticles", platform.transform);
            destruction.destructionParticles.AddComponent<ParticleSystem>();
        }

        static void BuildEnemySpawner(GameObject events, GameObject player)
        {
            // Built at the origin as a template; the spawner gets this object as objectToSpawn.
            GameObject enemy = Make("Enemy", null, new Vector3(0, 1, 0));
            enemy.AddComponent<NavMeshAgent>().stoppingDistance = 1.8f;
            Animator animator = enemy.AddComponent<Animator>();
            // Two events on the clip listed under isDowned: KnockdownAnimationEnd at 2 seconds and
            // GetUpAnimationEnd at 3.
            Host.AddClipEvents(animator, new[] { "isDowned" }, (2f, "KnockdownAnimationEnd"), (3f, "GetUpAnimationEnd"));
            enemy.AddComponent<Enemy_Master>().myTarget = player.transform;
            enemy.AddComponent<Enemy_Health>();
            var knockdown = enemy.AddComponent<Enemy_Knockdown>();
            enemy.AddComponent<Enemy_NavPursue>();
            enemy.AddComponent<Enemy_Animation>();
            GameObject body = Make("EnemyBody", enemy.transform);
            // Hits land on the body: it holds the Enemy tag, the 1 by 2 by 1 box and
            // Enemy_TakeDamage, which finds Enemy_Master on this object's parent through
            // GetComponentInParent.
            body.tag = "Enemy";
            Box(body, new Vector3(1, 2, 1));
            body.AddComponent<Enemy_TakeDamage>();
            GameObject cube = Make("KnockdownCube", enemy.transform, new Vector3(0, 1, 0));
            cube.AddComponent<Rigidbody>().mass = 0.2f;
            Box(cube, Vector3.one);
            // The cube carries two boxes: a solid unit box, and a 1.2 trigger centred 1.5 below
            // it, reaching local y -2.1 to -0.9.
            Box(cube, new Vector3(1.2f, 1.2f, 1.2f), true, new Vector3(0, -1.5f, 0));
            cube.AddComponent<KnockdownCube_Collisions>().parentObject = enemy;
            Make("Dust", cube.transform).AddComponent<ParticleSystem>();
            // The cube and its dust child start inactive.
            cube.SetActive(false);
            knockdown.knockdownCube = cube;
            // Called after every child and setting is in place, so all of them are part of what
            // MakePrefab receives.
            Host.MakePrefab(enemy);

            GameObject spawner = Make("EnemySpawner", null, new Vector3(0, 1, 16));
            spawner.AddComponent<ParticleSystem>();
            var enemySpawner = spawner.AddComponent<EnemySpawner>();
            enemySpawner.gameEventObject = events;
            enemySpawner.objectToSpawn = enemy;
            enemySpawner.numberToSpawn = 2;
            // The spawner at z 16 gets a count of two and a proximity of 8.
            enemySpawner.proximity = 8;
        }

        static void BuildScenery()
        {
            GameObject floating = Make("FloatingPlatform", null, new Vector3(8, 2, 18));
            floating.tag = "FloatingPlatform";
            // The platform has no gravity and a mass of 10; the same Rigidbody is fetched back to
            // set the mass.
            floating.AddComponent<Rigidbody>().useGravity = false;
            floating.GetComponent<Rigidbody>().mass = 10;
            Box(floating, new Vector3(3, 0.3f, 3));
            floating.AddComponent<Animator>();
            floating.AddComponent<FloatingPlatform_Master>();
            floating.AddComponent<FloatingPlatform_Animator>();
            floating.AddComponent<FloatingPlatform_Move>();

            GameObject water = Make("Water", null, new Vector3(0, -1, 36));
            water.AddComponent<MeshFilter>();
            water.AddComponent<MeshRenderer>();
            var plane = water.AddComponent<WaterPlaneGenerator>();
            plane.size = 10;
            // Side 10 with a grid of 16 goes to WaterPlaneGenerator. The MeshFilter case in
            // Commands.Describe prints nothing while the mesh has no vertices.
            plane.gridSize = 16;
            water.AddComponent<MakeWaterNoise>();

            GameObject path = Make("ParticlePath", null, new Vector3(-8, 3, -4));
            var tweenPath = path.AddComponent<iTweenPath>();
            tweenPath.pathName = "ParticlePath";
            // The nodes are children at local offsets, so their world positions add the path's
            // (-8, 3, -4); the third node is at (-6, 5, -4).
            Transform[] nodes = new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0) }
                .Select((local, i) => Make("PathNode" + (i + 1), path.transform, local).transform).ToArray();
            // The path keeps copies of the world positions taken now, while the follower keeps the
            // node Transforms themselves.
            tweenPath.nodes = nodes.Select(n => n.position).ToList();
            // The follower starts on the first node, at (-8, 3, -4).
            GameObject follower = Make("PathParticle", null, nodes[0].position);
            follower.AddComponent<ParticleSystem>();
            var follow = follower.AddComponent<ParticleFollowPath>();
            follow.pathName = "ParticlePath";
            follow.particlePathTransforms = nodes;
            follow.pathToEdit = tweenPath;

            Make("Spinner", null, new Vector3(-6, 2, 12)).AddComponent<RotateMe>();
            GameObject smoke = Make("Smoke", null, new Vector3(6, 0, 12));
            smoke.AddComponent<ParticleSystem>();
            // Unlike the shot effects, the smoke is not handed to MakePrefab; it gets a DestroyMe
            // with a 10-second time.
            smoke.AddComponent<DestroyMe>().destroyTime = 10;

            GameObject wheel = Make("Wheel", null, new Vector3(6, 1.6f, -6));
            Box(wheel, new Vector3(0.4f, 2, 2));
            // The wheel has no gravity; its 0.4 by 2 by 2 box centred at y 1.6 spans 0.6 to 2.6.
            wheel.AddComponent<Rigidbody>().useGravity = false;
            var wheelRenderer = wheel.AddComponent<MeshRenderer>();
            wheelRenderer.material = new Material { name = "WheelBlur" };
            var controller = wheel.AddComponent<ExampleWheelController>();
            controller.acceleration = 20;
            // The controller gets the same renderer that carries the WheelBlur material.
            controller.motionVectorRenderer = wheelRenderer;
        }

        static Image Picture(string name, Transform parent, Color color)
        {
            var image = Make(name, parent).AddComponent<Image>();
            image.color = color;
            return image;
        }

        /// <summary>
        /// Commands.Show skips a label while its text is empty.
        /// </summary>
        static Text Label(string name, Transform parent, string text = "")
        {
            var label = Make(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static void BuildCanvas(GameObject events, Sprite blank, int collectableCount)
        {
            // The root must keep the name Canvas, because Commands leaves it out of scene by that
            // name.
            GameObject canvas = Make("Canvas");
            Transform ui = canvas.transform;
            var menu = canvas.AddComponent<MenuUI>();
            canvas.AddComponent<Menu_Input>().gameEventObject = events;
            var inventory = canvas.AddComponent<Menu_Inventory>();
            inventory.gameEventObject = events;
            var energy = canvas.AddComponent<UI_EnergyBar>();
            var stamina = canvas.AddComponent<UI_StaminaBar>();
            var score = canvas.AddComponent<UI_Score>();
            var hitFlash = canvas.AddComponent<UI_HitFlash>();
            var recovery = canvas.AddComponent<UI_RecoveryBars>();
            var timer = canvas.AddComponent<UI_GameTimer>();
            // This equals the number of collectables Build made, which is three.
            menu.maxCollectableAmount = collectableCount;

            // Each bar is a grey background with a white slider image and a text label, all direct
            // children of the canvas.
            menu.healthBarBackground = Picture("HealthBarBackground", ui, Color.grey);
            menu.healthBarSlider = Picture("HealthBar", ui, Color.white);
            menu.healthText = Label("HealthText", ui);
            energy.gameEventObject = events;
            energy.energyBarBackground = Picture("EnergyBarBackground", ui, Color.grey);
            energy.energyBarSlider = Picture("EnergyBar", ui, Color.white);
            energy.energyText = Label("EnergyText", ui);
            stamina.gameEventObject = events;
            stamina.staminaBarBackground = Picture("StaminaBarBackground", ui, Color.grey);
            stamina.staminaBarSlider = Picture("StaminaBar", ui, Color.white);
            stamina.staminaText = Label("StaminaText", ui);
            recovery.gameEventObject = events;
            recovery.recoveryBar1 = Picture("RecoveryBar1", ui, Color.white);
            recovery.recoveryBar2 = Picture("RecoveryBar2", ui, Color.white);
            recovery.recoveryBar3 = Picture("RecoveryBar3", ui, Color.white);
            score.gameScoreText = Label("ScoreText", ui, "0");
            timer.gameTimeMinutesText = Label("TimeMinutes", ui, "00");
            timer.gameTimeColonText = Label("TimeColon", ui, ":");
            timer.gameTimeSecondsText = Label("TimeSeconds", ui, "00");
            // Starts fully transparent, which show prints as clear.
            hitFlash.hitFlashImage = Picture("HitFlash", ui, Color.clear);

            menu.playerDeathBanner = Picture("DeathBanner", ui, Color.black);
            // The message is a child of the banner, so show prints it only while the banner's
            // object is active.
            menu.deathMessage = Label("DeathMessage", menu.playerDeathBanner.transform);

            menu.inventoryBackground = Picture("InventoryBackground", ui, Color.grey);
            (Image slot, Image[] augments, Text details) WeaponSlot(string side)
            {
                // Makes one slot, its three augment images and its details label, all named by
                // side, for example WeaponSlotUpAug2.
                Image slot = Picture("WeaponSlot" + side, ui, Color.black);
                Image[] augments = Enumerable.Range(1, 3).Select(i => Picture("WeaponSlot" + side + "Aug" + i, ui, Color.black)).ToArray();
                return (slot, augments, Label("WeaponSlot" + side + "Details", ui));
            }
            // aug is reused for each side, so its three images go into that side's fields before
            // the next call replaces it.
            Image[] aug;
            (menu.weaponSlotUp, aug, menu.weaponSlotUpDetails) = WeaponSlot("Up");
            (menu.weaponSlotUpAug1, menu.weaponSlotUpAug2, menu.weaponSlotUpAug3) = (aug[0], aug[1], aug[2]);
            (menu.weaponSlotLeft, aug, menu.weaponSlotLeftDetails) = WeaponSlot("Left");
            (menu.weaponSlotLeftAug1, menu.weaponSlotLeftAug2, menu.weaponSlotLeftAug3) = (aug[0], aug[1], aug[2]);
            (menu.weaponSlotDown, aug, menu.weaponSlotDownDetails) = WeaponSlot("Down");
            (menu.weaponSlotDownAug1, menu.weaponSlotDownAug2, menu.weaponSlotDownAug3) = (aug[0], aug[1], aug[2]);
            (menu.weaponSlotRight, aug, menu.weaponSlotRightDetails) = WeaponSlot("Right");
            (menu.weaponSlotRightAug1, menu.weaponSlotRightAug2, menu.weaponSlotRightAug3) = (aug[0], aug[1], aug[2]);

            GameObject information = Make("CharacterInformation", ui);
            Transform info = information.transform;
            // The panel's object is also what the menu gets as characterInformation.
            var panel = information.AddComponent<CharacterInformationPanel>();
            menu.characterInformation = information;
            panel.characterText = Label("CharacterName", info);
            panel.classText = Label("CharacterClass", info);
            panel.healthText = Label("HealthStatText", info);
            panel.energyText = Label("EnergyStatText", info);
            panel.staminaText = Label("StaminaStatText", info);
            panel.powerText = Label("PowerStatText", info);
            panel.restorationText = Label("RestorationStatText", info);
            panel.resilienceText = Label("ResilienceStatText", info);
            panel.abilitiesText = Label("AbilitiesText", info);
            panel.statPointText = Label("StatPointText", info);
            // The stat upgrade buttons are the images the menu highlights.
            menu.healthStatImage = panel.healthStatButton = Picture("HealthStatButton", info, Color.black);
            menu.energyStatImage = panel.energyStatButton = Picture("EnergyStatButton", info, Color.black);
            menu.staminaStatImage = panel.staminaStatButton = Picture("StaminaStatButton", info, Color.black);
            menu.powerStatImage = panel.powerStatButton = Picture("PowerStatButton", info, Color.black);
            menu.restorationStatImage = panel.restorationStatButton = Picture("RestorationStatButton", info, Color.black);
            menu.resilienceStatImage = panel.resilienceStatButton = Picture("ResilienceStatButton", info, Color.black);

            var icons = new List<Image>();
            // ToArray runs the Select at once and fills icons as a side effect; icons.ToArray
            // below relies on this having happened first.
            menu.inventorySlots = Enumerable.Range(0, Menu_Inventory.numItemSlots).Select(i =>
            {
                Image slot = Picture("InventorySlot" + i, ui, Color.black);
                icons.Add(Picture("InventoryIcon" + i, slot.transform, Color.white));
                // Each slot gets a count label, but no field holds it.
                Label("InventoryCount" + i, slot.transform);
                return slot.gameObject;
            }).ToArray();
            inventory.itemImages = icons.ToArray();
            // An array of numItemSlots empty entries, one for each slot.
            inventory.items = new Item[Menu_Inventory.numItemSlots];

            GameObject dialog = Make("ConfirmationScreen", ui);
            var confirmation = dialog.AddComponent<ConfirmationScreen>();
            confirmation.backgroundImage = Picture("ConfirmationBackground", dialog.transform, Color.grey);
            confirmation.OptionPromptText = Label("Prompt", dialog.transform);
            confirmation.DeclineButton = Picture("DeclineButton", dialog.transform, Color.black);
            // Each button's caption is a child of its image.
            Label("DeclineText", confirmation.DeclineButton.transform, "Decline");
            confirmation.ConfirmButton = Picture("ConfirmButton", dialog.transform, Color.black);
            Label("ConfirmText", confirmation.ConfirmButton.transform, "Confirm");

            GameObject start = Make("StartScreen", ui);
            var startGame = start.AddComponent<StartGame>();
            startGame.TitleText = Label("Title", start.transform, "Type your name, then press Enter");
            GameObject field = Make("NameField", start.transform);
            // The InputField shows its text through the NameText label.
            startGame.InputFieldValue = field.AddComponent<InputField>();
            startGame.InputFieldValue.textComponent = Label("NameText", field.transform);
            (startGame.FighterButton, startGame.FighterText) = ClassButton("Fighter", start.transform);
            (startGame.CasterButton, startGame.CasterText) = ClassButton("Caster", start.transform);
            (startGame.HunterButton, startGame.HunterText) = ClassButton("Hunter", start.transform);

            GameObject board = Make("Leaderboard", ui);
            var loader = board.AddComponent<DataLoader>();
            // Like the insert address, this is replaced only when --scores was given.
            if (ScoresUrl != null) loader.ScoresDataURL = ScoresUrl + "/ScoresData.php";
            // Ten rows, ScoreRow1 to ScoreRow10, go to the ten fields in order, so rows[0] is
            // scoreTextOne.
            Text[] rows = Enumerable.Range(1, 10).Select(i => Label("ScoreRow" + i, board.transform)).ToArray();
            (loader.scoreTextOne, loader.scoreTextTwo, loader.scoreTextThree, loader.scoreTextFour, loader.scoreTextFive) = (rows[0], rows[1], rows[2], rows[3], rows[4]);
            (loader.scoreTextSix, loader.scoreTextSeven, loader.scoreTextEight, loader.scoreTextNine, loader.scoreTextTen) = (rows[5], rows[6], rows[7], rows[8], rows[9]);
        }

        /// <summary>
        /// Makes a grey button with a child label showing the name; for example, "Fighter" gives
        /// FighterButton and FighterText.
        /// </summary>
        static (Image, Text) ClassButton(string name, Transform parent)
        {
            Image button = Picture(name + "Button", parent, Color.grey);
            return (button, Label(name + "Text", button.transform, name));
        }
    }
}
