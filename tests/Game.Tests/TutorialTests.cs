using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 10: the tutorial's mission parts and the building tutorial in scene 3. </summary>
    public class TutorialTests : GameTest
    {
        /// <summary> The first run: the menu loads the tutorial. </summary>
        CharacterInfo Tutorial()
        {
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(3, EngineHost.ActiveScene);
            return Player.Info;
        }

        /// <summary> Z has walked to his place: the player boards the mission car. </summary>
        void BoardTheCar()
        {
            Input.Wait(6f);
            Input.Run("tap CarButton");
            Input.Wait(3f);
            Assert.Same(Scenes.MissionCar.TF, Player.CurrentObjectPlayerControl);
        }

        /// <summary> Drives on until part 2 is over (its object gone) or 10 s have passed. </summary>
        void DriveToTheCheckPoint(MissionTutorialPart2 part2)
        {
            Input.Run("stick 0 1");
            for (int i = 0; i < 20 && part2; i++) Input.Wait(0.5f);
            Input.Run("stick 0 0");
        }

        [Fact]
        public void Part2ZWalksToHisPlaceAndTheMissionCarDrivenToTheCheckPointCompletesIt()
        {
            CharacterInfo player = Tutorial();
            MissionTutorialMain main = Scenes.TutorialMission;
            MissionTutorialPart2 part2 = main.Part2;
            Assert.False(Scenes.GamePanel.activeSelf);
            Assert.Equal(CameraState.FixedDirection, FreeLookCam.I.CurrentState);
            Assert.False(Scenes.MissionCar.Controller.canControl);
            Input.Wait(2f);
            Assert.True(Scenes.Z.GO.activeSelf);
            Assert.True(UIControllerDialog.I.IsDialogShow);
            Input.Wait(4f);
            // Z is in place: the HUD and the camera come back, the arrow points at the car.
            Assert.False(Scenes.Z.GO.activeSelf);
            Assert.InRange((Scenes.Z.TF.position - part2.PosZ.position).magnitude, 0f, 0.6f);
            Assert.True(Scenes.GamePanel.activeSelf);
            Assert.Equal(CameraState.HANDLE, FreeLookCam.I.CurrentState);
            Assert.Equal(1, ArrowsShown());
            Assert.False(part2.Checkpoint.gameObject.activeSelf);

            Input.Run("tap CarButton");
            Input.Wait(3f);
            Assert.True(part2.Checkpoint.gameObject.activeSelf);
            Assert.Equal(1, ArrowsShown());
            Assert.Same(main.Global.Container, Scenes.CraneBox);
            DriveToTheCheckPoint(part2);
            Assert.False(part2);
            Assert.Contains("CHECKPOINTS:{ Mission_1_Part_2 - Complete } ", UserAnalytics.Messages);
            // Part 3 has begun: the crane and its box stay, handed on.
            Assert.False(Scenes.GamePanel.activeSelf);
            Assert.True(Scenes.Crane && Scenes.CraneBox);
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
            Assert.Empty(EngineHost.Errors);
        }

        static int ArrowsShown() => EngineHost.Objects().Count(go => go.name == "CheckPointArrow(Clone)" && go.activeInHierarchy);

        [Fact]
        public void Part3TheCraneLiftsAndSwingsTheContainerThenThePlayerCameraAndHudComeBack()
        {
            CharacterInfo player = Tutorial();
            MissionTutorialPart3 part3 = Scenes.TutorialMission.Part3;
            BoardTheCar();
            DriveToTheCheckPoint(Scenes.TutorialMission.Part2);
            Input.Wait(2f);
            // Behind the fade: the car goes, the crane's camera replaces the player's, no joystick.
            Assert.False(Scenes.MissionCar.GO.activeSelf);
            Assert.True(part3.CraneCam.gameObject.activeSelf);
            Assert.False(FreeLookCam.I.enabled);
            Assert.False(JoyMobile.I.gameObject.activeSelf);
            ControllerCrane crane = Scenes.Crane.GetComponent<ControllerCrane>();
            Input.Wait(2.5f);
            // Lowered onto the box, the magnet holds it and lifts it as it swings.
            Assert.InRange(crane.GetArrowDeviation(), 1f, 90f);
            Vector3 held = Scenes.CraneBox.transform.position;
            Assert.True(held.y > 1f);
            Input.Wait(2f);
            Assert.True(Scenes.CraneBox.transform.position.y > held.y);
            Assert.NotEqual(held.x, Scenes.CraneBox.transform.position.x, 1);
            Input.Wait(8f);
            Assert.True(crane.GetArrowDeviation() >= 180f);
            Assert.Contains("CHECKPOINTS:{ Mission_1_Part_3 - Complete } ", UserAnalytics.Messages);
            Assert.True(Scenes.GamePanel.activeSelf && JoyMobile.I.gameObject.activeSelf);
            Assert.True(FreeLookCam.I.enabled);
            Assert.False(part3.CraneCam.gameObject.activeSelf);
            Assert.True(player.GO.activeSelf);
            Assert.Same(player.TF, Player.CurrentObjectPlayerControl);
            // The tutorial is done: its parts and manager are gone and the menu loads the level next.
            Assert.False(part3);
            Assert.False(Scenes.TutorialMission);
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            // Before it went, the part dropped and hid the box; the crane goes back to its start.
            Assert.False(Scenes.CraneBox.activeSelf);
            Input.Wait(8f);
            Assert.InRange(crane.GetArrowDeviation(), 0f, 0.01f);
            Assert.Equal(crane.upPos, crane.GetMagnetHeight(), 2);
            Assert.Empty(EngineHost.Errors);
        }

        static Button HouseButton(string name) => EngineHost.Objects().Single(go => go.name == name).GetComponent<Button>();

        [Fact]
        public void BuildingTutorialEnteringTheHomeLocksAllButTheHighlightedStepUntilTappedThenUnlocksAll()
        {
            PlayerPrefs.SetString("WardrobeClothes", "1=1|2=1|3=1");
            PlayerPrefs.SetString("CarTypes", "10=1");
            CharacterInfo player = Tutorial();
            Input.Wait(6f);
            player.TF.position = Scenes.HouseDoor.transform.position;
            Input.Frame();
            Input.Run("tap Enter");
            GameObject house = Scenes.DataControllers.StoreAndHome.gameObject;
            Assert.True(house.activeSelf);
            Button garage = HouseButton("Garage"), next = HouseButton("ItemNext"), close = HouseButton("ShopClose");
            Assert.Equal((true, false, false), (garage.enabled, next.enabled, close.enabled));
            // The step's element swipes its images; the others stay plain.
            var seen = new System.Collections.Generic.HashSet<string>();
            for (int i = 0; i < 40; i++) { Input.Frame(); seen.Add(garage.image.sprite.name); }
            Assert.Equal(new[] { "Highlight", "Plain" }, seen.OrderBy(n => n));
            Assert.Equal("Plain", next.image.sprite.name);

            // The locked elements do nothing: no other mask shown, none put on, the wardrobe stays.
            Text item = house.GetComponentsInChildren<Text>().Single(t => t.name == "Name" && t.transform.parent.name == "Item");
            string mask = item.text;
            Input.Run("tap ShopClose");
            Input.Run("tap ItemNext");
            Input.Run("tap UseButton");
            Assert.True(house.activeSelf);
            Assert.Equal(mask, item.text);
            Assert.Equal(0, player.Anim.GetBoneTransform(HumanBodyBones.Head).childCount);
            Input.Run("tap Garage");
            Assert.Equal((false, true, false), (garage.enabled, next.enabled, close.enabled));
            Assert.Equal("Plain", garage.image.sprite.name);
            Input.Run("tap Wardrobe");
            Assert.Equal("Discharge", item.text);
            Input.Run("tap ItemNext");
            Assert.Equal((false, false, true), (garage.enabled, next.enabled, close.enabled));
            Input.Run("tap ShopClose");
            Assert.False(house.activeSelf);
            Assert.True(garage.enabled && next.enabled && close.enabled);

            // Done: the house opens again with nothing locked.
            player.TF.position = Vector3.zero;
            Input.Frame();
            player.TF.position = Scenes.HouseDoor.transform.position;
            Input.Frame();
            Input.Run("tap Enter");
            Assert.True(house.activeSelf);
            Assert.True(garage.enabled && next.enabled && close.enabled);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ADestroyedCarFailsPart2WhichStartsAgainAndFailsAgainOnTheNextLoss()
        {
            CharacterInfo player = Tutorial();
            MissionTutorialPart2 part2 = Scenes.TutorialMission.Part2;
            CarInfo car = Scenes.MissionCar;
            BoardTheCar();
            Input.Run("stick 0 1");
            Input.Wait(1f);
            Input.Run("stick 0 0");
            car.LifeControl.SetDamage(5000f);
            Input.Wait(1f);
            Assert.False(car.GO.activeSelf);
            // The explosion killed the player too. After the fade to black the part starts again: the
            // player alive at the start, the car back at its own with full life, the HUD off for Z.
            Assert.False(player.LifeControl.isLived);
            Input.Wait(4f);
            Assert.True(player.LifeControl.isLived);
            Assert.InRange((player.TF.position - part2.PlayerStartPos.position).magnitude, 0f, 0.1f);
            Assert.True(car.GO.activeSelf);
            Assert.Equal(car.LifeControl.MaxLifes, car.LifeControl.Lifes);
            Assert.InRange((car.TF.position - part2.CarStartPos.position).magnitude, 0f, 0.1f);
            Assert.False(Scenes.GamePanel.activeSelf);
            Input.Wait(3f);
            Assert.True(Scenes.GamePanel.activeSelf);
            Assert.Equal(1, ArrowsShown());
            // The part took over the death: no death dialog is left over it.
            Assert.False(UserDialogMessage.ControllerUserDialogMessage.I.Panel.activeSelf);

            // Once more, the player on foot: the restarted part fails again and starts again.
            car.LifeControl.SetDamage(5000f);
            Input.Wait(1f);
            Assert.False(car.GO.activeSelf);
            Input.Wait(2.5f);
            Assert.True(car.GO.activeSelf);
            Input.Wait(3f);
            Input.Run("tap CarButton");
            Input.Wait(3f);
            DriveToTheCheckPoint(part2);
            Assert.False(part2);
            Assert.Equal(1, UserAnalytics.Messages.Count(m => m.Contains("Mission_1_Part_2")));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
