/*
 * Drives the mission-2 level through the engine host with scripted input, then checks what the
 * game shows and records. Level loads the menu scene and waits for the level, and small helpers
 * move the player or its car, tap buttons, swipe and hold attack. WaitFor advances frames in 0.25
 * s steps until a condition holds. PlayPart1, PlayPart2 and PlayShootout are chained so that a
 * test can begin where earlier parts end. Tests check mission objects, hint text, checkpoint
 * arrows and analytics messages, and each ends by requiring EngineHost.Errors to be empty.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 9: Mission 2 with its cutscenes and the hallway shootout; the checkpoint arrows. </summary>
    public class MissionTests : GameTest
    {
        /// <summary> The level, loaded from the menu; mission 2 started with its button. </summary>
        CharacterInfo Level(bool startMission = true)
        {
            // The Tutorial pref is written before scene 0 loads. The test then requires scene 2 to
            // be active after 0.2 s of frames, so the menu must move on to the level by itself.
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            if (startMission)
                Input.Run("tap Mission2Button");
            return Player.Info;
        }

        /// <summary>
        /// These properties are evaluated on every access rather than cached, so each read goes
        /// through Scenes and the controllers at that moment.
        /// </summary>
        static Mission2Main Mission => Scenes.Mission2;
        static CharacterInfo Z => Scenes.Mission2.Part1.Z;
        static GameObject Dialog => UserDialogMessage.ControllerUserDialogMessage.I.Panel;
        static string DialogText => UserDialogMessage.ControllerUserDialogMessage.I.MainText.text;
        /// <summary>
        /// An inactive mini dialog panel reads as "", which lets tests assert that no hint is
        /// shown.
        /// </summary>
        static string Hint => UIControllerDialog.I.MiniDialog.Panel.activeSelf ? UIControllerDialog.I.MiniDialog.Text.text : "";

        /// <summary> Runs frames until the condition holds, for at most the given seconds. </summary>
        void WaitFor(System.Func<bool> condition, float seconds, string what)
        {
            // The condition is checked before each 0.25 s wait, so a condition that already holds
            // costs no frames. For example, 2 s allows at most 8 waits.
            for (float t = 0f; t < seconds && !condition(); t += 0.25f)
                Input.Wait(0.25f);
            // The condition is checked once more after the loop, so one that turns true during the
            // last wait still passes; the message names what was awaited.
            Assert.True(condition(), what);
        }

        /// <summary> The player, by a parked car of the level (the first or the second), gets in with the car button. </summary>
        void GetInTheCar(CharacterInfo player, int which = 0)
        {
            // ElementAt throws if the level has fewer parked cars named "Car" than which + 1.
            GameObject car = EngineHost.Objects().Where(go => go.name == "Car").ElementAt(which);
            player.TF.position = car.transform.position + new Vector3(-2f, 0f, 0f);
            // One frame runs between the move beside the car and the tap, so the game sees the new
            // position first.
            Input.Frame();
            Input.Run("tap CarButton");
            WaitFor(() => player.GetCarControl.CharInVehicle, 3f, "in the car");
        }

        /// <summary> The player's car (or the player on foot) comes to the place, as driving or walking would bring it. </summary>
        void GoTo(Vector3 position)
        {
            // This moves whatever the player controls at the moment, the car when driving or the
            // player on foot, instead of driving there. The 0.3 s of frames lets zones react to
            // the new position.
            Player.CurrentObjectPlayerControl.position = position;
            Input.Wait(0.3f);
        }

        /// <summary> Part 1 played: Z picked up, dropped, followed to the cutscene zone; part 2 starts. </summary>
        CharacterInfo PlayPart1()
        {
            CharacterInfo player = Level();
            DriveZToTheDropPoint(player);
            Input.Run("tap CarButton");
            // The player has to be on foot before the walk, because the cutscene zone is reached
            // on foot in these tests.
            WaitFor(() => !player.GetCarControl.CharInVehicle, 2f, "out of the car");
            GoTo(Mission.Part1.TZCutscene.TF.position);
            return player;
        }

        /// <summary> Part 1 up to the drop point: the car to the meeting point, Z picked up and driven to the drop point. </summary>
        void DriveZToTheDropPoint(CharacterInfo player)
        {
            GetInTheCar(player);
            GoTo(Mission.TZBeginMission.TF.position);
            // The car stops 3 units to the side of Z, and the next line waits up to 5 s for Z to
            // board.
            GoTo(Z.TF.position + new Vector3(3f, 0f, 0f));
            WaitFor(() => Z.GetCarControl.CharInVehicle, 5f, "Z in the car");
            GoTo(Mission.Part1.TZCar.TF.position);
        }

        /// <summary> Part 2 played: the bonus car taken or not, the chase driven to the end of the runner's path. </summary>
        void PlayPart2(bool coolCar)
        {
            WaitFor(() => Dialog.activeSelf, 30f, "the bonus offer");
            // Accept takes the bonus car and Cancel keeps the current one; the tests check car ID
            // 8 after accepting and ID 5 after cancelling.
            Input.Run(coolCar ? "tap AcceptButton" : "tap CancelButton");
            // The stick stays held forward until part 3 activates, then it is released so no input
            // carries into part 3.
            Input.Run("stick 0 1");
            WaitFor(() => Mission.Part3.gameObject.activeSelf, 30f, "part 3");
            Input.Run("stick 0 0");
        }

        /// <summary> A swipe on the touch pad, by x and y pixels. </summary>
        void Swipe(float x, float y)
        {
            Input.Run("touch " + x + " " + y);
            // The second touch at 0 0 ends the gesture, so each call makes one separate swipe.
            Input.Run("touch 0 0");
        }

        /// <summary> The attack button held for 3 s. </summary>
        void Shoot()
        {
            Input.Run("press AttackButton down");
            Input.Wait(3f);
            Input.Run("press AttackButton up");
        }

        /// <summary> The shootout won: the first enemy shot from the start cover, the second from the cover on the right. </summary>
        void PlayShootout(CharacterInfo player)
        {
            // sqrMagnitude < 0.1 means the player is within about 0.32 units of the start point,
            // so the player has arrived and is not still running there.
            WaitFor(() => Scenes.Hallway.CurrentCoverPoint != null && (player.TF.position - Scenes.Hallway.StartPoint.transform.position).sqrMagnitude < 0.1f, 30f, "the start cover");
            Shoot();
            // A rightward swipe moves the player to the cover on the right, and the 2.5 s wait
            // gives the run time to finish before firing.
            Swipe(100f, 0f);
            Input.Wait(2.5f);
            Shoot();
        }

        /// <summary> The arrows shown now, in the order they were made. </summary>
        static RectTransform[] Arrows() =>
            Scenes.Canvas.transform.Find("CheckPointArrows").GetComponentsInChildren<RectTransform>()
                  .Where(rt => rt.name.StartsWith("CheckPointArrow(")).ToArray();

        /// <summary>
        /// The check uses straight-line distance, so a tolerance of 0.5 accepts up to half a unit
        /// or pixel of total error.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.5f) =>
            Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);

        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, and the name filter drops the
        /// container itself, whose name "CheckPointArrows" differs from the clones' prefix
        /// "CheckPointArrow(".
        /// </summary>
        [Fact]
        public void ArrowsSitOverTargetsOnScreenAndAtTheEdgePointingToTheOthers()
        {
            Level(false);
            Camera cam = FreeLookCam.I.cam;
            Transform c = cam.transform;
            // Clear empties any arrows the level made, so the four targets below are the only
            // ones.
            CheckPointArrow.Instance.Clear();
            Transform ahead = new GameObject("Ahead").transform, right = new GameObject("Right").transform, corner = new GameObject("Corner").transform;
            ahead.position = c.position + c.forward * 20f;
            // The target is moved one unit behind the camera plane, so it projects off screen and
            // gets an edge arrow.
            right.position = c.position + c.right * 10f - c.forward;
            corner.position = c.position + (c.right + c.up) * 10f - c.forward;
            CheckPointArrow.Instance.AddTarget(ahead);
            CheckPointArrow.Instance.AddTarget(right);
            // The same target is added twice on purpose: each call makes its own arrow, which is
            // why four arrows are expected.
            CheckPointArrow.Instance.AddTarget(right);
            CheckPointArrow.Instance.AddTarget(corner);
            Input.Frame();
            RectTransform[] shown = Arrows();
            Assert.Equal(4, shown.Length);

            // On screen: over the target (half the arrow's height up), pointing down at it.
            Vector3 screen = cam.WorldToScreenPoint(ahead.position);
            Near(new Vector3(screen.x, screen.y + 20f, 0f), shown[0].position);
            Near(Vector3.down, shown[0].up, 0.01f);
            // Off screen: 500 px from the centre toward the target, kept 50 px inside the edges.
            Near(new Vector3(1140f, 360f, 0f), shown[1].position);
            Near(Vector3.right, shown[1].up, 0.01f);
            // 500 px along the diagonal gives (993.55, 713.55). The y value is past the 50 px
            // margin, so it is held at 670 while x stays at 993.55.
            Near(new Vector3(640f + 500f * 0.7071f, 670f, 0f), shown[3].position);
            Near(new Vector3(0.7071f, 0.7071f, 0f), shown[3].up, 0.01f);

            // The pause hides them; Remove takes every arrow of a target; Clear takes them all.
            UIPausePanel.I.Active(true);
            // Pausing deactivates the arrows rather than destroying them, so unpausing brings the
            // same four back.
            Assert.Empty(Arrows());
            UIPausePanel.I.Active(false);
            Assert.Equal(4, Arrows().Length);
            CheckPointArrow.Instance.Remove(right);
            Input.Frame();
            // Remove(right) takes both arrows of the duplicated target, so only the first and
            // fourth of the original objects remain, in their order.
            Assert.Equal(new[] { shown[0], shown[3] }, Arrows());
            CheckPointArrow.Instance.Clear();
            Input.Frame();
            Assert.Empty(Arrows());
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>
        /// The meeting point arms only when the mission button is tapped, and reaching it on foot
        /// only shows a hint.
        /// </summary>
        [Fact]
        public void StartingMission2ArmsTheMeetingPointWhereOnlyTheCarStartsPart1()
        {
            CharacterInfo player = Level(false);
            Assert.False(Mission.TZBeginMission.gameObject.activeSelf);
            Assert.Empty(Arrows());
            Input.Run("tap Mission2Button");
            Assert.False(Scenes.GamePanel.transform.Find("Mission2Button").gameObject.activeSelf);
            Assert.True(Mission.TZBeginMission.gameObject.activeSelf);
            Assert.Single(Arrows());
            GoTo(Mission.TZBeginMission.TF.position);
            Assert.Equal("Need a car", Hint);
            // On foot, part 1 has not begun, so the drop point is still inactive.
            Assert.False(Mission.Part1.TZCar.gameObject.activeSelf);

            GetInTheCar(player);
            GoTo(Mission.TZBeginMission.TF.position);
            // Arriving in a car consumes the meeting point and switches the single arrow over to
            // Z.
            Assert.False(Mission.TZBeginMission.gameObject.activeSelf);
            Assert.Equal("Pick up Zed", Hint);
            Assert.True(Z.gameObject.activeSelf);
            Assert.Single(Arrows());
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>
        /// Z boards the player's own car and leaves it at the drop point; reaching the cutscene
        /// zone on foot then ends part 1.
        /// </summary>
        [Fact]
        public void ZBoardsTheStoppedCarAndFromTheDropPointWalksToTheCutsceneWhichEndsPart1()
        {
            CharacterInfo player = Level();
            GetInTheCar(player);
            GoTo(Mission.TZBeginMission.TF.position);
            GoTo(Z.TF.position + new Vector3(3f, 0f, 0f));
            WaitFor(() => Z.GetCarControl.CharInVehicle, 5f, "Z in the car");
            // Assert.Same shows that Z sits in the player's car and not in a vehicle of its own.
            Assert.Same(player.GetCarControl.GetCurrentVehicle(), Z.GetCarControl.GetCurrentVehicle());
            Assert.True(Mission.Part1.TZCar.gameObject.activeSelf);
            Assert.Equal("", Hint);

            GoTo(Mission.Part1.TZCar.TF.position);
            Assert.False(Z.GetCarControl.CharInVehicle);
            Assert.True(Mission.Part1.TZCutscene.gameObject.activeSelf);
            Vector3 from = Z.TF.position;
            Input.Wait(2f);
            Vector3 to = Mission.Part1.TZCutscene.TF.position;
            // Z must have closed more than 3 units of the gap in 2 s, which shows it walks toward
            // the cutscene on its own.
            Assert.True((to - Z.TF.position).magnitude < (to - from).magnitude - 3f, "Z walks to the cutscene");

            Input.Run("tap CarButton");
            WaitFor(() => !player.GetCarControl.CharInVehicle, 2f, "out of the car");
            GoTo(to);
            Assert.False(Mission.Part1.gameObject.activeSelf);
            Assert.True(Mission.Part2.gameObject.activeSelf);
            // The analytics text must match exactly, including the trailing space.
            Assert.Contains("CHECKPOINTS:{ Mission_2_Part_1 - Complete } ", UserAnalytics.Messages);
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>
        /// The chase runs with the bonus car. The runner has a KeepDist component, and part 2 ends
        /// by placing both cars at the end of the path.
        /// </summary>
        [Fact]
        public void AfterTheMeetingTheBonusCarChasesTheRunnerToTheEndOfHisPath()
        {
            CharacterInfo player = PlayPart1();
            CutSceneM2_1 cutscene = Mission.Part2.Cutscene;
            Assert.True(cutscene.gameObject.activeSelf);
            Assert.True(FlyingCamImproved.I.enabled);
            Assert.False(Scenes.GamePanel.activeSelf);
            WaitFor(() => Dialog.activeSelf, 30f, "the bonus offer");
            Assert.Equal("Want a cool car?", DialogText);
            Assert.True(Scenes.GamePanel.activeSelf);
            Assert.False(Mission.Global.Tommy.gameObject.activeSelf);

            Input.Run("tap AcceptButton");
            CarInfo car = (CarInfo)player.GetCarControl.GetCurrentVehicle();
            Assert.Equal(8, car.Details.ID);
            Assert.False(Z.gameObject.activeSelf);
            CarInfo runner = Mission.Global.CarTommy;
            Assert.NotNull(runner.GetComponent<KeepDist>());
            Input.Run("stick 0 1");
            Input.Wait(3f);
            // After 3 s the runner must be more than 10 units ahead along z and faster than 50.
            Assert.True(runner.TF.position.z > Mission.Part2.RunnerStartTF.position.z + 10f && runner.Controller.speed > 50f, "the runner drives away");
            // A gap of at most 250 units is kept while the player follows; the fail test shows
            // that more than 250 means the runner escaped.
            Assert.InRange((runner.TF.position - car.TF.position).magnitude, 10f, 250f);
            WaitFor(() => Mission.Part3.gameObject.activeSelf, 20f, "part 3");
            Input.Run("stick 0 0");
            Assert.False(Mission.Part2.gameObject.activeSelf);
            // Exact equality shows the end of part 2 places the player and car at their final
            // transforms rather than leaving them where driving stopped.
            Assert.Equal(Mission.Part2.playerPosFinal.position, player.TF.position);
            Assert.Equal(Mission.Part2.carPosFinal.position, car.TF.position);
            Assert.Contains("CHECKPOINTS:{ Mission_2_Part_2 - Complete } ", UserAnalytics.Messages);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void InPart3TommyLeadsToTheShootoutAndItsEndToTheRewardCar()
        {
            CharacterInfo player = PlayPart1();
            PlayPart2(false);
            Assert.True(Mission.Part3.CutScene1.gameObject.activeSelf);
            PlayShootout(player);
            Assert.Equal(HallwayMissionState.COMPLETED, Scenes.Hallway.MissionState);
            Assert.Equal(WeaponMode.CUSTOM, player.WeaponControl.ShootingMode);
            Assert.True(PoliceController.Instance.enabled && BandsController.Instance.enabled);
            Assert.True(Mission.Part3.CutScene2.gameObject.activeSelf);
            // !Mission uses Unity's object truth test, which turns false once the mission object
            // is destroyed; its fields are still read afterwards for the end positions.
            WaitFor(() => !Mission, 40f, "the end of the mission");
            Assert.Equal(Mission.Part3.PlayerEndPos.position, player.TF.position);
            // The reward car is found by a physics overlap of radius 1 at the respawn point, and
            // its details ID must be 7.
            Assert.Contains(Physics.OverlapSphere(Mission.Part3.CarRespawn.position, 1f), c => c.GetComponentInParent<CarInfo>() != null && c.GetComponentInParent<CarInfo>().Details.ID == 7);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CompletingMission2PaysShowsItsPanelAndMarksItDoneSoItStartsNoMore()
        {
            CharacterInfo player = PlayPart1();
            PlayPart2(true);
            PlayShootout(player);
            // Money and ammo are read after the shootout but before the mission ends, so the
            // increases are measured against the reward alone.
            int money = PlayerController.I.ControlMoney.Money;
            // The rounds of every weapon, as saved.
            int[] kinds = { 0, 2, 3, 4 };
            int[] ammo = kinds.Select(k => GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[k]).ToArray();
            WaitFor(() => !Mission, 40f, "the end of the mission");
            Assert.Equal(money + 50000, PlayerController.I.ControlMoney.Money);
            // Every listed weapon kind gains exactly 300 rounds; kind 1 is not checked.
            Assert.Equal(ammo.Select(a => a + 300), kinds.Select(k => GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[k]));
            GameObject panel = MiniKostilMissionController.I.MissionUI.Completed.Panel;
            Assert.True(panel.activeSelf);
            Assert.Equal("Mission complete!\n+50000$\n+300 ammo", MiniKostilMissionController.I.MissionUI.Completed.Label.text);
            Input.Wait(4f);
            // The completed panel hides itself within 4 s, with no input.
            Assert.False(panel.activeSelf);
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CompletedMissions[2]);
            Assert.Empty(EngineHost.Errors);

            // Loaded again, the player data keeps the mission done and the reward.
            Level(false);
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CompletedMissions[2]);
            Assert.Equal(money + 50000, PlayerController.I.ControlMoney.Money);
        }

        [Fact]
        public void AFailOrADeathStartsTheCurrentPartAgainAndTheNextPartFollowsItsEnd()
        {
            CharacterInfo player = Level();
            MiniKostilMissionController.MissionPanel failed = MiniKostilMissionController.I.MissionUI.Failed;
            GetInTheCar(player);
            GoTo(Mission.TZBeginMission.TF.position);
            GoTo(Z.TF.position + new Vector3(3f, 0f, 0f));
            WaitFor(() => Z.GetCarControl.CharInVehicle, 5f, "Z in the car");
            CarInfo zCar = (CarInfo)Z.GetCarControl.GetCurrentVehicle();
            Input.Run("tap CarButton");
            WaitFor(() => !player.GetCarControl.CharInVehicle, 2f, "out of the car");
            Assert.Equal("Return to a car", Hint);

            // Part 1: Z's car destroyed fails it; restart puts the player back at the meeting point.
            zCar.LifeControl.SetDamage(100000f);
            Input.Frame();
            Assert.Equal("Mission failed\nZ died", failed.Label.text);
            Assert.True(failed.Panel.activeSelf);
            Assert.Equal("Mission failed", DialogText);
            // In the fail dialog, Cancel restarts the current part rather than quitting the
            // mission.
            Input.Run("tap CancelButton");
            // Restart puts the player exactly at the meeting point, already past it, so Z is next
            // and the meeting point is not entered again.
            Assert.Equal(Mission.TZBeginMission.TF.position, player.TF.position);
            Assert.False(Z.GetCarControl.CharInVehicle);
            Assert.False(Mission.Part1.TZCar.gameObject.activeSelf);
            Assert.Equal("Pick up Zed", Hint);
            Assert.Single(Arrows());
            // Played again with the other car, it ends and part 2 follows.
            GetInTheCar(player, 1);
            GoTo(Z.TF.position + new Vector3(3f, 0f, 0f));
            WaitFor(() => Z.GetCarControl.CharInVehicle, 5f, "Z in the car again");
            GoTo(Mission.Part1.TZCar.TF.position);
            Input.Run("tap CarButton");
            WaitFor(() => !player.GetCarControl.CharInVehicle, 2f, "out of the car");
            GoTo(Mission.Part1.TZCutscene.TF.position);
            Assert.True(Mission.Part2.gameObject.activeSelf);

            // Part 2: left behind, the runner escapes; restart puts both cars back at their start.
            WaitFor(() => Dialog.activeSelf, 30f, "the bonus offer");
            Input.Run("tap CancelButton");
            CarInfo car = (CarInfo)player.GetCarControl.GetCurrentVehicle();
            Assert.Equal(5, car.Details.ID);
            CarInfo runner = Mission.Global.CarTommy;
            WaitFor(() => failed.Panel.activeSelf, 20f, "Tommy escaped");
            // The escape message has a space after the newline, and the check matches it exactly.
            Assert.Equal("Mission failed\n Tommy escaped", failed.Label.text);
            Assert.True((runner.TF.position - car.TF.position).magnitude > 250f);
            Input.Run("tap CancelButton");
            // Both cars return within 0.01 units of their start transforms, and the player stays
            // in the same car object.
            Near(Mission.Part2.PlayerStartTF.position, car.TF.position, 0.01f);
            Near(Mission.Part2.RunnerStartTF.position, runner.TF.position, 0.01f);
            Assert.Same(car, player.GetCarControl.GetCurrentVehicle());
            Input.Run("stick 0 1");
            WaitFor(() => Mission.Part3.gameObject.activeSelf, 30f, "part 3");
            Input.Run("stick 0 0");

            // Part 3: a death in the shootout starts it again from the start cover, the enemies back.
            HallwayMission hallway = Scenes.Hallway;
            WaitFor(() => hallway.CurrentCoverPoint == hallway.StartPoint && (player.TF.position - hallway.StartPoint.transform.position).sqrMagnitude < 0.1f, 30f, "the start cover");
            // The first enemy is killed before the player moves, so the restart below must bring
            // it back.
            Healther first = hallway.Enemies[0].GetComponent<Healther>();
            first.TakeDamage(1000, true);
            Swipe(100f, 0f);
            // The swipe switches the current cover at once, before the player arrives there.
            Assert.Same(hallway.CoverPoints[1], hallway.CurrentCoverPoint);
            player.LifeControl.TakeDamage(1000, true);
            Input.Frame();
            Assert.Equal("Mission failed\nJake died", failed.Label.text);
            // The death dialog may take up to 4 s to appear after the fail label is set.
            WaitFor(() => Dialog.activeSelf, 4f, "the death dialog");
            Input.Run("tap CancelButton");
            Input.Wait(2f);
            Assert.True(player.LifeControl.isLived);
            Assert.True(first.isLived);
            Assert.Equal(HallwayMissionState.IN_PROGRESS, hallway.MissionState);
            // Restart returns the player to the start cover with every enemy alive and the state
            // back to IN_PROGRESS.
            Assert.Same(hallway.StartPoint, hallway.CurrentCoverPoint);
            // The crosshair holds the second enemy, whose cover is on the right; then back to the first.
            Swipe(100f, 0f);
            Input.Wait(2f);
            Shoot();
            // A downward swipe follows the link back from the right cover to the start cover.
            Swipe(0f, -100f);
            Assert.Same(hallway.StartPoint, hallway.CurrentCoverPoint);
            Input.Wait(2f);
            Shoot();
            // The second enemy is shot from the right cover and the first from the start, which
            // completes the shootout.
            Assert.Equal(HallwayMissionState.COMPLETED, hallway.MissionState);
            WaitFor(() => !Mission, 40f, "the end of the mission");
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>
        /// A death after the drop restarts part 1 and hides the cutscene zone; the replay must
        /// report part 1 complete exactly once.
        /// </summary>
        [Fact]
        public void ADeathWhileZWalksFromTheDropPointStartsPart1AgainAndItsEndStartsPart2Once()
        {
            CharacterInfo player = Level();
            DriveZToTheDropPoint(player);
            Assert.True(Mission.Part1.TZCutscene.gameObject.activeSelf);
            player.LifeControl.TakeDamage(1000, true);
            WaitFor(() => Dialog.activeSelf, 4f, "the death dialog");
            Input.Run("tap CancelButton");
            Input.Wait(2f);
            // Restart hides the cutscene zone, so the drop point has to be reached again before
            // the walk counts.
            Assert.False(Mission.Part1.TZCutscene.gameObject.activeSelf);

            DriveZToTheDropPoint(player);
            Input.Run("tap CarButton");
            WaitFor(() => !player.GetCarControl.CharInVehicle, 2f, "out of the car");
            GoTo(Mission.Part1.TZCutscene.TF.position);
            // Assert.Single with this predicate fails if the restart caused a second completion
            // message.
            Assert.Single(UserAnalytics.Messages, m => m == "CHECKPOINTS:{ Mission_2_Part_1 - Complete } ");
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void InTheShootoutCoversStopTheEnemiesRoundsAndSwipesFollowTheCoversLinks()
        {
            CharacterInfo player = Level(false);
            HallwayMission hallway = Scenes.Hallway;
            HallwayCoverPoint start = hallway.StartPoint, right = hallway.CoverPoints[1], left = hallway.CoverPoints[2];
            Assert.False(hallway.Enemies[0].gameObject.activeSelf);
            // The shootout is started directly on the part 3 object, without playing the earlier
            // parts.
            Mission.Part3.Perestrelka_iopta.StartMission();
            Assert.True(hallway.Enemies.All(e => e.gameObject.activeSelf));
            // Before any swipe, both side covers show their highlights.
            Assert.True(right.Highlight.activeSelf && left.Highlight.activeSelf);
            WaitFor(() => (player.TF.position - start.transform.position).sqrMagnitude < 0.1f, 3f, "the start cover");
            Input.Wait(3f);
            // Three seconds at the start cover with all enemies firing leave HP at 100, so the
            // cover blocks every round.
            Assert.Equal(100, player.LifeControl.HP);

            // No way back from the start; left, then no farther left; back.
            Swipe(0f, -100f);
            Assert.Same(start, hallway.CurrentCoverPoint);
            Swipe(-100f, 0f);
            Assert.Same(left, hallway.CurrentCoverPoint);
            // The cover the player moves to loses its highlight.
            Assert.False(left.Highlight.activeSelf);
            WaitFor(() => (player.TF.position - left.transform.position).sqrMagnitude < 0.1f, 3f, "the left cover");
            Input.Wait(2.5f);
            Swipe(-100f, 0f);
            Assert.Same(left, hallway.CurrentCoverPoint);
            Swipe(0f, -100f);
            Assert.Same(start, hallway.CurrentCoverPoint);
            // Going back to the start leaves no previous cover, just as at the beginning.
            Assert.Null(hallway.PreviousCoverPoint);
            WaitFor(() => (player.TF.position - start.transform.position).sqrMagnitude < 0.1f, 3f, "back at the start");
            int hp = player.LifeControl.HP;
            Input.Wait(3f);
            Assert.Equal(hp, player.LifeControl.HP);

            // Beside the cover the enemies' rounds hit.
            player.TF.position += Vector3.right * 2f;
            Input.Wait(2f);
            Assert.True(player.LifeControl.HP < hp);

            // Won while the hero runs to a cover: the touch pad, crosshair and attack button come back.
            Swipe(-100f, 0f);
            foreach (EnemyHallway enemy in hallway.Enemies)
                enemy.GetComponent<Healther>().TakeDamage(1000, true);
            Input.Frame();
            Assert.Equal(HallwayMissionState.COMPLETED, hallway.MissionState);
            Assert.True(ManualTouch.I.enabled && PlayerCrosshair.Instance.enabled);
            // Clickables.TargetView is cast to int to index the attack button's elements; that
            // element must be clickable again.
            Assert.True(UIGamePanel.I.AttackButton.Button.Elements[(int)Clickables.TargetView].Clickable);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
