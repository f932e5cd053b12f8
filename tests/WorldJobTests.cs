/*
 * One short test a job of ../shared/JOBS.md for the world around the player: enemies (6),
 * knockdown (7), spawn platforms (10), the destructible wall (13), the menu (14), stat upgrades
 * (15), equipment (16), the floating platform (18), water (19), the particle path (20) and the
 * small parts (21). Each plays the example's scene with keys, or through the public call named.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class WorldJobTests
    {
        /// <summary>
        /// Enemies are found by the "(Clone)" suffix Unity gives instantiated objects, so an enemy
        /// placed in the scene directly would not be counted.
        /// </summary>
        static GameObject[] Enemies() => Host.Objects.Where(o => o.name == "Enemy(Clone)").ToArray();

        /// <summary>
        /// Straight-line distance from an object to PlayerObject in world units, height included.
        /// The chase and knockback checks compare it before and after a wait.
        /// </summary>
        static float Gap(GameObject o) => Vector3.Distance(o.transform.position, Object("PlayerObject").transform.position);

        // The `scene` line of the object at that path ("SpawnPlatformA/Lamp"), null when inactive.
        static string Line(string path) => Run("scene").Split('\n').FirstOrDefault(l => l.StartsWith(path + " "));

        // Sets platform A as the spawn point, kills the player and presses Enter to respawn there.
        static void DieAndRespawn()
        {
            var events = Get<GameEvent_Master>("GameEventObject");
            // The spawn point is set before the death event is raised, so the death finds a
            // respawn point and Enter can respawn the player there.
            events.CallSetSpawnPointEvent(Object("SpawnPoint").transform);
            events.CallPlayerDeathEvent();
            Run("press Return");
        }

        [Fact]
        public void Job06_EnemiesSpawnChaseTakeHitsDieAndGoOnRespawn()
        {
            // The Caster start is used, and no enemy exists until the player walks forward.
            Start("Caster");
            Assert.Empty(Enemies());
            Hold("W", 1.77f);
            // Waits up to 60 frames for the clones to appear, rather than expecting them on the
            // frame the walk ends.
            for (int i = 0; i < 60 && Enemies().Length == 0; i++) Host.Frame();
            GameObject[] enemies = Enemies();
            Assert.Equal(2, enemies.Length);
            float[] gaps = enemies.Select(Gap).ToArray();
            Run("wait 1.5");
            // Each enemy must end within 2 units of the player and closer than when it spawned,
            // which shows pursuit and not just standing still.
            Assert.All(enemies.Select((e, i) => (Gap(e), gaps[i])), g => Assert.True(g.Item1 < 2f && g.Item1 < g.Item2));
            // The enemy with the smallest absolute x is taken as the one in line with the player,
            // so the punch lands on it.
            GameObject front = enemies.OrderBy(e => System.Math.Abs(e.transform.position.x)).First();
            var master = front.GetComponent<Enemy_Master>();
            Run("press LeftControl");
            Assert.Equal(85, master.curHealth);
            // A direct ProcessDamage(15) right after the punch leaves curHealth at 85, so damage
            // on this path has no effect at that moment.
            front.GetComponentInChildren<Enemy_TakeDamage>().ProcessDamage(15);
            Assert.Equal(85, master.curHealth);
            // Holding the punch key for 3.2 s keeps hitting until enemyHealth reaches 0. The dead
            // enemy then stops pursuing and the score reads 20.
            Run("hold LeftControl", "wait 3.2", "release LeftControl");
            Assert.Equal(0, front.GetComponent<Enemy_Health>().enemyHealth);
            Assert.False(front.GetComponent<Enemy_NavPursue>().enabled);
            Assert.Equal("ScoreText: 20", Screen("ScoreText"));
            // After the respawn no enemies remain within 1.5 s. Walking forward-left for 2.97 s
            // then brings a new pair, so the spawn can fire again after a respawn.
            DieAndRespawn();
            Run("wait 1.5");
            Assert.Empty(Enemies());
            Run("hold W", "hold A", "wait 2.97", "release W", "release A", "wait 1.2");
            Assert.Equal(2, Enemies().Length);
        }

        [Fact]
        public void Job07_TwoPunchesKnockDownGetUpOrDieOffTheGround()
        {
            Start();
            Hold("W", 1.77f);
            Run("wait 1.5");
            GameObject[] enemies = Enemies();
            float[] gaps = enemies.Select(Gap).ToArray();
            // The two punches are 2.6 s apart. After the second, each enemy is parented under
            // KnockdownCube with its NavMeshAgent off.
            Run("press LeftControl", "wait 2.6", "press LeftControl", "wait 0.2");
            Assert.All(enemies, e => Assert.Equal("KnockdownCube", e.transform.parent.name));
            Assert.All(enemies, e => Assert.False(e.GetComponent<NavMeshAgent>().enabled));
            Run("wait 0.8");
            // 0.8 s later each enemy is more than 0.3 units farther away than before the punches,
            // so the knockdown pushed it back.
            Assert.All(enemies.Select((e, i) => (Gap(e), gaps[i])), g => Assert.True(g.Item1 > g.Item2 + 0.3f));
            // Walk up to the downed enemy ahead, look up and punch it into the air before it gets up.
            GameObject ahead = enemies.OrderBy(e => System.Math.Abs(e.transform.position.x)).First(), side = enemies.Single(e => e != ahead);
            // "mouse 0 70" is sent between the short walk and the punch. The enemy is then hit
            // while still parented to its cube.
            Run("hold W", "wait 0.81", "release W", "mouse 0 70", "wait 0.8", "press LeftControl", "wait 1");
            // The enemy ahead is off the ground, still under the cube, and not pursuing. The side
            // enemy has got up: it has no parent and its agent is back on.
            Assert.False(ahead.GetComponent<Enemy_Knockdown>().isTouchingEnvironment);
            Assert.Null(side.transform.parent);
            Assert.True(side.GetComponent<NavMeshAgent>().enabled);
            Assert.Equal("KnockdownCube", ahead.transform.parent.name);
            Assert.False(ahead.GetComponent<Enemy_NavPursue>().enabled);
            // The score of 20 equals the single kill in Job06.
            Assert.Equal("ScoreText: 20", Screen("ScoreText"));
        }

        [Fact]
        public void Job10_SpawnPlatformRespawnsOnceThenBreaks()
        {
            Start();
            // Walking right for 2.49 s reaches platform A. Its lamp line turns green while B stays
            // grey, and Collectable2 is picked up, so it is inactive.
            Run("hold D", "wait 2.49", "release D", "wait 1.2");
            Assert.EndsWith("| light green", Line("SpawnPlatformA/Lamp").TrimEnd());
            Assert.EndsWith("| light grey", Line("SpawnPlatformB/Lamp").TrimEnd());
            Assert.False(Object("Collectable2").activeSelf);
            // The walk back left is followed by breaking the wall directly and dealing 500 damage,
            // which drops health from 170 to 0.
            Run("hold A", "wait 1.17", "release A");
            Get<Environment_Vitals>("DestructibleWall").EnvironmentDeath();
            Get<Player_Master>("PlayerObject").CallPlayerTakesDamageEvent(500);
            Assert.Equal("HealthText: 0  /  170", Screen("HealthText"));
            Assert.Equal("DeathMessage: Respawn point found. Press Enter to respawn.", Screen("DeathMessage"));
            // Enter respawns the player at (12, 1, 0) with full health. The same respawn
            // reactivates the collectable and the whole wall.
            Run("press Return");
            Assert.Equal("HealthText: 170  /  170", Screen("HealthText"));
            Assert.Equal(new Vector3(12, 1, 0), Object("PlayerObject").transform.position);
            Assert.True(Object("Collectable2").activeSelf);
            Assert.True(Object("WallGraphic").activeSelf);
            Assert.False(Object("WallPiece1").activeSelf);
            // The platform mesh is still shown 4.8 s after the respawn and is gone by 5.2 s,
            // replaced by its pieces.
            Run("wait 4.8");
            Assert.True(Object("PlatformMesh").activeSelf);
            Run("wait 0.4");
            Assert.False(Object("PlatformMesh").activeSelf);
            Assert.True(Object("PlatformPiece1").activeSelf && Object("PlatformPiece3").activeSelf);
            // The broken platform clears the current spawn position. Its lamp object is no longer
            // active, so no scene line is found for it.
            Assert.Null(Get<GameEvent_Master>("GameEventObject").playerSpawnPositionCurrent);
            Assert.Null(Line("SpawnPlatformA/Lamp"));
        }

        [Fact]
        public void Job13_EmpoweredShotSwapsWallForPiecesRespawnRestoresIt()
        {
            Start("Caster");
            // The first shot, fired from the start position, leaves the wall whole.
            Run("press LeftControl", "wait 0.5");
            Assert.True(Object("WallGraphic").activeSelf);
            // After this walk, a second shot replaces WallGraphic with the four active pieces.
            Hold("A", 1.05f);
            Hold("D", 2.01f);
            Hold("A", 0.93f);
            Hold("S", 1.05f);
            Run("press LeftControl", "wait 0.5");
            Assert.False(Object("WallGraphic").activeSelf);
            Assert.All(Enumerable.Range(1, 4), i => Assert.True(Object("WallPiece" + i).activeSelf));
            // These are the local positions each piece must have again after the respawn. Piece 4
            // has moved away from its entry within 1 s of the break.
            Vector3[] start = { new Vector3(-1.5f, 0.75f, 0), new Vector3(1.5f, 0.75f, 0), new Vector3(-1.5f, 2.25f, 0), new Vector3(1.5f, 2.25f, 0) };
            Run("wait 1");
            Assert.NotEqual(start[3], Object("WallPiece4").transform.localPosition);
            // The respawn shows the wall again, hides all four pieces, and puts each one back at
            // its start position.
            DieAndRespawn();
            Assert.True(Object("WallGraphic").activeSelf);
            Assert.All(Enumerable.Range(1, 4), i => Assert.False(Object("WallPiece" + i).activeSelf));
            Assert.Equal(start, Enumerable.Range(1, 4).Select(i => Object("WallPiece" + i).transform.localPosition));
        }

        [Fact]
        public void Job14_TabTogglesMenuArrowsMoveHighlight()
        {
            Start();
            Vector3 at = Object("PlayerObject").transform.position;
            // Tab hides every HUD line and shows the character panel.
            Run("press Tab");
            foreach (string hud in new[] { "HealthText", "EnergyText", "StaminaText", "ScoreText", "TimeSeconds" })
                Assert.Null(Screen(hud));
            Assert.Equal("CharacterName: Ann", Screen("CharacterName"));
            Assert.NotNull(Screen("InventorySlot9"));
            // Screen gives a button as its name, colour and scale. The highlighted button is
            // white.
            Assert.Equal("HealthStatButton [white, x 1.00]", Screen("HealthStatButton"));
            // With the menu open, holding W leaves the player where it was and the Punch component
            // is disabled.
            Hold("W", 0.57f);
            Assert.Equal(at, Object("PlayerObject").transform.position);
            Assert.False(Get<Punch>("PlayerCamera").enabled);
            // Each arrow lights one button and darkens another.
            string[] steps =
            {
                "DownArrow EnergyStatButton HealthStatButton", "RightArrow WeaponSlotUp EnergyStatButton",
                "DownArrow WeaponSlotLeft WeaponSlotUp", "RightArrow WeaponSlotLeftAug1 WeaponSlotUpAug1",
                "RightArrow InventorySlot0 WeaponSlotLeftAug1", "RightArrow InventorySlot1 InventorySlot0",
                "DownArrow InventorySlot6 InventorySlot1",
            };
            // Each step is a key, the button that must turn white, and the button that must turn
            // black, checked after that key alone.
            foreach (string[] step in steps.Select(s => s.Split(' ')))
            {
                Run("press " + step[0]);
                Assert.Equal(step[1] + " [white, x 1.00]", Screen(step[1]));
                Assert.Equal(step[2] + " [black, x 1.00]", Screen(step[2]));
            }
            // Closing the menu restores the HUD, hides the menu and gives back movement: 0.57 s of
            // W moves the player more than 2 units along z.
            Run("press Tab");
            Assert.Equal("HealthText: 170  /  170", Screen("HealthText"));
            Assert.Null(Screen("WeaponSlotUp"));
            Assert.Null(Screen("CharacterName"));
            Hold("W", 0.57f);
            Assert.True(Object("PlayerObject").transform.position.z > at.z + 2);
        }

        [Fact]
        public void Job15_StatPointRaisesPowerAndPunchDamageAfterConfirm()
        {
            Start();
            // Three DownArrows from the Health button reach Power, and Enter opens the
            // confirmation prompt.
            Run("press Tab", "press DownArrow", "press DownArrow", "press DownArrow", "press Return");
            Assert.Equal("Prompt: Are you sure you want to spend a stat point on Power? Raising 1 to 2", Screen("Prompt"));
            // Decline starts highlighted. LeftArrow moves the highlight to Confirm before Enter
            // accepts.
            Assert.Equal("DeclineButton [white, x 1.00]", Screen("DeclineButton"));
            Assert.Equal("ConfirmButton [black, x 1.00]", Screen("ConfirmButton"));
            Run("press LeftArrow");
            Assert.Equal("ConfirmButton [white, x 1.00]", Screen("ConfirmButton"));
            Run("press Return");
            Assert.Null(Screen("Prompt"));
            // With the single point spent, power reads 2, no points remain, and the stat buttons
            // are no longer shown.
            Assert.Equal("PowerStatText: Power   :  2", Screen("PowerStatText"));
            Assert.Equal("StatPointText: Available Stat Points:     0", Screen("StatPointText"));
            Assert.Null(Screen("PowerStatButton"));
            Assert.Null(Screen("HealthStatButton"));
            // Back in play, a punch at power 2 takes 15.
            Run("press Tab");
            Hold("W", 1.77f);
            Run("wait 1.5", "press LeftControl", "wait 0.5");
            // Any clone in the scene with 85 health passes, not just the one in front.
            Assert.Contains(Host.Objects, o => o.name == "Enemy(Clone)" && o.GetComponent<Enemy_Health>().enemyHealth == 85);
        }

        [Fact]
        public void Job16_WeaponSlotsShowAndNumberKeysChangeWeapon()
        {
            Start();
            Run("press Tab");
            Assert.Equal("WeaponSlotUpDetails: Psychic Poke    Poke your enemies with psionic power        Deals 10 Damage", Screen("WeaponSlotUpDetails"));
            Assert.Equal("WeaponSlotDownDetails: UrMomGay    Deadly cringe insult        Deals 500 Damage", Screen("WeaponSlotDownDetails"));
            Assert.Null(Screen("WeaponSlotLeftDetails"));
            Run("press Tab");
            // Run returns the output of a command. Each number key from 1 to 4 must log its own
            // message, in order.
            string[] logs = { "This weapon is already equipped", "No Weapon Equipped on Slot 2", "Current Weapon is Weapon 3", "No Weapon Equipped on Slot 4" };
            for (int i = 0; i < 4; i++)
                Assert.Contains(logs[i], Run("press Alpha" + (i + 1)));
        }

        [Fact]
        public void Job18_FloatingPlatformMovesPausesAndReverses()
        {
            NewScene();
            Transform platform = Object("FloatingPlatform").transform;
            // After 5 s the platform is between z 24 and 25.5, and only the forward parameter is
            // true.
            Run("wait 5");
            Assert.InRange(platform.position.z, 24, 25.5f);
            Assert.Equal(new[] { "forward" }, Host.TrueParameters(Get<Animator>("FloatingPlatform")));
            Run("wait 1");
            float stop = platform.position.z;
            // The platform stops between 7.5 and 8.3 units past z 18.
            Assert.InRange(stop - 18, 7.5f, 8.3f);
            Run("wait 1");
            // One second later it has not moved and no parameter is true, so it is paused.
            Assert.Equal(stop, platform.position.z);
            Assert.Empty(Host.TrueParameters(Get<Animator>("FloatingPlatform")));
            Run("wait 3");
            // After 3 more seconds it has come back more than 2 units, with backward set.
            Assert.True(platform.position.z < stop - 2);
            Assert.Equal(new[] { "backward" }, Host.TrueParameters(Get<Animator>("FloatingPlatform")));

            NewScene();
            var move = Get<FloatingPlatform_Move>("FloatingPlatform");
            // The new direction and lateral flag are set while the component is disabled.
            // Re-enabling it sets rightward at once, before any frame runs.
            move.enabled = false;
            move.movementDirection = Vector3.right;
            move.movesLaterally = true;
            move.enabled = true;
            Assert.Equal(new[] { "rightward" }, Host.TrueParameters(Get<Animator>("FloatingPlatform")));
            Run("wait 9");
            // After 9 s the lateral motion has reversed to leftward.
            Assert.Equal(new[] { "leftward" }, Host.TrueParameters(Get<Animator>("FloatingPlatform")));
        }

        [Fact]
        public void Job19_WaterGridMeshHeightsMove()
        {
            NewScene();
            Mesh mesh = Get<MeshFilter>("Water").mesh;
            // A 17 by 17 vertex grid gives 16 by 16 cells, each two triangles of three indices: 2
            // × 256 × 3 = 1536.
            Assert.Equal(17 * 17, mesh.vertices.Length);
            Assert.Equal(2 * 16 * 16 * 3, mesh.triangles.Length);
            float[] heights = mesh.vertices.Select(v => v.y).ToArray();
            Run("wait 0.1");
            // Vertex heights change within 0.1 s, so the mesh is rewritten while playing.
            Assert.NotEqual(heights, Get<MeshFilter>("Water").mesh.vertices.Select(v => v.y).ToArray());
            // The column sharing the first vertex's x holds 17 vertices with differing heights, so
            // the wave varies along a column, not only over time.
            Vector3[] column = Get<MeshFilter>("Water").mesh.vertices.Where(v => v.x == mesh.vertices[0].x).ToArray();
            Assert.Equal(17, column.Length);
            Assert.True(column.Select(v => v.y).Distinct().Count() > 1);
        }

        [Fact]
        public void Job20_ParticleFollowsItsPathAgainAndAgain()
        {
            NewScene();
            Vector3[] nodes = Enumerable.Range(1, 4).Select(i => Object("PathNode" + i).transform.position).ToArray();
            var passes = new int[4];
            var near = new bool[4];
            for (int f = 0; f < 150; f++)
            {
                Host.Frame();
                Vector3 at = Object("PathParticle").transform.position;
                for (int i = 0; i < 4; i++)
                {
                    // A pass counts only when the particle enters the 0.1-unit radius, not on
                    // every frame inside it. Over 150 frames each node must get at least two
                    // passes.
                    bool now = Vector3.Distance(at, nodes[i]) < 0.1f;
                    if (now && !near[i]) passes[i]++;
                    near[i] = now;
                }
            }
            Assert.All(passes, p => Assert.True(p >= 2));
        }

        [Fact]
        public void Job21_SmallPartsSpinSmokeDepthCentreOfMassAndWheel()
        {
            NewScene();
            // The spinner's rotation differs after 0.1 s.
            Quaternion spin = Object("Spinner").transform.rotation;
            Run("wait 0.1");
            Assert.NotEqual(spin, Object("Spinner").transform.rotation);
            Assert.Equal(DepthTextureMode.Depth, Get<Camera>("PlayerCamera").depthTextureMode);
            // The throwable's centre of mass is 0.1 below its origin.
            Assert.Equal(new Vector3(0, -0.1f, 0), Get<Rigidbody>("Throwable").centerOfMass);
            Material blur = Get<MeshRenderer>("Wheel").material;
            // Reads _MotionAmount fresh from the wheel's material on each call.
            float Motion() => Host.Floats(blur).Single(f => f.name == "_MotionAmount").value;
            // Half a second of UpArrow gives a blur between 0.05 and 0.2. Two more seconds reach
            // the cap of 0.25, with the wheel spinning faster than 30 rad/s about negative x.
            Hold("UpArrow", 0.5f);
            Assert.InRange(Motion(), 0.05f, 0.2f);
            Hold("UpArrow", 2);
            Assert.Equal(0.25f, Motion());
            Assert.True(Get<Rigidbody>("Wheel").angularVelocity.x < -30);
            // Five seconds of DownArrow drive the blur to the opposite cap of -0.25.
            Hold("DownArrow", 5);
            Assert.Equal(-0.25f, Motion());
            // Smoke exists 2.1 s later and is gone 0.3 s after that.
            Run("wait 2.1");
            Assert.Contains(Host.Objects, o => o.name == "Smoke");
            Run("wait 0.3");
            Assert.DoesNotContain(Host.Objects, o => o.name == "Smoke");
        }
    }
}
