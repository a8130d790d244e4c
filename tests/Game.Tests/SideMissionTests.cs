/*
 * Runs the side missions end to end. Each test loads the level through Level and starts a mission
 * by tapping its button. It then moves the player and the mission car directly and advances time
 * with Input.Wait or Input.Frame. Finally it reads the mission text and the countdown label. The
 * singletons read here (the time controller, police controller, waypoint and checkpoint managers)
 * are fetched after the scene loads. Board comes before DriveTo, since the delivery and check
 * points only react once the player is in the car. Most tests end by asserting that the engine
 * logged no errors.
 */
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
        /// <summary>
        /// A Tutorial key of 1 makes the start menu load the level, scene 2, instead of the
        /// tutorial. The 0.2 s wait lets that load finish, and the scene check stops a test from
        /// running in the wrong place.
        /// </summary>
        CharacterInfo Level()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            return Player.Info;
        }

        /// <summary>
        /// Takes the first scene object with this name and reads its UI Text. First throws when no
        /// object matches, so a missing label fails the test instead of reading as empty.
        /// </summary>
        static string Shown(string name) => EngineHost.Objects().First(go => go.name == name).GetComponent<Text>().text;
        /// <summary>
        /// Tests check both its m:ss text and whether its object is active, which tells if the
        /// timer is showing.
        /// </summary>
        static Text Timer => SOLTAZOTimeController.I.TimerText;

        /// <summary>
        /// Deals a lethal 1000 damage and passes the killer's object, which is how the kill mission
        /// tells the player's kills from others.
        /// </summary>
        static void Kill(CharacterInfo victim, GameObject killer) => victim.LifeControl.TakeDamage(1000, true, killer);

        /// <summary> The mission's car: the one with the icon over it. </summary>
        static CarInfo MissionCar() => EngineHost.Objects().Single(go => go.name == "Icon(Clone)").GetComponentInParent<CarInfo>();

        /// <summary> The player, put beside the car, gets in. </summary>
        void Board(CharacterInfo player, CarInfo car)
        {
            // Puts the player 3 units to the car's side so the car button applies to it. It then
            // waits 3 s for getting in to finish, and the Same check confirms the car now takes
            // the player's control.
            player.TF.position = car.TF.position + new Vector3(-3f, 0f, 0f);
            Input.Run("tap CarButton");
            Input.Wait(3f);
            Assert.Same(car.TF, Player.CurrentObjectPlayerControl);
        }

        static void DriveTo(CarInfo car, Vector3 position)
        {
            // Teleports instead of driving; zeroing the velocity keeps the car from sliding out of
            // the trigger zone during the wait that follows.
            car.TF.position = position;
            car.RB.velocity = Vector3.zero;
        }

        [Fact]
        public void CarStealTheMarkedCarBroughtToTheDeliveryPointCompletes()
        {
            CharacterInfo player = Level();
            Input.Run("tap CarStealButton");
            CarInfo car = MissionCar();
            // The marked car spawns on a waypoint with its AI and navigation off, so it stays put,
            // and the limit starts at two minutes.
            Assert.Contains(car.TF.position, WaypointsCars.I.Waypoints.Select(w => w.position));
            Assert.False(car.AI.enabled || car.Navigation.enabled);
            Assert.Equal("2:00", Timer.text);
            TriggerZone delivery = WaypointsCars.I.MainCheckPoint;
            Assert.False(delivery.gameObject.activeSelf);

            Board(player, car);
            Assert.True(delivery.gameObject.activeSelf);
            // Getting out again.
            Input.Run("tap CarButton");
            Input.Wait(1f);
            // On foot the delivery point is off again.
            Assert.False(delivery.gameObject.activeSelf);
            Board(player, car);
            // Reaching the point within half a second completes the mission.
            DriveTo(car, delivery.TF.position);
            Input.Wait(0.5f);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            // Ended: the player is out, the car gone, the point and the timer off.
            Assert.Same(player.TF, Player.CurrentObjectPlayerControl);
            // A destroyed Unity object converts to false, so this checks that the car was removed.
            Assert.False(car.GO);
            Assert.False(delivery.gameObject.activeSelf);
            Assert.False(Timer.gameObject.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CarStealFailsOnTheCarsLossAndOnTimeOut()
        {
            CharacterInfo player = Level();
            Input.Run("tap CarStealButton");
            CarInfo car = MissionCar();
            // 5000 damage destroys the car at once; one frame lets the mission see the loss.
            car.LifeControl.SetDamage(5000f);
            Input.Frame();
            Assert.Equal("Mission failed", Shown("SideMissionText"));
            Assert.False(car.GO);

            // A second run fails on time: 3 s spent boarding plus 117.5 s waiting is 120.5 s, just
            // past the 2:00 limit.
            Input.Run("tap CarStealButton");
            Board(player, MissionCar());
            Input.Wait(117.5f);
            Assert.Equal("Mission failed", Shown("SideMissionText"));
            // Failing also puts the player back on foot.
            Assert.Same(player.TF, Player.CurrentObjectPlayerControl);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CheckpointsRaceEachCheckPointAddsTheTimeOfTheNextLegAndTheLastFinishes()
        {
            CharacterInfo player = Level();
            CheckpointsCars race = CheckpointsCars.I;
            Input.Run("tap CheckpointsButton");
            CarInfo car = MissionCar();
            TriggerZone point = race.MainCheckPoint;
            Vector3 start = point.TF.position;
            // The car is placed on the race's check point, which is the course start.
            Assert.Equal(start, car.TF.position);
            Assert.False(point.gameObject.activeSelf);

            // Getting in at the start reaches it: the point moves on and the first leg's time is added.
            Board(player, car);
            Vector3 next = point.TF.position;
            Assert.NotEqual(start, next);
            Assert.True(point.gameObject.activeSelf);
            // A leg's time is its straight-line length over the course speed, truncated. The label
            // shows the 20 s base, less the 3 s spent boarding, plus that leg: a 150-unit leg at
            // speed 10 adds 15 s and shows 0:32.
            int leg = (int)((next - start).magnitude / race.SpeedOnCourse);
            Assert.Equal(System.TimeSpan.FromSeconds(20 - 3 + leg).ToString(@"m\:ss"), Timer.text);
            Assert.False(race.IsFinish());
            DriveTo(car, next);
            Input.Wait(0.5f);
            // Reaching the second point moves the point on to the last one, so IsFinish reports
            // the final leg while the mission text stays empty.
            Assert.True(race.IsFinish());
            Assert.NotEqual(next, point.TF.position);
            Assert.Equal("", Shown("SideMissionText"));
            DriveTo(car, point.TF.position);
            Input.Wait(0.5f);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            // Ended: a new course waits, its point off, at a start of it.
            Assert.False(car.GO);
            Assert.False(point.gameObject.activeSelf);
            Assert.False(race.IsFinish());
            Assert.Contains(point.TF.position, race.CheckPoints.Select(c => c.position));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ChaosWalkerHoldsTheStarsUntilTheTimerEnds()
        {
            Level();
            Input.Run("tap ChaosWalkerButton");
            PoliceController police = PoliceController.Instance;
            // Starting the walker hides the panel, sets three stars, freezes the star timer and
            // blocks more stars.
            Assert.False(Scenes.SideMissionsPanel.activeSelf);
            Assert.Equal(3, police.Stars);
            Assert.True(police.freezeStarTimer);
            Assert.False(police.CanAddStars);
            // Halfway through the 60 s the stars still hold; the extra 0.1 s at the end lets the
            // last second run out.
            Input.Wait(30f);
            Assert.Equal("0:30", Timer.text);
            Assert.Equal(3, police.Stars);
            Input.Wait(30.1f);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            // Completion clears the stars, allows stars again and reopens the panel.
            Assert.Equal(0, police.Stars);
            Assert.True(police.CanAddStars);
            Assert.False(Timer.gameObject.activeSelf);
            Assert.True(Scenes.SideMissionsPanel.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ChaosWalkerWithoutATimeLimitStopsItsTimerWhenItFails()
        {
            CharacterInfo player = Level();
            // Built directly in no-time-limit mode so the failure path can be checked apart from
            // timing out.
            var walker = new SOLTAZOMissionChaosWalker(new SOLTAZOMissionInfo { TypeMissionMod = MissionModEnum.NoTimeLimit, CurrentTimer = System.TimeSpan.FromSeconds(60), TargetCount = 3 });
            int changes = 0;
            walker.Changed += info => changes++;
            walker.StartMission();
            Assert.True(Timer.gameObject.activeSelf);
            player.LifeControl.TakeDamage(1000, true);
            Input.Frame();
            // The Changed count taken one frame after death must not grow over the next 2 s, so
            // the failed mission stops updating and its timer goes off.
            int ended = changes;
            Input.Wait(2f);
            Assert.Equal(ended, changes);
            Assert.False(Timer.gameObject.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void KillingCountsThePlayersKillsToTheTarget()
        {
            CharacterInfo player = Level();
            Input.Run("tap KillingButton");
            // The untimed kill mission shows the count in the text and keeps the timer hidden.
            Assert.Equal("Kills 0/3", Shown("SideMissionText"));
            Assert.False(Timer.gameObject.activeSelf);
            // Only the player's kills count.
            Kill(Scenes.Bandit, Scenes.Thug.GO);
            Kill(Scenes.Thug, player.GO);
            Kill(Scenes.Passerby, player.GO);
            // The bandit killed by the thug is not counted, while the thug and the passerby killed
            // by the player are, giving 2 of 3.
            Assert.Equal("Kills 2/3", Shown("SideMissionText"));
            Kill(Scenes.Cop, player.GO);
            Assert.Equal("Mission complete", Shown("SideMissionText"));
            // Ended: the player's death no longer fails it.
            player.LifeControl.TakeDamage(1000, true);
            // One frame lets the death be handled.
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
            // The limit falls between 59 and 60.1 s: the mission is still running at 59 s and
            // fails after another 1.1 s.
            Input.Wait(59f);
            Assert.Equal("Kills 1/3", Shown("SideMissionText"));
            Input.Wait(1.1f);
            Assert.Equal("Mission failed", Shown("SideMissionText"));

            // A fresh chaos walker then fails on the player's death, which also clears its stars
            // and brings back the panel.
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
            // The 2 s countdown has ticked once by 1.5 s and stands at 1. Adding 61 s gives 62,
            // shown as 1:02, which then ticks down to 0. That makes 1 + 62 = 63 ticks, and none
            // come after zero although the wait runs 70 s.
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
