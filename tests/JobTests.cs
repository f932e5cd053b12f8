/*
 * One short test a job of the game (../shared/JOBS.md), each playing the example's scene with
 * keys, or through the public call the job names, and checking what a player would see.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class JobTests
    {
        [Fact]
        public void Job01_StartScreenTakesNameAndClass()
        {
            NewScene();
            Assert.Contains("Bad Value Entered", Run("press Return"));
            Assert.Equal("Title: Type your name, then press Enter", Screen("Title"));
            Run("type Ann", "press Return");
            Assert.Equal("FighterButton [white, x 1.00]", Screen("FighterButton"));
            Run("press S", "press Return", "wait 0.5");
            Assert.Null(Screen("Title"));
            Assert.Equal("HealthText: 100  /  100", Screen("HealthText"));
            Assert.Equal("EnergyText: 15  /  15", Screen("EnergyText"));
            Assert.Equal("StaminaText: 10  /  10", Screen("StaminaText"));
            Assert.Equal("Ann", Get<GameEvent_Master>("GameEventObject").playerName);
            Assert.True(Get<FPS>("PlayerObject").enabled);
        }

        [Fact]
        public void Job22_GameTimerCountsWhileAlive()
        {
            Start();
            Run("wait 2.5");
            Assert.Equal("TimeSeconds: 03", Screen("TimeSeconds"));
            Get<GameEvent_Master>("GameEventObject").CallPlayerDeathEvent();
            Run("wait 3");
            Assert.Equal("TimeSeconds: 03", Screen("TimeSeconds"));
        }
    }
}
