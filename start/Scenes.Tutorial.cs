// The tutorial's part of scene 3. Its world is the level's without the fights and the missions:
// the cars, traffic and walkers (part 2 stops and starts them), the crane and its box, the shops
// and the UI services (dialogs, timers, the building entry). On it: the tutorial's mission (its
// manager, part 2 with Z, the mission car and the check point at the container, part 3 with the
// crane's camera), the check point arrows, and the building tutorial at the house door.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The tutorial's manager, its mission car and Z. </summary>
        public static MissionTutorialMain TutorialMission;
        public static CarInfo MissionCar;
        public static CharacterInfo Z;

        static partial void BuildTutorial()
        {
            BuildVehicles();
            BuildShops();
            BuildUi();
            BuildArrows();

            // Part 2: Z walks to his place; the mission car stands beside the player, facing the
            // check point 20 m down the road, at the crane's box (the crane moved there for it).
            var part2 = new GameObject("TutorialPart2").AddComponent<MissionTutorialPart2>();
            GameObject go2 = part2.gameObject;
            part2.PlayerStartPos = PlaceAt(go2, "PlayerStartPos", Vector3.zero);
            Z = part2.Z = Character("Z", new Vector3(-6f, 0f, 6f));
            part2.PosZ = PlaceAt(go2, "PosZ", new Vector3(-2f, 0f, 4f));
            MissionCar = Object.Instantiate(StaticCarData.GetPrefabCarID(8)).GetComponent<CarInfo>();
            MissionCar.name = "MissionCar";
            part2.CarStartPos = PlaceAt(go2, "CarStartPos", new Vector3(-3f, 0f, -2f));
            part2.CarStartPos.rotation = Quaternion.Euler(0f, -90f, 0f);
            Crane.transform.position += new Vector3(0f, 0f, 20f);
            CraneBox.transform.position += new Vector3(0f, 0f, 20f);
            part2.Checkpoint = ZoneAt(go2, "TutorialCheckPoint", CraneBox.transform.position + new Vector3(6f, -0.5f, 0f));
            part2.Checkpoint.gameObject.SetActive(false);
            // The crane and the box (the container, with its doors) are the part's, handed on to part 3.
            part2.Crane = Crane;
            part2.Container = CraneBox;
            Crane.transform.SetParent(go2.transform, true);
            CraneBox.transform.SetParent(go2.transform, true);
            part2.ContainerDoors = new[]
            {
                PlaceAt(go2, "ContainerDoorLeft", CraneBox.transform.position + new Vector3(-0.5f, 0f, -0.5f)),
                PlaceAt(go2, "ContainerDoorRight", CraneBox.transform.position + new Vector3(0.5f, 0f, -0.5f))
            };

            // Part 3: the crane's camera, off until the part, and where it and the player go.
            var part3 = new GameObject("TutorialPart3").AddComponent<MissionTutorialPart3>();
            part3.CraneCam = new GameObject("CraneCamera", typeof(Camera)).transform;
            part3.CraneCam.gameObject.SetActive(false);
            part3.CameraPosCrane = PlaceAt(part3.gameObject, "CameraPosCrane", Crane.transform.position + new Vector3(10f, 14f, -10f));
            part3.PlayerPosCrane = PlaceAt(part3.gameObject, "PlayerPosCrane", Crane.transform.position + new Vector3(2f, 0f, 0f));

            TutorialMission = new GameObject("TutorialMission").AddComponent<MissionTutorialMain>();
            TutorialMission.Part2 = part2;
            TutorialMission.Part3 = part3;
            TutorialMission.Global.PlayerCar = MissionCar;

            // The building tutorial: entered by the house door, it goes through the house's garage,
            // its next car and its close button.
            BuildingTutorial building = new GameObject("BuildingTutorial").AddComponent<BuildingTutorial>();
            building.HomeDoor = HouseDoor;
            building.BuildingPanelUI = DataControllers.StoreAndHome.gameObject;
            building.StepsForTutorial = new[] { TutorialStepOn("Garage"), TutorialStepOn("ItemNext"), TutorialStepOn("ShopClose") };
        }

        /// <summary> A step highlighting the house's element of that name: its button, swiping its image. </summary>
        static TutorialStep TutorialStepOn(string name)
        {
            GameObject go = DataControllers.StoreAndHome.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            TutorialAnimations animation = go.AddComponent<TutorialAnimations>();
            animation.TA = SelfAnimCanvas.TypeAnimation.SwipeImage;
            animation.Target = image;
            animation.ListSpriteSwipeImage = new[] { new Sprite { name = "Plain" }, new Sprite { name = "Highlight" } };
            animation.SpeedPlayAnim = animation.SpeedBetweenAnim = 0.5f;
            TutorialElement element = go.AddComponent<TutorialElement>();
            element.SelfButton = button;
            element.AnimatedComponent = animation;
            return new TutorialStep { HighlightedElement = element, ElementAnimationType = SelfAnimCanvas.TypeAnimation.SwipeImage };
        }

        /// <summary> The screen arrows to the mission's targets, over the main camera's view. </summary>
        static void BuildArrows()
        {
            GameObject arrows = Child(Canvas, "CheckPointArrows");
            SetField(arrows.AddComponent<MiniPullCheckArrow>(), "ParentArrows", arrows.transform);
            arrows.AddComponent<CheckPointArrow>().ViewCam = CameraRig.GetComponent<FreeLookCam>().cam;
        }
    }
}
