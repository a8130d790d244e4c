// The vehicles' and the world's part of scene 2: parked cars and the car button, the traffic lanes
// (TSMainManager) with their traffic cars and walkers, the wrecks' keeper, the crane with its
// magnet and a box, water, and props (culled by distance, a hydrant, signs); and the prefabs:
// every catalogue car (CarStaticData's paths: the in-game car and its wreck) and the effects
// VisualEffectController names.
using OptimizeOnDistance;
using UnityEngine;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The crane (ControllerCrane) and the box it can pick up. </summary>
        public static GameObject Crane, CraneBox;

        static partial void VehicleResources()
        {
            for (int category = 0; StaticDataObjects.Cars.GetData(category) != null; category++)
                foreach (CarStatsInfo car in StaticDataObjects.Cars.GetData(category).Items)
                {
                    EngineHost.RegisterResource("Cars/Game/" + car.Name, EngineHost.Prefab(car.Name, go => CarPrefab(go, car)));
                    EngineHost.RegisterResource("Cars/Wrecked/W_" + car.Name, EngineHost.Prefab("W_" + car.Name, go =>
                    {
                        go.tag = "Wreck";
                        CarBody(go);
                    }));
                }
            foreach (string effect in new[] { "Explosion", "Sparks", "CarEngineFire", "CarEngineSmoke", "wheelSlipAsphalt", "wheelSlipSand" })
                EngineHost.RegisterResource("Effects/" + effect, EngineHost.Prefab(effect, go =>
                {
                    go.AddComponent<ParticleSystem>().duration = 2f;
                    go.AddComponent<ControlPS>();
                    // The explosion is the car's size, twice the plain effect's.
                    if (effect == "Explosion")
                        go.AddComponent<ParticleSystemMultiplier>().multiplier = 2f;
                }));
        }

        /// <summary> A car as its prefab holds it: CarInfo first, as its Awake must run before CarDetails'. </summary>
        static void CarPrefab(GameObject go, CarStatsInfo car)
        {
            go.tag = "Car";
            go.AddComponent<CarInfo>();
            go.AddComponent<Rigidbody>().mass = 1000f;
            GameObject model = CarBody(go);
            CarDetails details = go.AddComponent<CarDetails>();
            details.ID = car.ID + 1;
            details.ModelRenderer = model.GetComponent<MeshRenderer>();
            details.RootDoors = new GameObject("Doors").transform;
            details.RootDoors.SetParent(go.transform, false);
            // Left doors even, right doors odd: front 0 and 1, back 2 and 3.
            details.Doors = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                details.Doors[i] = new GameObject("Door" + i).transform;
                details.Doors[i].SetParent(details.RootDoors, false);
                details.Doors[i].localPosition = new Vector3(i % 2 == 0 ? -1f : 1f, 0.7f, i < 2 ? 0.5f : -0.8f);
            }
            go.AddComponent<CarLife>();
            go.AddComponent<GtaStyleCarController>().maxSpeed = car.MaxSpeed;
            go.AddComponent<VehicleTrafficAI>();
            go.AddComponent<TSNavigation>();
        }

        /// <summary> The body's collider on the car's root, and the painted model. </summary>
        static GameObject CarBody(GameObject go)
        {
            BoxCollider body = go.AddComponent<BoxCollider>();
            body.center = new Vector3(0f, 0.7f, 0f);
            body.size = new Vector3(1.8f, 1.4f, 4.4f);
            var model = new GameObject("Model");
            model.transform.SetParent(go.transform, false);
            model.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            return model;
        }

        static partial void BuildVehicles()
        {
            // Parked cars, a few steps from the player's start and away from the fights in front.
            Object.Instantiate(StaticCarData.GetPrefabCarID(8), new Vector3(8f, 0f, -6f), Quaternion.identity).name = "Car";
            Object.Instantiate(StaticCarData.GetPrefabCarID(1), new Vector3(-14f, 0f, -10f), Quaternion.Euler(0f, 90f, 0f)).name = "Car";
            GameObject carButton = Button(GamePanel, "CarButton", 520f, 0f, UserInterfaceCallback.OnClickButtonCar).gameObject;
            CarEnterButton enter = carButton.AddComponent<CarEnterButton>();
            enter.InCar = new Sprite();
            enter.OutCar = new Sprite();

            new GameObject("WreckedCars").AddComponent<WreckedCarsController>();
            BuildLanes();
            WalkerMetaController walkers = new GameObject("Walkers").AddComponent<WalkerMetaController>();
            walkers.Walker = EngineHost.Prefab("Walker", go => Character("Pedestrian", Vector3.zero).transform.SetParent(go.transform, false));
            BuildCrane();
            var water = new GameObject("Water");
            water.transform.position = new Vector3(0f, -1f, -60f);
            BoxCollider waterBox = water.AddComponent<BoxCollider>();
            waterBox.isTrigger = true;
            waterBox.size = new Vector3(60f, 2f, 20f);
            water.AddComponent<KillMeWaterPlease>();
            BuildProps();
        }

        /// <summary> Far buildings and trees hidden by distance, a hydrant (its fountain gushes with a sound), scrolling signs and a turning one. </summary>
        static void BuildProps()
        {
            var building = Prop("Building", new Vector3(0f, 0f, 64f));
            RenderOnDistance culling = building.AddComponent<RenderOnDistance>();
            culling.Dist = 60f;
            culling.DontRegister = true;
            culling.data = new RenderData();
            Prop("Tree", new Vector3(2f, 0f, 52f)).AddComponent<DisableMeshOnDistance>().cam = CameraRig.GetComponent<FreeLookCam>().camTrans;

            GameObject hydrant = Prop("Hydrant", new Vector3(-3f, 0f, -4f));
            hydrant.AddComponent<FixedJoint>();
            hydrant.AddComponent<Gidrant>().fontan = EngineHost.Prefab("Fountain", go =>
            {
                go.AddComponent<ParticleSystem>();
                go.AddComponent<FontanForce>();
                go.AddComponent<SpecialEffect>().Sound = new AudioClip { name = "Gush", length = 2f };
            }).transform;

            Prop("ArrowSign", new Vector3(6f, 0f, -6f)).AddComponent<MaterialMove>().arrow = new Material();
            Prop("ShopSign", new Vector3(-6f, 0f, -6f)).AddComponent<MoveYhisMaterial>();
            Prop("TurningSign", new Vector3(0f, 3f, -8f)).AddComponent<RotationOnPlace>().SpeedRotate = 90f;
        }

        static GameObject Prop(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            return go;
        }

        /// <summary> TSMainManager with three lanes (also the walkers' points) and the traffic cars on them. </summary>
        static void BuildLanes()
        {
            var manager = new GameObject("TSMainManager").AddComponent<TSMainManager>();
            manager.lanes = new TSLaneInfo[3];
            for (int l = 0; l < manager.lanes.Length; l++)
            {
                manager.lanes[l] = new TSLaneInfo { points = new TSLaneInfo.TSPoints[5] };
                for (int p = 0; p < 5; p++)
                    manager.lanes[l].points[p] = new TSLaneInfo.TSPoints { point = new Vector3(20f + 10f * l, 0f, -20f + 10f * p) };
            }
            new GameObject("TrafficSpawner").AddComponent<TSTrafficSpawner>().CarIDs = new[] { 1, 4, 8, 12 };

            // The older lane data: the same lanes, each going on into the next.
            MetaLanesController meta = new GameObject("MetaLanes").AddComponent<MetaLanesController>();
            meta.lanes = new LaneController[manager.lanes.Length];
            for (int l = 0; l < meta.lanes.Length; l++)
                meta.lanes[l] = new LaneController
                {
                    ID = l,
                    points = System.Array.ConvertAll(manager.lanes[l].points, p => p.point),
                    CountPoints = (short)manager.lanes[l].points.Length,
                    lanesFromStart = new LaneController.LaneToLane[0],
                    lanesFromEnd = new[] { new LaneController.LaneToLane { NumTargetLane = (short)((l + 1) % manager.lanes.Length) } }
                };

            // Walk points drawn by hand, for the editor tools to clean up: a lane with a short
            // straight run, a lane of one point and a plain one.
            var walk = new GameObject("WalkPoints");
            SpawnWalkPointsFromXml tools = walk.AddComponent<SpawnWalkPointsFromXml>();
            tools.markToCopy = EngineHost.Prefab("MovementPoint", go => { });
            tools.trLanes = new System.Collections.Generic.List<Transform>();
            Vector3[][] walkLanes =
            {
                new[] { new Vector3(-10f, 0f, 10f), new Vector3(-10f, 0f, 12f), new Vector3(-10f, 0f, 14f), new Vector3(-4f, 0f, 20f) },
                new[] { new Vector3(-20f, 0f, 10f) },
                new[] { new Vector3(-15f, 0f, 0f), new Vector3(-15f, 0f, -10f) }
            };
            var lanes = new Transform[walkLanes.Length];
            for (int l = 0; l < walkLanes.Length; l++)
            {
                lanes[l] = new GameObject("Lane " + (char)('A' + l)).transform;
                lanes[l].SetParent(walk.transform, false);
                for (int p = 0; p < walkLanes[l].Length; p++)
                {
                    var point = new GameObject("Point " + p).transform;
                    point.SetParent(lanes[l], false);
                    point.position = walkLanes[l][p];
                }
            }
            walk.AddComponent<CombineLanes>().Lanes = new[] { lanes[0], lanes[2] };
        }

        /// <summary> The crane: shoulder turning on the mast, the arm out to the magnet that hangs on its rope; a box below. </summary>
        static void BuildCrane()
        {
            Crane = new GameObject("Crane");
            Crane.transform.position = new Vector3(-30f, 0f, -30f);
            var shoulder = new GameObject("Shoulder").transform;
            shoulder.SetParent(Crane.transform, false);
            shoulder.localPosition = new Vector3(0f, 14f, 0f);
            var elbow = new GameObject("Elbow").transform;
            elbow.SetParent(shoulder, false);
            elbow.localPosition = new Vector3(0f, 0f, 8f);
            var ankle = new GameObject("Ankle").transform;
            ankle.SetParent(elbow, false);
            var rope = new GameObject("Rope").transform;
            rope.SetParent(ankle, false);
            var magnet = new GameObject("Magnet");
            magnet.transform.SetParent(ankle, false);
            magnet.transform.localPosition = new Vector3(0f, -2f, 0f);
            BoxCollider magnetBox = magnet.AddComponent<BoxCollider>();
            magnetBox.isTrigger = true;
            magnetBox.size = new Vector3(2f, 0.5f, 2f);
            magnet.AddComponent<Rigidbody>().isKinematic = true;

            ControllerCrane crane = Crane.AddComponent<ControllerCrane>();
            // Low and fast enough for tutorial part 3 to drop its box below -12 before the part goes.
            crane.upPos = -2f;
            crane.downPos = -13f;
            SetField(crane, "vertSpeed", 6f);
            SetField(crane, "shoulder", shoulder);
            SetField(crane, "elbow", elbow);
            SetField(crane, "ankle", ankle);
            SetField(crane, "rope", rope);
            SetField(crane, "magnet", magnet.transform);
            SetField(crane, "mCol", magnetBox);
            SetField(crane, "mMesh", new Mesh { vertices = new[] { new Vector3(-1f, -0.25f, -1f), new Vector3(1f, 0.25f, 1f) } });
            magnet.AddComponent<PickingCraneMagnet>();

            CraneBox = new GameObject("Box") { tag = "Box" };
            CraneBox.transform.position = new Vector3(-30f, 0.5f, -22f);
            CraneBox.AddComponent<BoxCollider>();
            CraneBox.AddComponent<Rigidbody>().mass = 3f;
        }
    }
}
