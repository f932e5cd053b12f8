/*
 * One short test a player job of the game (../shared/JOBS.md): control, HUD, the Caster's and the
 * Fighter's weapons, vitals and death, recovery, the leaderboard, collectables and the class rigs.
 * Each plays the example's scene with keys, or through the public call the job names, and checks
 * what a player would see.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class PlayerJobTests
    {
        /// <summary>
        /// Sorted ascending so the checks don't depend on the order the clones sit in Host.Objects;
        /// for example, one enemy hit for 15 gives { 85, 100 } whichever enemy it was.
        /// </summary>
        static int[] EnemyHealths() => Host.Objects.Where(o => o.name == "Enemy(Clone)")
            .Select(o => o.GetComponent<Enemy_Health>().enemyHealth).OrderBy(h => h).ToArray();

        [Fact]
        public void Job02_FirstPersonControlMovesTurnsJumpsSprintsAndFreesCursor()
        {
            Start();
            Transform player = Object("PlayerObject").transform;
            Hold("W", 1f);
            // One second of W from the start point is expected to carry the player between 4.4 and
            // 4.9 along z.
            Assert.InRange(player.position.z, 4.4f, 4.9f);
            // The body turns at the next physics step, which a 1/60 s frame may not hold.
            Run("mouse -300 0", "mouse 0 50", "wait 0.05");
            // At yaw 270 the body's forward is -x, which is why the sprint below is measured on x.
            Assert.Equal(270f, player.rotation.eulerAngles.y, 1);
            Assert.Equal(345f, Object("PlayerCamera").transform.localEulerAngles.x, 1);
            // Shift held with no movement key must not move the player, so x stays 0 to two
            // places.
            Run("hold LeftShift", "wait 0.5");
            Assert.Equal(0f, player.position.x, 2);
            Run("hold W", "wait 2", "release W", "release LeftShift");
            // Two seconds of sprinting along -x put x between -14.8 and -13.8 and cost 3 of the
            // Fighter's 15 stamina.
            Assert.InRange(player.position.x, -14.8f, -13.8f);
            Assert.Equal("StaminaText: 12  /  15", Screen("StaminaText"));
            // Three idle seconds bring stamina back to its maximum.
            Run("wait 3");
            Assert.Equal("StaminaText: 15  /  15", Screen("StaminaText"));
            // Two Space presses 0.3 s apart lift the player above y 2 and cost one point, 15 to
            // 14.
            Run("press Space", "wait 0.3", "press Space");
            Assert.True(player.position.y > 2);
            Assert.Equal("StaminaText: 14  /  15", Screen("StaminaText"));
            // Spending the other 14 empties stamina, so neither later press lifts the player off y
            // 1 and stamina stays at 0.
            Get<Player_Master>("PlayerObject").CallPlayerSpendsStaminaEvent(14);
            Run("wait 1", "press Space", "wait 0.02", "press Space", "wait 0.3");
            Assert.Equal(1f, player.position.y, 2);
            Assert.Equal("StaminaText: 0  /  15", Screen("StaminaText"));
            // Escape frees and shows the cursor, and Mouse0 locks and hides it again; each state
            // is read from the last line that show prints.
            Assert.EndsWith("Cursor: None, visible", Run("press Escape", "show").Trim());
            Assert.EndsWith("Cursor: Locked, hidden", Run("press Mouse0", "show").Trim());
        }

        [Fact]
        public void Job03_HudShowsBarsScoreAndTimeAndHidesInMenu()
        {
            Start();
            // Moving right for 1.05 s picks up the nearby collectable, which gives the score of 10
            // checked below.
            Hold("D", 1.05f);
            // Control fires once and Space jumps. With 1 s from Start, 1.05 s held and 1.5 s
            // waited, about 3.55 s have passed, which the timer shows as 00 and 03.
            Run("press LeftControl", "press Space", "wait 1.5");
            Assert.Equal("HealthText: 170  /  170", Screen("HealthText"));
            Assert.Equal("EnergyText: 6  /  7", Screen("EnergyText"));
            // Bars scale by current over maximum: 6 / 7 = 0.857 shows as 0.86, and 14 / 15 = 0.933
            // shows as 0.93.
            Assert.Equal("EnergyBar [white, x 0.86]", Screen("EnergyBar"));
            Assert.Equal("StaminaText: 14  /  15", Screen("StaminaText"));
            Assert.Equal("StaminaBar [white, x 0.93]", Screen("StaminaBar"));
            Assert.Equal("RecoveryBar1 [white, x 1.00]", Screen("RecoveryBar1"));
            Assert.Equal("ScoreText: 10", Screen("ScoreText"));
            Assert.Equal("TimeMinutes: 00", Screen("TimeMinutes"));
            Assert.Equal("TimeSeconds: 03", Screen("TimeSeconds"));
            string[] hud = { "HealthBar", "HealthText", "EnergyBar", "EnergyText", "StaminaBar", "StaminaText",
                "RecoveryBar1", "ScoreText", "TimeMinutes", "TimeColon", "TimeSeconds" };
            // Tab opens the menu, which must hide every HUD element; the second Tab must bring all
            // of them back.
            Run("press Tab");
            Assert.All(hud, name => Assert.Null(Screen(name)));
            Run("press Tab");
            Assert.All(hud, name => Assert.NotNull(Screen(name)));
        }

        [Fact]
        public void Job04_CasterShootsAndBlastsForEnergyUntilEmpty()
        {
            Start("Caster");
            Hold("A", 0.4f);
            Run("press LeftControl", "wait 0.5");
            // The Caster's shot pushes the Throwable past z 4, leaves an impact effect and costs 1
            // of 15 energy.
            Assert.True(Object("Throwable").transform.position.z > 4);
            Assert.Contains(Host.Objects, o => o.name == "ImpactEffect(Clone)");
            Assert.Equal("EnergyText: 14  /  15", Screen("EnergyText"));
            Hold("D", 0.4f);
            Hold("W", 1.77f);
            Run("wait 1.5", "press LeftControl", "wait 0.5");
            // The walk puts the player in front of the two enemies; one shot takes 15 from one of
            // them.
            Assert.Equal(new[] { 85, 100 }, EnemyHealths());
            // Holding Alt for 1.8 s sets off a blast that takes 30 more (85 to 55) and 2 energy.
            Hold("LeftAlt", 1.8f);
            Assert.Equal(new[] { 55, 100 }, EnemyHealths());
            Assert.Contains(Host.Objects, o => o.name == "BlastEffect(Clone)");
            Assert.Equal("EnergyText: 12  /  15", Screen("EnergyText"));
            // Holds of 1 s and 0.8 s are expected to set off nothing, so energy stays at 12.
            Hold("LeftAlt", 1f);
            Hold("LeftAlt", 0.8f);
            Assert.Equal("EnergyText: 12  /  15", Screen("EnergyText"));
            // With energy spent down to 0, a second of held fire must change no enemy's health.
            Get<Player_Master>("PlayerObject").CallPlayerSpendsEnergyEvent(12);
            Hold("LeftControl", 1f);
            Assert.Equal(new[] { 55, 100 }, EnemyHealths());
            Assert.Equal("EnergyText: 0  /  15", Screen("EnergyText"));
        }

        [Fact]
        public void Job05_FighterPunchesAndThrowsAtEnemies()
        {
            Start();
            Hold("A", 0.4f);
            // Holding Alt picks up the Throwable, parented to HoldPosition while the key is held.
            Run("hold LeftAlt", "wait 0.3");
            Assert.Equal("HoldPosition", Object("Throwable").transform.parent.name);
            Hold("D", 0.4f);
            Hold("W", 1.77f);
            Run("wait 1.5", "press LeftControl", "wait 0.5");
            // One punch takes 10 from each enemy, { 90, 90 }, and costs 1 of 7 energy.
            Assert.Equal(new[] { 90, 90 }, EnemyHealths());
            Assert.Equal("EnergyText: 6  /  7", Screen("EnergyText"));
            // Releasing Alt throws: the Throwable loses its parent, one enemy drops to 80, and
            // energy falls by 2 more to 4.
            Run("release LeftAlt", "wait 0.5");
            Assert.Null(Object("Throwable").transform.parent);
            Assert.Equal(new[] { 80, 90 }, EnemyHealths());
            Assert.Equal("EnergyText: 4  /  7", Screen("EnergyText"));
        }

        [Fact]
        public void Job08_VitalsBurnKillDamageHealAndDeath()
        {
            Start();
            // Backing up for 1.77 s from the start is expected to end in death; with no respawn
            // point, the message asks for Enter.
            Hold("S", 1.77f);
            Assert.Equal("DeathMessage: No available respawn points. Press Enter to send score data.", Screen("DeathMessage"));
            Start();
            var player = Get<Player_Master>("PlayerObject");
            // Damage of 30 takes the Fighter from 170 to 140, and HitFlash is expected not to be
            // clear 0.25 s later.
            player.CallPlayerTakesDamageEvent(30);
            Run("wait 0.25");
            Assert.Equal("HealthText: 140  /  170", Screen("HealthText"));
            Assert.DoesNotContain("clear", Screen("HitFlash"));
            player.CallPlayerHealsDamageEvent(10);
            Assert.Equal("HealthText: 150  /  170", Screen("HealthText"));
            // This walk is expected to put an item in slot 0 and cost 20 health, 150 to 130.
            Hold("D", 1.77f);
            Hold("W", 1.71f);
            Run("wait 2");
            Assert.Equal("HealthText: 130  /  170", Screen("HealthText"));
            Assert.NotNull(Get<Menu_Inventory>("Canvas").items[0]);
            // This damage kills the player; the steps after it check that movement, fire and the
            // timer no longer act.
            player.CallPlayerTakesDamageEvent(500);
            Vector3 where = Object("PlayerObject").transform.position;
            string time = Screen("TimeSeconds");
            Hold("W", 1.17f);
            Run("press LeftControl", "wait 0.5");
            Assert.Equal(where, Object("PlayerObject").transform.position);
            Assert.Equal(time, Screen("TimeSeconds"));
            Assert.Equal("EnergyText: 7  /  7", Screen("EnergyText"));
            // A score of -40 is the collectable's 10 minus the 50 a damage death takes.
            Assert.Equal("ScoreText: -40", Screen("ScoreText"));
            Assert.Equal("DeathBanner [black, x 1.00]", Screen("DeathBanner"));
            Assert.Null(Get<Menu_Inventory>("Canvas").items[0]);
            Assert.Equal("Death", Host.PlayingClip(Get<Animation>("Head")));
        }

        [Fact]
        public void Job09_RecoveryHealsOnceAfterFiveSeconds()
        {
            Start();
            Get<Player_Master>("PlayerObject").CallPlayerTakesDamageEvent(50);
            // A 3 s hold, let go before five seconds, heals nothing.
            Hold("R", 3f);
            Assert.Equal("HealthText: 120  /  170", Screen("HealthText"));
            Run("wait 1.5");
            // A full 5.2 s hold heals 25, 120 to 145, and turns the recovery bar grey.
            Hold("R", 5.2f);
            Assert.Equal("HealthText: 145  /  170", Screen("HealthText"));
            Assert.Equal("RecoveryBar1 [grey, x 1.00]", Screen("RecoveryBar1"));
            Run("wait 6");
            // Recovery works only once: after 6 s and another full hold, health stays at 145.
            Hold("R", 5.2f);
            Assert.Equal("HealthText: 145  /  170", Screen("HealthText"));
        }

        [Fact]
        public void Job11_LeaderboardPostsScoreThenReloadsEvenWhenServerIsDown()
        {
            int port = FreePort();
            string url = "http://127.0.0.1:" + port;
            using (new ScoresServer(port))
            {
                Start("Fighter", url);
                Hold("S", 1.77f);
                Run("press Return", "wait 0.1");
                // Each row holds the rank, name, class name, score and time as minutes : seconds.
                Assert.Equal("ScoreRow1: 1    Ann      Fighter       10      00 : 02", Screen("ScoreRow1"));
            }
            Start("Fighter", url);
            Hold("S", 1.77f);
            Assert.Null(Screen("Title"));
            // With the server down, Enter prints a connection error and the game still reloads to
            // the start screen.
            Assert.Contains("Connection refused", Run("press Return", "wait 0.1"));
            Assert.Equal("Title: Type your name, then press Enter", Screen("Title"));
        }

        [Fact]
        public void Job12_CollectablesScoreFillInventoryAndEmpowerSlotUp()
        {
            Start();
            Hold("D", 1.05f);
            Assert.False(Object("Collectable2").activeSelf);
            Assert.Equal("ScoreText: 10", Screen("ScoreText"));
            Run("press Tab");
            Assert.Equal("InventoryCount0: 1", Screen("InventoryCount0"));
            // One pickup doesn't add the environment line to the slot-up weapon's details; after
            // three (score 30, count 3), the details mention it.
            Assert.DoesNotContain("environment", Screen("WeaponSlotUpDetails"));
            Run("press Tab");
            Hold("A", 2.01f);
            Hold("D", 0.93f);
            Hold("S", 1.05f);
            Assert.Equal("ScoreText: 30", Screen("ScoreText"));
            Run("press Tab");
            Assert.Equal("InventoryCount0: 3", Screen("InventoryCount0"));
            Assert.Contains("This can damage the environment", Screen("WeaponSlotUpDetails"));
        }

        [Fact]
        public void Job17_ClassRigsAnimateAndHandParticlesFollowFiring()
        {
            Start();
            Assert.True(Object("FighterRig").activeSelf);
            Assert.False(Object("CasterRig").activeSelf);
            var rig = Get<Animator>("FighterRig");
            Run("hold W", "wait 0.3");
            // Walking sets isWalking on the Fighter rig's animator, stopping clears it, and the
            // death event sets hasDied.
            Assert.Contains("isWalking", Host.TrueParameters(rig));
            Run("release W", "wait 0.1");
            Assert.DoesNotContain("isWalking", Host.TrueParameters(rig));
            Get<GameEvent_Master>("GameEventObject").CallPlayerDeathEvent();
            Assert.Contains("hasDied", Host.TrueParameters(rig));
            Start("Caster");
            Assert.True(Object("CasterRig").activeSelf);
            Assert.False(Object("FighterRig").activeSelf);
            var hand = Get<ParticleSystem>("HandParticles");
            // A short tap leaves the hand particles simulating in world space; holding fire for
            // 0.6 s switches them to local, read before release.
            Run("hold LeftControl", "wait 0.1", "release LeftControl", "wait 0.1");
            Assert.Equal(ParticleSystemSimulationSpace.World, hand.main.simulationSpace);
            Run("hold LeftControl", "wait 0.6");
            ParticleSystemSimulationSpace firing = hand.main.simulationSpace;
            Run("release LeftControl");
            Assert.Equal(ParticleSystemSimulationSpace.Local, firing);
        }
    }
}
