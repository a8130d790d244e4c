// The side missions' part of scene 2: their countdown, the car steal's places and delivery point,
// the race's check points, and the panel whose buttons start a side mission (nothing in the game
// names a giver for them, so the scene does, as a scene's buttons would); and the prefabs they load:
// the car's "Icon" and the cars "Car<N>".
using System;
using SOLTAZO;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The panel of the side missions' buttons, hidden while one runs. </summary>
        public static GameObject SideMissionsPanel;

        static partial void SideMissionResources()
        {
            EngineHost.RegisterResource("Temp/Icon", EngineHost.Prefab("Icon", go => go.AddComponent<SpriteRenderer>().sprite = new Sprite()));
            // "Car<N>" is the catalogue's N-th car, its in-game prefab.
            int n = 0;
            for (int category = 0; StaticDataObjects.Cars.GetData(category) != null; category++)
                foreach (CarStatsInfo car in StaticDataObjects.Cars.GetData(category).Items)
                    EngineHost.RegisterResource("Cars/Car" + ++n, StaticDataObjects.Cars.GetPrefab(car.ID, 2));
        }

        static partial void BuildSideMissions()
        {
            var root = new GameObject("SideMissions");
            SOLTAZOTimeController timer = root.AddComponent<SOLTAZOTimeController>();
            timer.TimerText = Label(UiAt(GamePanel, "SideMissionTimer", 0f, 270f, 100f), "Time", "");

            WaypointsCars steal = root.AddComponent<WaypointsCars>();
            steal.Waypoints = new[] { PlaceAt(root, "CarWaypoint", new Vector3(12f, 0f, 30f)), PlaceAt(root, "CarWaypoint", new Vector3(-16f, 0f, 30f)) };
            steal.MainCheckPoint = ZoneAt(root, "CarDelivery", new Vector3(-20f, 0f, -10f));

            CheckpointsCars race = root.AddComponent<CheckpointsCars>();
            race.CheckPoints = new[]
            {
                PlaceAt(root, "RacePoint", new Vector3(50f, 0f, 0f)), PlaceAt(root, "RacePoint", new Vector3(50f, 0f, 40f)),
                PlaceAt(root, "RacePoint", new Vector3(10f, 0f, 50f))
            };
            race.MainCheckPoint = ZoneAt(root, "RaceCheckPoint", Vector3.zero);

            SideMissionsPanel = UiAt(GamePanel, "SideMissionsPanel", 0f, 200f, 600f);
            Text text = Label(GamePanel, "SideMissionText", "");
            ((RectTransform)text.transform).anchoredPosition = new Vector2(0f, 140f);
            Predicate<InfoAboutDeathUnit> byPlayer = death => death.Killer != null && death.Killer.transform == Player.CurrentObjectPlayerControl;
            SideMission(text, "CarStealButton", -240f, false,
                () => new SOLTAZOMissionCarSteal(SideInfo(MissionModEnum.TimeToFinish, 120, 0)));
            SideMission(text, "ChaosWalkerButton", -120f, false,
                () => new SOLTAZOMissionChaosWalker(SideInfo(MissionModEnum.TimeToFinish, 60, 3)));
            SideMission(text, "CheckpointsButton", 0f, false,
                () => new SOLTAZOMissionCheckPoints(SideInfo(MissionModEnum.TimeToFinish, 20, 0)));
            SideMission(text, "KillingButton", 120f, true,
                () => new SOLTAZOMissionKillingPeople(SideInfo(MissionModEnum.NoTimeLimit, 0, 3), byPlayer));
            SideMission(text, "KillingTimedButton", 240f, true,
                () => new SOLTAZOMissionKillingPeople(SideInfo(MissionModEnum.TimeToFinish, 60, 3), byPlayer));
        }

        static SOLTAZOMissionInfo SideInfo(MissionModEnum mode, int seconds, int target) =>
            new SOLTAZOMissionInfo { TypeMissionMod = mode, CurrentTimer = TimeSpan.FromSeconds(seconds), TargetCount = target };

        /// <summary> A button that starts the mission it makes; the text tells the kills when counted, then how it ended. </summary>
        static void SideMission(Text text, string name, float x, bool showCount, Func<SOLTAZOMissionTemplate> create)
        {
            Button(SideMissionsPanel, name, x, 0f, () =>
            {
                SOLTAZOMissionTemplate mission = create();
                SideMissionsPanel.SetActive(false);
                text.text = "";
                if (showCount)
                    mission.Changed += info => text.text = "Kills " + info.CurrentCount + "/" + info.TargetCount;
                mission.Ended += completed =>
                {
                    text.text = completed ? "Mission complete" : "Mission failed";
                    SideMissionsPanel.SetActive(true);
                };
                mission.StartMission();
            });
        }

        static Transform PlaceAt(GameObject parent, string name, Vector3 position)
        {
            var t = new GameObject(name).transform;
            t.SetParent(parent.transform, false);
            t.position = position;
            return t;
        }

        /// <summary> A trigger zone the player's car drives into. </summary>
        static TriggerZone ZoneAt(GameObject parent, string name, Vector3 position)
        {
            Transform t = PlaceAt(parent, name, position);
            BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(6f, 2f, 6f);
            return t.gameObject.AddComponent<TriggerZone>();
        }
    }
}
