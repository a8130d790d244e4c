using System.Linq;
using GameStart;
using SOLTAZO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 10: the side missions, started from the level's side missions panel. </summary>
    public class SideMissionTests : GameTest
    {
        CharacterInfo Level()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            return Player.Info;
        }

        static string Shown(string name) => EngineHost.Objects().First(go => go.name == name).GetComponent<Text>().text;
        static Text Timer => SOLTAZOTimeController.I.TimerText;

        static void Kill(CharacterInfo victim, GameObject killer) => victim.LifeControl.TakeDamage(1000, true, killer);

        [Fact]
        public void ChaosWalkerHoldsTheStarsUntilTheTimerEnds()
        {
            Level();
            Input.Run("tap ChaosWalkerButton");
            PoliceController police = PoliceController.Instance;
            Assert.False(Scenes.SideMissionsPanel.activeSelf);
            Assert.Equal(3, police.Stars);
            Assert.True(police.freezeStarTimer);
            Assert.False(police.CanAddStars);
            Input.Wait(30f);
            Assert.Equal("0:30", Timer.text);
            Assert.Equal(3, police.Stars);
            Input.Wait(30.1f);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            Assert.Equal(0, police.Stars);
            Assert.True(police.CanAddStars);
            Assert.False(Timer.gameObject.activeSelf);
            Assert.True(Scenes.SideMissionsPanel.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void KillingCountsThePlayersKillsToTheTarget()
        {
            CharacterInfo player = Level();
            Input.Run("tap KillingButton");
            Assert.Equal("Kills 0/3", Shown("SideMissionText"));
            Assert.False(Timer.gameObject.activeSelf);
            // Only the player's kills count.
            Kill(Scenes.Bandit, Scenes.Thug.GO);
            Kill(Scenes.Thug, player.GO);
            Kill(Scenes.Passerby, player.GO);
            Assert.Equal("Kills 2/3", Shown("SideMissionText"));
            Kill(Scenes.Cop, player.GO);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            // Ended: the player's death no longer fails it.
            player.LifeControl.TakeDamage(1000, true);
            Input.Frame();
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TimedKillingFailsWhenTimeRunsOutAndEitherFailsOnThePlayersDeath()
        {
            CharacterInfo player = Level();
            Input.Run("tap KillingTimedButton");
            Kill(Scenes.Passerby, player.GO);
            Assert.Equal("Kills 1/3", Shown("SideMissionText"));
            // The kill count is shown instead of the timer, which still counts down.
            Assert.False(Timer.gameObject.activeSelf);
            Input.Wait(59f);
            Assert.Equal("Kills 1/3", Shown("SideMissionText"));
            Input.Wait(1.1f);
            Assert.Equal("Mission failed", Shown("SideMissionText"));

            Input.Run("tap ChaosWalkerButton");
            player.LifeControl.TakeDamage(1000, true);
            Input.Frame();
            Assert.Equal("Mission failed", Shown("SideMissionText"));
            Assert.Equal(0, PoliceController.Instance.Stars);
            Assert.True(Scenes.SideMissionsPanel.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheCountdownTicksEachSecondTakesAddedTimeAndStopsAtZero()
        {
            Level();
            SOLTAZOTimeController timer = SOLTAZOTimeController.I;
            var ticks = new System.Collections.Generic.List<double>();
            timer.TimedEvent += t => ticks.Add(t.TotalSeconds);
            timer.ActivateTimer(System.TimeSpan.FromSeconds(2));
            Assert.Equal("0:02", Timer.text);
            Input.Wait(1.5f);
            timer.AddTimeToTimer(System.TimeSpan.FromSeconds(61));
            Assert.Equal("1:02", Timer.text);
            Input.Wait(70f);
            Assert.Equal(63, ticks.Count);
            Assert.Equal(0, ticks.Last());
            Assert.Equal("0:00", Timer.text);
            timer.DeactivateTimer();
            Assert.False(Timer.gameObject.activeSelf);
        }
    }
}
