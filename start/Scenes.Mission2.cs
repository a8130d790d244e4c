// Mission 2 in the level: its start button, the missions' completed and failed panels
// (MiniKostilMissionController), the checkpoint arrows, the cutscene camera, Mission2Main with its three parts and all
// they name (Z, Tommy, the meeting point, the drop and cutscene zones, the chase's start places
// and path, the final places), the three cutscenes, and the hallway shootout with its covers and
// enemies; and the prefab of the checkpoint arrow.
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The mission: Mission2Main, its parts, Z and Tommy. </summary>
        public static Mission2Main Mission2;
        /// <summary> The hallway shootout and its enemies. </summary>
        public static HallwayMission Hallway;

        static partial void MissionResources()
        {
            EngineHost.RegisterResource("Prefab/CheckPointArrow", EngineHost.Prefab("CheckPointArrow", go =>
            {
                go.AddComponent<RectTransform>().sizeDelta = new Vector2(40f, 40f);
                go.AddComponent<Image>();
            }));
        }

        static partial void BuildMission2()
        {
            GameObject arrows = Child(Canvas, "CheckPointArrows");
            SetField(arrows.AddComponent<MiniPullCheckArrow>(), "ParentArrows", (RectTransform)arrows.transform);
            arrows.AddComponent<CheckPointArrow>().ViewCam = CameraRig.GetComponent<FreeLookCam>().cam;

            // The cutscene camera: rig, pivot, camera; off until a cutscene or the shootout needs it.
            var rig = new GameObject("FlyingCam");
            Transform pivot = MissionPoint(rig.transform, "Pivot", Vector3.zero, 0f);
            FlyingCamImproved flying = rig.AddComponent<FlyingCamImproved>();
            flying.Pivot = pivot;
            flying.Cam = MissionPoint(pivot, "FlyingCamera", Vector3.zero, 0f).gameObject.AddComponent<Camera>();
            flying.enabled = false;

            Mission2 = new GameObject("Mission2").AddComponent<Mission2Main>();
            Transform m = Mission2.transform;
            Mission2.TZBeginMission = MissionZone(m, "MeetingPoint", new Vector3(8f, 0f, 40f), 6f);
            CharacterInfo z = Character("Z", new Vector3(11f, 0f, 70f));
            Arm(z, false, WeaponsSubTypes.GLOCK);
            CharacterInfo tommy = Character("Tommy", new Vector3(0f, 0f, 132f));
            tommy.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            EngineHost.SetBone(tommy.GetComponent<Animator>(), HumanBodyBones.Head, MissionPoint(tommy.transform, "Head", new Vector3(0f, 1.7f, 0f), 0f));

            // Part 1: pick Z up where he waits, drop him at TZCar, follow him to TZCutscene.
            Mission2.Part1 = new GameObject("Part1").AddComponent<Mission2_part1>();
            Mission2.Part1.transform.SetParent(m);
            Mission2.Part1.Z = z;
            Mission2.Part1.TZCar = MissionZone(m, "DropPoint", new Vector3(8f, 0f, 110f), 8f);
            Mission2.Part1.TZCutscene = MissionZone(m, "CutscenePoint", new Vector3(0f, 0f, 120f), 4f);

            // Part 2: the meeting with Tommy, his escape in his car, the chase along its path.
            var part2Object = new GameObject("Part2");
            part2Object.transform.SetParent(m);
            Mission2_part2 part2 = part2Object.AddComponent<Mission2_part2>();
            Mission2.Part2 = part2;
            part2.Tommy = tommy;
            // Catalogue cars: Big Jim, Dominator, Discharge.
            part2.IDPlayerFreeCar = 5;
            part2.IDPlayerPaidCar = 8;
            part2.IDRunAwayCar = 11;
            part2.PlayerStartTF = MissionPoint(m, "PlayerCarStart", new Vector3(-4f, 0f, 150f), 0f);
            part2.RunnerStartTF = MissionPoint(m, "RunnerStart", new Vector3(-9f, 0f, 170f), 0f);
            part2.runnerPath = new GameObject("RunnerPath").AddComponent<WayPointsPathInfo>();
            part2.runnerPath.transform.SetParent(m);
            float[] pathZ = { 210f, 290f, 370f, 450f, 530f };
            part2.runnerPath.DataPath = new WayPointsPathData { Path = new WayPointsData[pathZ.Length], Count = pathZ.Length };
            for (int i = 0; i < pathZ.Length; i++)
                part2.runnerPath.DataPath.Path[i] = new WayPointsData { point = new Vector3(-9f, 0f, pathZ[i]) };
            part2.playerPosFinal = MissionPoint(m, "PlayerAfterChase", new Vector3(-20f, 0f, 430f), 0f);
            part2.carPosFinal = MissionPoint(m, "CarAfterChase", new Vector3(-16f, 0f, 430f), 0f);
            part2.Cutscene = BuildCutSceneM2_1(m);
            part2Object.SetActive(false);

            // Part 3: Tommy into the building, the shootout, the end of Tommy.
            var part3Object = new GameObject("Part3");
            part3Object.transform.SetParent(m);
            Mission2_part3 part3 = part3Object.AddComponent<Mission2_part3>();
            Mission2.Part3 = part3;
            part3.PlayerEndPos = MissionPoint(m, "PlayerEnd", new Vector3(-10f, 0f, 450f), 0f);
            part3.CarRespawn = MissionPoint(m, "RewardCar", new Vector3(-6f, 0f, 450f), 0f);
            part3.Misc = MissionPoint(part3.transform, "Misc", Vector3.zero, 0f);
            part3.CutScene1 = BuildCutSceneM2_2(m);
            part3.CutScene2 = BuildCutSceneM2_3(m, part3.Misc);
            part3.CoverSystem = new GameObject("CoverSystem").AddComponent<BestSystemCover>();
            part3.CoverSystem.transform.SetParent(m);
            part3.CoverSystem.DefaultController = PlayerObject.GetComponent<Animator>().runtimeAnimatorController;
            part3.CoverSystem.HallwayController = new RuntimeAnimatorController { name = "Hallway" };
            part3.Perestrelka_iopta = part3.CoverSystem.gameObject.AddComponent<TestHallwayController>();
            part3.Perestrelka_iopta.newCoverSystem = part3.CoverSystem;
            part3.Perestrelka_iopta.mainCharacterCtrl = part3.CoverSystem.gameObject.AddComponent<MainCharacterHallwayController>();
            part3.Perestrelka_iopta.Missions = new[] { BuildHallway() };
            part3Object.SetActive(false);

            new GameObject("Bands").AddComponent<BandsController>();

            // The mission starts from its button on the HUD, which then goes.
            Button start = Button(GamePanel, "Mission2Button", -560f, 200f, Mission2.StartMission);
            start.onClick.AddListener(() => start.gameObject.SetActive(false));

            var owner = new GameObject("Missions").AddComponent<MiniKostilMissionController>();
            owner.MissionUI = new MiniKostilMissionController.MissionPanels
            {
                Completed = new MiniKostilMissionController.CompletedPanel(),
                Failed = new MiniKostilMissionController.FailedPanel()
            };
            owner.MissionUI.Completed.Panel = UiAt(Hud, "MissionCompletePanel", 0f, 100f, 400f);
            owner.MissionUI.Completed.Label = Label(owner.MissionUI.Completed.Panel, "Text", "");
            owner.MissionUI.Failed.Panel = UiAt(Hud, "MissionFailedPanel", 0f, 100f, 400f);
            owner.MissionUI.Failed.Label = Label(owner.MissionUI.Failed.Panel, "Text", "");
        }

        /// <summary> The boss meeting: Z (0) and the hero (1) face Tommy (2), who runs to his car, which drives off. </summary>
        static CutSceneM2_1 BuildCutSceneM2_1(Transform parent)
        {
            CutSceneM2_1 scene = Cutscene<CutSceneM2_1>(parent, "CutSceneM2_1", new[] { 3, 3, 1, 3 },
                new Vector3(0f, 4f, 116f), new Vector3(-6f, 3f, 128f));
            scene.movements = new[]
            {
                Moves(scene.transform, "Z", new Vector3(2f, 0f, 126f), new Vector3(2f, 0f, 129f), new Vector3(2f, 0f, 130f), new Vector3(3f, 0f, 134f)),
                Moves(scene.transform, "Hero", new Vector3(-2f, 0f, 126f), new Vector3(-2f, 0f, 129f), new Vector3(-2f, 0f, 130f), new Vector3(-3f, 0f, 134f)),
                Moves(scene.transform, "Tommy", new Vector3(0f, 0f, 131f), new Vector3(-5f, 0f, 134f), new Vector3(-8f, 0f, 136f))
            };
            scene.movements[2].Moves[1].Type = scene.movements[2].Moves[2].Type = MovementType.Run;
            SetField(scene, "tCarCur", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            SetField(scene, "tCP1", MissionPoint(scene.transform, "TommyCarStart", new Vector3(-9f, 0f, 136f), 0f));
            SetField(scene, "tCP2", MissionPoint(scene.transform, "TommyCarAway", new Vector3(-9f, 0f, 170f), 0f));
            return scene;
        }

        /// <summary> Tommy's car comes to the building, Tommy (0) goes in and the hero (1) after him. </summary>
        static CutSceneM2_2 BuildCutSceneM2_2(Transform parent)
        {
            CutSceneM2_2 scene = Cutscene<CutSceneM2_2>(parent, "CutSceneM2_2", new[] { 1, 1, 1, 1, 1 },
                new Vector3(-14f, 4f, 434f), new Vector3(-22f, 3f, 446f), new Vector3(-30f, 3f, 460f));
            scene.movements = new[]
            {
                Moves(scene.transform, "Tommy", new Vector3(-26f, 0f, 442f), new Vector3(-28f, 0f, 450f), new Vector3(-30f, 0f, 458f)),
                Moves(scene.transform, "Hero", new Vector3(-24f, 0f, 442f))
            };
            scene.movements[0].Moves[0].Instant = scene.movements[0].Moves[2].Instant = true;
            scene.movements[0].Moves[1].Type = MovementType.Run;
            scene.tCarObj = new GameObject("TommyCar").transform;
            scene.tCarObj.SetParent(scene.transform);
            MissionPoint(scene.tCarObj, "Model", Vector3.zero, 0f).gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            scene.pTCar1 = MissionPoint(scene.transform, "TommyCarFrom", new Vector3(-26f, 0f, 410f), 0f);
            scene.pTCar2 = MissionPoint(scene.transform, "TommyCarTo", new Vector3(-26f, 0f, 440f), 0f);
            scene.tCarGoin = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            return scene;
        }

        /// <summary> In the building's back room Z and the hero (Jake) hold Tommy at gunpoint, shoot him and leave. </summary>
        static CutSceneM2_3 BuildCutSceneM2_3(Transform parent, Transform misc)
        {
            CutSceneM2_3 scene = Cutscene<CutSceneM2_3>(parent, "CutSceneM2_3", new[] { 1, 1, 1, 1, 1, 1, 2 },
                new Vector3(-26f, 3f, 494f), new Vector3(-34f, 3f, 494f));
            scene.movements = new[]
            {
                Moves(scene.transform, "Tommy", new Vector3(-30f, 0f, 498f)),
                Moves(scene.transform, "Z", new Vector3(-28f, 0f, 494f), new Vector3(-28f, 0f, 486f)),
                Moves(scene.transform, "Jake", new Vector3(-32f, 0f, 494f), new Vector3(-32f, 0f, 486f))
            };
            foreach (CutsceneCharMovememnts character in scene.movements)
                character.Moves[0].Instant = true;
            SetField(scene, "csAnim", new RuntimeAnimatorController { name = "Scared" });
            SetField(scene, "shotAudio", new AudioClip { name = "Shot", length = 0.3f });
            Transform shadows = MissionPoint(scene.transform, "Shadows", Vector3.zero, 0f);
            SetField(scene, "shadows", shadows);
            SetField(scene, "shJ", MissionPoint(shadows, "ShadowJake", Vector3.zero, 0f));
            GameObject blood = MissionPoint(misc, "BloodTommy", new Vector3(-30f, 0f, 498f), 0f).gameObject;
            blood.AddComponent<ParticleSystem>();
            blood.SetActive(false);
            SetField(scene, "BloodTommy", blood);
            shadows.gameObject.SetActive(false);
            return scene;
        }

        /// <summary> A cutscene, off until it starts, with its steps and its camera's points (each looking ahead). </summary>
        static T Cutscene<T>(Transform parent, string name, int[] stepLength, params Vector3[] camPoints) where T : CutSceneBase
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            T scene = go.AddComponent<T>();
            scene.stepLength = stepLength;
            scene.camMoves = new CamMovement[camPoints.Length];
            for (int i = 0; i < camPoints.Length; i++)
                scene.camMoves[i] = new CamMovement { Point = MissionPoint(go.transform, "Camera" + i, camPoints[i], 0f) };
            go.SetActive(false);
            return scene;
        }

        /// <summary> A character's moves in a cutscene: walks to each point in turn. </summary>
        static CutsceneCharMovememnts Moves(Transform parent, string name, params Vector3[] points)
        {
            var moves = new CutsceneCharMovememnts { Moves = new CutsceneCharMovememnts.Move[points.Length] };
            for (int i = 0; i < points.Length; i++)
                moves.Moves[i] = new CutsceneCharMovememnts.Move { Point = MissionPoint(parent, name + i, points[i], 0f) };
            return moves;
        }

        /// <summary>
        /// The hallway: three covers side by side facing the two enemies ahead, each cover with a
        /// wall in front (stopping the enemies' rounds), its highlight and the camera's place behind.
        /// From the middle (start) a swipe right goes to the right cover, left to the left one.
        /// </summary>
        static HallwayMission BuildHallway()
        {
            Hallway = new GameObject("Hallway").AddComponent<HallwayMission>();
            Transform h = Hallway.transform;
            h.position = new Vector3(-30f, 0f, 470f);
            float[] coverX = { 0f, 4f, -4f };
            Hallway.CoverPoints = new HallwayCoverPoint[coverX.Length];
            for (int i = 0; i < coverX.Length; i++)
            {
                HallwayCoverPoint cover = MissionPoint(h, "Cover" + i, new Vector3(coverX[i], 0f, 0f), 0f).gameObject.AddComponent<HallwayCoverPoint>();
                cover.type = i == 0 ? 0 : 1;
                cover.CameraPointTransform = MissionPoint(cover.transform, "CameraPoint", new Vector3(0f, 2f, -3f), 0f);
                cover.Highlight = MissionPoint(cover.transform, "Highlight", Vector3.zero, 0f).gameObject;
                var wall = MissionPoint(cover.transform, "Wall", new Vector3(0f, 0.8f, 1f), 0f).gameObject.AddComponent<BoxCollider>();
                wall.size = new Vector3(1.5f, 1.6f, 0.3f);
                Hallway.CoverPoints[i] = cover;
            }
            Hallway.StartPoint = Hallway.CoverPoints[0];
            Hallway.CoverPoints[0].RightNode = Hallway.CoverPoints[1];
            Hallway.CoverPoints[0].LeftNode = Hallway.CoverPoints[2];
            Hallway.CoverPoints[1].LeftNode = Hallway.CoverPoints[0];
            Hallway.CoverPoints[2].RightNode = Hallway.CoverPoints[0];
            Hallway.Enemies = new EnemyHallway[2];
            for (int i = 0; i < 2; i++)
            {
                CharacterInfo enemy = Npc("HallwayEnemy" + i, h.position + new Vector3(coverX[i], 0f, 15f), "AI");
                Arm(enemy, true, WeaponsSubTypes.GLOCK);
                Hallway.Enemies[i] = enemy.gameObject.AddComponent<EnemyHallway>();
            }
            return Hallway;
        }

        /// <summary> A trigger zone of the mission, off until the mission arms it. </summary>
        static TriggerZone MissionZone(Transform parent, string name, Vector3 position, float size)
        {
            Transform point = MissionPoint(parent, name, position, 0f);
            BoxCollider box = point.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(size, 3f, size);
            TriggerZone zone = point.gameObject.AddComponent<TriggerZone>();
            point.gameObject.SetActive(false);
            return zone;
        }

        /// <summary> A place of the mission: an empty object at the position, heading yaw degrees. </summary>
        static Transform MissionPoint(Transform parent, string name, Vector3 position, float yaw)
        {
            var point = new GameObject(name).transform;
            point.SetParent(parent, false);
            point.position = parent.position + position;
            point.rotation = Quaternion.Euler(0f, yaw, 0f);
            return point;
        }
    }
}
