/*
 * Tests of the rules, branches and error paths the jobs (../shared/JOBS.md) rest on, related
 * cases grouped in one test, played through the example's scene: the leaderboard's row format,
 * inventory stacks, the stat dialog's steps, the knockdown counter's timers, the player's vitals,
 * the floating platform's strokes and the enemy's damage grace.
 */
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Clones the spawner's enemy prefab at (0, 1, 10) with no rotation; the tests below start
        /// it at 100 health.
        /// </summary>
        static GameObject SpawnEnemy() =>
            GameObject.Instantiate(Get<EnemySpawner>("EnemySpawner").objectToSpawn, new Vector3(0, 1, 10), Quaternion.identity);

        [Fact]
        public void Leaderboard_FormatsClassAndTimeKeepsRowsPastTheReplyAndShowsTenBest()
        {
            int port = FreePort();
            string url = "http://127.0.0.1:" + port;
            using var server = new ScoresServer(port);
            using var client = new HttpClient();
            // .Result waits for the server's answer, and EnsureSuccessStatusCode throws on an
            // error status, so each row is stored before the scene loads.
            void Post(string name, int cls, int score, int time) => client.PostAsync(url + "/InsertUser.php",
                new FormUrlEncodedContent(new Dictionary<string, string> { ["NamePost"] = name, ["ClassPost"] = cls.ToString(),
                    ["ScorePost"] = score.ToString(), ["TimePost"] = time.ToString() })).Result.EnsureSuccessStatusCode();

            // Class 2 and 3 are shown as Caster and Hunter; time 5 becomes 00 : 05 and time 600
            // becomes 10 : 00.
            Post("Cas", 2, 90, 5);
            Post("Hun", 3, 80, 600);
            NewScene(url);
            // Set before the reply arrives; with only two rows returned, row 3 must keep this text
            // and not be blanked.
            Get<UnityEngine.UI.Text>("ScoreRow3").text = "kept";
            // The reply is read within 0.05 s and must not log an exception.
            Assert.DoesNotContain("Exception", Run("wait 0.05"));
            Assert.Equal("ScoreRow1: 1    Cas      Caster       90      00 : 05", Screen("ScoreRow1"));
            Assert.Equal("ScoreRow2: 2    Hun      Hunter       80      10 : 00", Screen("ScoreRow2"));
            Assert.Equal("ScoreRow3: kept", Screen("ScoreRow3"));

            // Eleven rows now, ranked by score: Ann 100, Cas 90, Odd 85, Hun 80, then P6 16 down
            // to P1 11 in rows 5 to 10; P0, with 10, is eleventh and not shown. Time 135 reads 02
            // : 15, and class 7 leaves the class column empty.
            Post("Ann", 1, 100, 135);
            Post("Odd", 7, 85, 60);
            for (int i = 0; i < 7; i++) Post("P" + i, 1, 10 + i, 59);
            NewScene(url);
            string screen = Run("wait 0.05", "show");
            Assert.Contains("ScoreRow1: 1    Ann      Fighter       100      02 : 15", screen);
            Assert.Contains("ScoreRow3: 3    Odd             85      01 : 00", screen);
            Assert.Contains("ScoreRow10: 10    P1      Fighter       11      00 : 59", screen);
            Assert.DoesNotContain("P0", screen);
        }

        [Fact]
        public void Inventory_StacksFiveInFirstSlotThenUsesNextAndEmptiesOnDeath()
        {
            Start();
            var inventory = Get<Menu_Inventory>("Canvas");
            Item first = Get<Item>("Collectable1"), second = Get<Item>("Collectable2");
            // Seven adds of the scene's collectables (1 + 5 + 1) fill the first slot to five and
            // put two in the next; the Item with its own sprite takes a third slot, and slot 3
            // stays empty.
            inventory.AddItem(first);
            for (int i = 0; i < 5; i++) inventory.AddItem(second);
            inventory.AddItem(Get<Item>("Collectable3"));
            Item other = Object("Throwable").AddComponent<Item>();
            other.itemSprite = new Sprite();
            inventory.AddItem(other);
            Run("press Tab");
            Assert.Equal("InventoryCount0: 5", Screen("InventoryCount0"));
            Assert.Equal("InventoryCount1: 2", Screen("InventoryCount1"));
            Assert.Equal("InventoryCount2: 1", Screen("InventoryCount2"));
            Assert.Null(Screen("InventoryCount3"));
            Run("press Tab");
            // Death clears every slot and sets each Item's itemQuanity back to 1.
            Get<GameEvent_Master>("GameEventObject").CallPlayerDeathEvent();
            Assert.All(inventory.items, Assert.Null);
            Assert.Equal(1, first.itemQuanity);
            Assert.Equal(1, second.itemQuanity);
        }

        [Fact]
        public void StatDialog_DeclineKeepsStatsEachStatRisesByItsStepLastPointHidesButtons()
        {
            Start();
            var master = Get<GameEvent_Master>("GameEventObject");
            // Six points, one for each stat.
            master.CallPlayerSetAvailableStatPoints(6);
            // Tab opens the menu and Return asks about the selected stat; a second Return, on the
            // default answer, declines, so the prompt closes and no point is spent.
            Run("press Tab", "press Return", "press Return");
            Assert.Null(Screen("Prompt"));
            Assert.Equal("HealthStatText: Health  :  170 / 170", Screen("HealthStatText"));
            Assert.Equal(6, master.playerAvailableStatPoints);
            // Each stat's step: health +10, energy 7 to 10, stamina +5, and power, restoration and
            // resilience +1.
            string[] raising = { "170 to 180", "7 to 10", "15 to 20", "1 to 2", "1 to 2", "2 to 3" };
            string[] lines = { "HealthStatText: Health  :  180 / 180", "EnergyStatText: Energy  :  10 / 10",
                "StaminaStatText: Stamina  :  20 / 20", "PowerStatText: Power   :  2",
                "RestorationStatText: Restoration   :  2", "ResilienceStatText: Resilience   :  3" };
            for (int i = 0; i < 6; i++)
            {
                Run("press Return");
                // Split(' ')[1] takes the stat's word, such as Health, from its expected line; the
                // prompt must end with that word and the raise.
                Assert.EndsWith(lines[i].Split(' ')[1] + "? Raising " + raising[i], Screen("Prompt"));
                // LeftArrow moves to the other answer, and Return confirms the raise; DownArrow
                // then selects the next stat.
                Run("press LeftArrow", "press Return");
                // Split(':')[0] gives the element's name, such as HealthStatText.
                Assert.Equal(lines[i], Screen(lines[i].Split(':')[0]));
                Run("press DownArrow");
            }
            // After the last point, the selection goes back to 0 and the stat buttons are hidden.
            Assert.Equal(0, master.playerAvailableStatPoints);
            Assert.Equal(0, Get<MenuUI>("Canvas").currentSelectedStat);
            Assert.Null(Screen("HealthStatButton"));
            Assert.Null(Screen("ResilienceStatButton"));
        }

        [Fact]
        public void Knockdown_IgnoresDeadEnemiesHitsWithinAQuarterSecondAndHitsOverFourSecondsApart()
        {
            Start();
            GameObject dead = SpawnEnemy(), enemy = SpawnEnemy();
            // Deducting 100 kills this enemy, so knockdown calls on it must do nothing.
            dead.GetComponent<Enemy_Master>().CallEnemyDeductHealthEvent(100);
            enemy.GetComponentInChildren<Enemy_TakeDamage>().ProcessDamage(10);
            var master = enemy.GetComponent<Enemy_Master>();
            Enemy_Knockdown knockdown = enemy.GetComponent<Enemy_Knockdown>(), deadKnockdown = dead.GetComponent<Enemy_Knockdown>();
            Run("wait 0.3");
            deadKnockdown.AddKnockdownCounter();
            // Two calls in one frame count once, because the second comes within 0.25 s of the
            // first.
            knockdown.AddKnockdownCounter();
            knockdown.AddKnockdownCounter();
            Run("wait 0.3");
            deadKnockdown.AddKnockdownCounter();
            // Only the dead enemy was called after 0.3 s, so neither enemy is knocked down.
            Assert.Null(dead.transform.parent);
            Assert.Null(enemy.transform.parent);
            Run("wait 4");
            // After more than four seconds the count starts over, so this call alone doesn't knock
            // the enemy down.
            knockdown.AddKnockdownCounter();
            Assert.Null(enemy.transform.parent);
            Run("wait 0.3");
            // A second counted hit 0.3 s later, past the quarter second and within four seconds,
            // knocks the enemy down: it is parented to KnockdownCube and isDowned is set.
            knockdown.AddKnockdownCounter();
            Assert.Equal("KnockdownCube", enemy.transform.parent.name);
            Assert.True(master.isDowned);
        }

        [Fact]
        public void EnemyTakeDamage_IgnoresHitsForAQuarterSecondAfterOne()
        {
            Start();
            GameObject enemy = SpawnEnemy();
            var body = enemy.GetComponentInChildren<Enemy_TakeDamage>();
            // The first hit counts (100 to 90); the hit in the same frame and the one 0.2 s later
            // fall inside the quarter-second grace.
            body.ProcessDamage(10);
            body.ProcessDamage(10);
            Run("wait 0.2");
            body.ProcessDamage(10);
            Assert.Equal(90, enemy.GetComponent<Enemy_Health>().enemyHealth);
            Run("wait 0.1");
            // This hit comes 0.3 s after the first, past 0.25 s, so it counts: 80.
            body.ProcessDamage(10);
            Assert.Equal(80, enemy.GetComponent<Enemy_Health>().enemyHealth);
        }

        [Fact]
        public void Vitals_SpentEnergyAndStaminaComeBackAPointAHalfSecondAfterTheDelayUpToMax()
        {
            Start("Caster");
            var player = Get<Player_Master>("PlayerObject");
            // The Caster starts with 15 energy and 10 stamina, so spending 3 of each leaves 12 and
            // 7; the waits below are timed from these calls.
            player.CallPlayerSpendsEnergyEvent(3);
            player.CallPlayerSpendsStaminaEvent(3);
            player.CallPlayerNotFire1InputEvent();
            player.CallPlayerSprintToggleOffEvent();
            Run("wait 1.9");
            // Nothing has come back at 1.9 s, but one point of each is back by 2.1 s, so the first
            // point lands between those times.
            Assert.Equal("EnergyText: 12  /  15", Screen("EnergyText"));
            Assert.Equal("StaminaText: 7  /  10", Screen("StaminaText"));
            Run("wait 0.2");
            Assert.Equal("EnergyText: 13  /  15", Screen("EnergyText"));
            Assert.Equal("StaminaText: 8  /  10", Screen("StaminaText"));
            Run("wait 0.5");
            // Half a second later, at 2.6 s, one more energy point: 14.
            Assert.Equal("EnergyText: 14  /  15", Screen("EnergyText"));
            Run("wait 3");
            // By 5.6 s both are full and stop at 15 and 10.
            Assert.Equal("EnergyText: 15  /  15", Screen("EnergyText"));
            Assert.Equal("StaminaText: 10  /  10", Screen("StaminaText"));
        }

        [Fact]
        public void Vitals_DamageKillsOnceWithMinus50AndBurnKillsWithoutItLeavingEnergy()
        {
            Start("Caster");
            var master = Get<GameEvent_Master>("GameEventObject");
            int deaths = 0;
            master.PlayerDeathEvent += () => deaths++;
            var player = Get<Player_Master>("PlayerObject");
            // Caster health is 100: 60 damage leaves the player alive, the next 60 kills, and the
            // extra 10 raises no second death event.
            player.CallPlayerTakesDamageEvent(60);
            Assert.Equal(0, deaths);
            player.CallPlayerTakesDamageEvent(60);
            player.CallPlayerTakesDamageEvent(10);
            Assert.Equal(1, deaths);
            // A damage death takes 50 from a score of 0.
            Assert.Equal("ScoreText: -50", Screen("ScoreText"));

            Start("Caster");
            master = Get<GameEvent_Master>("GameEventObject");
            // These calls go through GameEvent_Master with 100 as the second number; after them
            // the stat panel reads 95 / 100 health, with energy and stamina full.
            master.CallPlayerTakeDamageEvent(10, 100);
            master.CallPlayerTakeHealEvent(95, 100);
            Run("press Tab");
            Assert.Equal("EnergyStatText: Energy  :  15 / 15", Screen("EnergyStatText"));
            Assert.Equal("HealthStatText: Health  :  95 / 100", Screen("HealthStatText"));
            Assert.Equal("StaminaStatText: Stamina  :  10 / 10", Screen("StaminaStatText"));
            Run("press Tab");
            // This call kills the player without the 50-point loss and leaves energy at 15.
            master.CallPlayerTakeDamageEvent(90, 100);
            Assert.False(master.isPlayerAlive);
            Assert.Equal(0, master.playerScore);
            Assert.Equal(15, master.playerEnergy);
        }

        [Fact]
        public void FloatingPlatform_PausesForPauseThresholdAndReturnsFromWhereItStopped()
        {
            // NewScene alone, without Start, so the platform runs with no player started.
            NewScene();
            GameObject platform = Object("FloatingPlatform");
            platform.GetComponent<FloatingPlatform_Move>().pauseThreshold = 1f;
            var body = platform.GetComponent<Rigidbody>();
            var stops = new List<float>();
            var pauses = new List<float>();
            // -1 means moving: a stop is recorded on the first frame with zero velocity, and its
            // pause on the first frame that moves again.
            float stoppedAt = -1;
            // 1200 frames, or 20 s at 60 frames a second.
            for (int i = 0; i < 60 * 20; i++)
            {
                Host.Frame();
                bool still = body.velocity == Vector3.zero;
                if (still && stoppedAt < 0)
                {
                    stoppedAt = Time.time;
                    stops.Add(platform.transform.position.z);
                }
                else if (!still && stoppedAt >= 0)
                {
                    pauses.Add(Time.time - stoppedAt);
                    stoppedAt = -1;
                }
            }
            // Strokes are measured along z: the first stop must be at least 7.5 past 18, and the
            // way back at least 7.5 from there.
            Assert.True(stops[0] - 18 >= 7.5f, "first stroke " + (stops[0] - 18));
            Assert.True(stops[0] - stops[1] >= 7.5f, "return stroke " + (stops[0] - stops[1]));
            // Both pauses last pauseThreshold, 1 s, give or take about a frame.
            Assert.InRange(pauses[0], 0.98f, 1.05f);
            Assert.InRange(pauses[1], 0.98f, 1.05f);
        }
    }
}
