/*
 * Tests the loaded game level end to end by driving it through EngineHost and Input and then
 * asserting on the objects it holds. Each test first calls Level, which loads scene 0 and requires
 * the menu to have moved on to scene 2. The test then picks scene objects with Cars, Walkers or
 * Named, places them with At or direct transform writes, and steps simulated time with Input.Wait
 * or Input.Frame before checking the result. Events are observed by subscribing counting or
 * logging lambdas before the action that fires them. Most tests end by requiring EngineHost.Errors
 * to be empty. The final test changes the process working directory and restores it in a finally
 * block.
 */
using System.Linq;
using CARS.VisualEffects;
using GameStart;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 6: vehicles and the world. </summary>
    public class VehicleTests : GameTest
    {
        /// <summary> The menu loads the player data, then the level. </summary>
        void Level()
        {
            // The pref is written before the scene load so the menu can read it when it starts;
            // with it set, the menu is expected to have reached scene 2 within 0.2 s of simulated
            // time.
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            // Every test starts here, so a failure on this line points at the load path rather
            // than at the feature a test covers.
            Assert.Equal(2, EngineHost.ActiveScene);
        }

        /// <summary> The traffic cars, on their lanes. </summary>
        static CarInfo[] Cars() => Object.FindObjectsOfType<CarInfo>().Where(c => c.Navigation.Lane >= 0).ToArray();

        /// <summary> The walkers the level has spawned by now. </summary>
        static CharacterInfo[] Walkers() => Object.FindObjectsOfType<CharacterInfo>().Where(c => c.name == "Pedestrian").ToArray();

        /// <summary>
        /// Sets the position directly on the transform, with no physics step, and returns the same
        /// character so a walker can be picked and placed in one expression.
        /// </summary>
        static CharacterInfo At(CharacterInfo character, Vector3 position)
        {
            character.TF.position = position;
            return character;
        }

        /// <summary> The player runs to the parked car beside the start, within reach. </summary>
        void RunToTheCar()
        {
            // A stick of (0.8, -0.6) held for 1.5 s is expected to bring the player within reach
            // of the parked "Car"; the car-button tests depend on this distance.
            Input.Run("stick 0.8 -0.6");
            Input.Wait(1.5f);
            // Zeroing the stick stops the run, so the player does not drift past the car while
            // later waits run.
            Input.Run("stick 0 0");
        }

        /// <summary>
        /// Returns null when no object has the name, so a chained GetComponent then throws instead
        /// of failing an assertion.
        /// </summary>
        static GameObject Named(string name) => EngineHost.Objects().FirstOrDefault(go => go.name == name);

        [Fact]
        public void WaterKillsACarThatExplodesAndLeavesAWreckUntilCleared()
        {
            Level();
            // Cars returns only cars with a lane index of 0 or more, so this is a traffic car
            // rather than the parked one.
            CarInfo car = Cars()[0];
            int deaths = 0, afterDeaths = 0;
            car.LifeControl.OnDeath += go => deaths++;
            // The check inside the handler runs when OnAfterDeath fires, so it fails unless
            // OnDeath has already fired exactly once.
            car.LifeControl.OnAfterDeath += go => { afterDeaths++; Assert.Equal(1, deaths); };
            // The car is placed at z = -47 moving further toward negative z at 10 units per
            // second; the test expects water there to kill it within 0.5 s.
            car.TF.position = new Vector3(0f, 0f, -47f);
            car.RB.velocity = new Vector3(0f, 0f, -10f);
            Input.Wait(0.5f);

            Assert.Equal((1, 1), (deaths, afterDeaths));
            Assert.False(car.GO.activeSelf);
            // Single throws on zero matches or on more than one, so exactly one object tagged
            // "Wreck" must exist.
            GameObject wreck = EngineHost.Objects().Single(go => go.CompareTag("Wreck"));
            Assert.StartsWith("W_", wreck.name);
            Assert.NotNull(Named("Explosion(Clone)"));
            // Unity destroys objects at the end of the frame, so the frame at 62 is needed before
            // the wreck reference compares as false.
            WreckedCarsController.I.Clear();
            Input.Frame();
            Assert.False(wreck);
            // Reactivating the dead car's object is expected to refill its life to the maximum.
            car.GO.SetActive(true);
            Assert.Equal(car.LifeControl.MaxLifes, car.LifeControl.Lifes);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void DamageLowersLifeExceptForImmortalAndDeadCars()
        {
            Level();
            CarLife life = Cars()[0].LifeControl;
            int deaths = 0;
            life.OnDeath += go => deaths++;
            // Starting from a full life of 1000, as 86 confirms, 400 damage leaves 600.
            life.SetDamage(400f);
            Assert.Equal(600f, life.Lifes);
            life.Immortal = true;
            // While Immortal is set, even damage far above the remaining life leaves it unchanged.
            life.SetDamage(5000f);
            Assert.Equal(600f, life.Lifes);
            life.Immortal = false;
            // 600 damage brings life exactly to 0 and fires OnDeath; the further 10 at 83 must
            // neither push life below 0 nor fire a second death.
            life.SetDamage(600f);
            life.SetDamage(10f);
            Assert.Equal((0f, 1), (life.Lifes, deaths));
            life.SetDefault();
            Assert.Equal(1000f, life.Lifes);
        }

        [Fact]
        public void CarsTakeARandomCatalogueColourUnlessOneWasSet()
        {
            Level();
            // 200 random draws for car ID 1, reduced to distinct values, serve as a sample of that
            // catalogue's palette; a colour that is never drawn would make a car fail the check
            // below.
            var palette = Enumerable.Range(0, 200).Select(i => { StaticCarData.GetRandomColorCarByID(1, out Color c); return c; }).Distinct().ToArray();
            foreach (CarInfo car in Object.FindObjectsOfType<CarInfo>())
                Assert.Contains(car.Details.ModelRenderer.material.color, palette);

            GameObject prefab = StaticCarData.GetPrefabCarID(8);
            Assert.Equal("Dominator", prefab.name);
            CarInfo painted = Object.Instantiate(prefab).GetComponent<CarInfo>();
            // The colour is set before the first frame runs, and the frame at 101 shows that the
            // explicit colour is kept rather than replaced by a random one.
            painted.Details.SetColor(new Color(0.3f, 0.3f, 0.3f));
            Input.Frame();
            Assert.Equal(new Color(0.3f, 0.3f, 0.3f), painted.Details.ModelRenderer.material.color);

            // ID 10 has no colour list, and a random colour request for ID 0 returns false.
            Assert.False(StaticCarData.IsColorByID(10));
            Assert.False(StaticCarData.GetRandomColorCarByID(0, out _));
            Assert.Equal(16, StaticCarData.CountCars);
            // Vector3 equality in Unity is approximate, which lets the spawned car be found by its
            // exact spawn position.
            StaticCarData.CreateCarByIDAtPosition(8, new Vector3(50f, 0f, 50f), Quaternion.identity);
            CarInfo parked = Object.FindObjectsOfType<CarInfo>().Single(c => c.TF.position == new Vector3(50f, 0f, 50f));
            // The || makes the assertion fail if either the AI or the navigation component is
            // enabled on the spawned car.
            Assert.False(parked.AI.enabled || parked.Navigation.enabled);
        }

        [Fact]
        public void EffectsAppearByNameAtThePlaceOrParentAndGoOffAfterTheirTime()
        {
            Level();
            CarInfo car = Cars().First(c => c.TF.position == new Vector3(20f, 0f, -20f));
            // Each effect is created through a different DefaultParameters form: a position and
            // rotation, a parent transform, a name with parent, offset and rotation, and a prefab
            // with a position.
            GameObject sparks = VisualEffectController.AddSparks(new DefaultParameters(new Vector3(1f, 2f, 3f), Quaternion.identity));
            Assert.Equal(new Vector3(1f, 2f, 3f), sparks.transform.position);
            GameObject fire = CarVisualEffectController.AddFire(new DefaultParameters(car.TF));
            Assert.Same(car.TF, fire.transform.parent);
            Assert.Equal(car.TF.position, fire.transform.position);
            // The offset Vector3.up is added to the parent's position, so the smoke sits one unit
            // above the car.
            GameObject smoke = CarVisualEffectController.AddSmoke(new DefaultParameters("x", car.TF, Vector3.up, Quaternion.identity));
            Assert.Equal(car.TF.position + Vector3.up, smoke.transform.position);
            GameObject wheel = CarVisualEffectController.AddWheelEffect(new DefaultParameters(CarVisualEffectController.wheelSlipSand, Vector3.zero, Quaternion.identity));
            // Every name ends in "(Clone)" because Unity appends it to instantiated prefabs.
            Assert.Equal(new[] { "Sparks(Clone)", "CarEngineFire(Clone)", "CarEngineSmoke(Clone)", "wheelSlipSand(Clone)" },
                         new[] { sparks.name, fire.name, smoke.name, wheel.name });

            // The blast goes off 6 units toward negative x from the car at (20, 0, -20), so the
            // push it gives should move the car toward positive x.
            Vector3 near = car.TF.position + Vector3.left * 6f;
            GameObject blast = VisualEffectController.AddExplosion(new DefaultParameters(near, Quaternion.identity), true, true, 8f);
            Assert.Equal(8f, blast.GetComponent<ExplosionPhysicsForce>().explosionForce);
            Input.Wait(0.2f);
            // The third argument is a tolerance, so life must lie between 99 and 101 after the
            // blast.
            Assert.Equal(100f, car.LifeControl.Lifes, 1f);
            // The car must have moved more than 0.05 units away from the blast on the x axis.
            Assert.True(car.TF.position.x > 20.05f);
            Input.Wait(2f);
            // The effects are expected to be deactivated rather than destroyed, since the
            // references stay valid and only activeSelf is checked.
            Assert.False(sparks.activeSelf);
            Assert.False(blast.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheCraneKeysLowerTheMagnetOnTheBoxTurnTheArmDropAndReset()
        {
            Level();
            ControllerCrane crane = Scenes.Crane.GetComponent<ControllerCrane>();
            Transform box = Scenes.CraneBox.transform;
            bool picked = false;
            int drops = 0;
            crane.OnPickedUp += () => picked = true;
            crane.OnDropped += () => drops++;

            // Holding DownArrow for 4 s lowers the magnet to -13, where it is expected to pick up
            // the box and fire OnPickedUp.
            Input.Run("key DownArrow down");
            Input.Wait(4f);
            Input.Run("key DownArrow up");
            Assert.True(picked);
            Assert.Equal(-13f, crane.GetMagnetHeight());
            // Half a second of UpArrow lifts the box with the magnet to a height between 3 and
            // 4.5.
            Input.Run("key UpArrow down");
            Input.Wait(0.5f);
            Input.Run("key UpArrow up");
            Assert.InRange(box.position.y, 3f, 4.5f);

            // 0.75 s of RightArrow turns the arm 80 to 100 degrees from its start; after one more
            // frame the carried box is expected near x = -22.
            Input.Run("key RightArrow down");
            Input.Wait(0.75f);
            Input.Run("key RightArrow up");
            Assert.InRange(crane.GetArrowDeviation(), 80f, 100f);
            Input.Frame();
            Assert.InRange(box.position.x, -23f, -21f);

            // Space releases the box and fires OnDropped once.
            Input.Run("key Space down");
            Input.Run("key Space up");
            Assert.Equal(1, drops);
            Vector3 dropped = box.position;
            // Turning the arm after the drop must not move the box, so its x stays equal to the
            // value saved at 171.
            Input.Run("key LeftArrow down");
            Input.Wait(0.3f);
            Input.Run("key LeftArrow up");
            Assert.Equal(dropped.x, box.position.x);
            // It falls, and comes to rest on the ground.
            Input.Wait(1f);
            // The precision argument compares to three decimal places, so the box must rest at a
            // height of 0.5.
            Assert.Equal(0.5f, box.position.y, 3);

            // Reset over 4 s brings the arm back to 0 degrees and the magnet to -2, and DownArrow
            // then lowers it again, so the keys work after a reset.
            crane.Reset();
            Input.Wait(4f);
            Assert.InRange(crane.GetArrowDeviation(), 0f, 0.01f);
            Assert.Equal(-2f, crane.GetMagnetHeight());
            Input.Run("key DownArrow down");
            Input.Wait(0.2f);
            Input.Run("key DownArrow up");
            Assert.True(crane.GetMagnetHeight() < -2f);
            // Reset with the arm at its start and the magnet lowered raises it, then frees the keys.
            crane.Reset();
            // With the arm already at its start, only the magnet has to rise, so 1 s is enough.
            Input.Wait(1f);
            Assert.Equal(-2f, crane.GetMagnetHeight());
            Input.Run("key DownArrow down");
            Input.Wait(0.2f);
            Input.Run("key DownArrow up");
            Assert.True(crane.GetMagnetHeight() < -2f);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheLanesAreCachedAndTheWalkPointToolsCleanThemUp()
        {
            Level();
            TSMainManager manager = TSMainManager.Instance;
            // The level is expected to hold 3 lanes, with 5 points on lane 2.
            Assert.Equal(3, manager.CountLanes);
            Assert.Equal(5, manager.lanes[2].CountPoints);
            // A second TSMainManager is expected to destroy itself within one frame, leaving the
            // first as Instance.
            var copy = new GameObject("Copy").AddComponent<TSMainManager>();
            Input.Frame();
            Assert.False(copy);
            Assert.Same(manager, TSMainManager.Instance);

            MetaLanesController meta = MetaLanesController.I;
            // The first lane reached from the end of lane 2 is lane 0.
            Assert.Same(meta.lanes[0], meta.lanes[2].lanesFromEnd[0].targetLane);
            // The nearest lane point to (29, 0, 11) is point index 3, and the out parameter
            // reports lane ID 1.
            Assert.Equal(3, meta.GetClosestPoint(new Vector3(29f, 0f, 11f), out LaneController lane));
            Assert.Equal(1, lane.ID);

            GameObject walk = Named("WalkPoints");
            var tools = walk.GetComponent<SpawnWalkPointsFromXml>();
            // GetLanes fills trLanes with the lane transforms under the walk points object; the
            // later steps read trLanes, so it is called first and again after Extract.
            tools.GetLanes();
            Assert.Equal(3, tools.trLanes.Count);
            // After Purge, lane 0 is left with 3 points, the second at (-10, 0, 14).
            tools.Purge();
            Assert.Equal(3, tools.trLanes[0].childCount);
            Assert.Equal(new Vector3(-10f, 0f, 14f), tools.trLanes[0].GetChild(1).position);
            // CorrectLanes moves lane 0 itself to (-10, 0, 10) while its third point ends at (-4,
            // 0, 20) in world space.
            tools.CorrectLanes();
            Assert.Equal(new Vector3(-10f, 0f, 10f), tools.trLanes[0].position);
            Assert.Equal(new Vector3(-4f, 0f, 20f), tools.trLanes[0].GetChild(2).position);
            // Removing lanes with a single point drops the count from 3 to 2, and CorrectNames
            // then renames lanes and points by index.
            tools.RemoveOnePointLanes();
            tools.CorrectNames();
            Assert.Equal(new[] { "Lane 0", "Lane 1" }, tools.trLanes.Select(t => t.name));
            Assert.Equal("MovementPoint 1", tools.trLanes[1].GetChild(1).name);

            // Combine adds 2 points to lane 0, taking it from 3 to 5, and the added names carry
            // their source lane as a suffix.
            walk.GetComponent<CombineLanes>().Combine();
            Assert.Equal(5, tools.trLanes[0].childCount);
            Assert.Equal("MovementPoint 0_Lane 1", tools.trLanes[0].GetChild(4).name);

            // Extract followed by a fresh GetLanes leaves 5 lanes; lane 4 has a point named
            // "MovementPoint 4" at (40, 0, 20).
            tools.Extract();
            tools.GetLanes();
            Assert.Equal(5, tools.trLanes.Count);
            Assert.Equal(new Vector3(40f, 0f, 20f), tools.trLanes[4].Find("MovementPoint 4").position);
        }

        [Fact]
        public void TrafficCarsHoldFreeLanePointsAndSwitchTogetherWhileInTraffic()
        {
            Level();
            CarInfo[] cars = Cars();
            // The sequence assertion needs the four traffic cars in this exact order from Cars, so
            // the later index-based checks depend on that order.
            Assert.Equal(new[] { new Vector3(20f, 0f, -20f), new Vector3(30f, 0f, -20f), new Vector3(40f, 0f, -20f), new Vector3(20f, 0f, -10f) },
                         cars.Select(c => c.TF.position));
            Assert.Equal(Vector3.forward, cars[0].TF.forward);
            // Point 1 of lane 0 is reserved at the start, and point 2 is free.
            Assert.True(TSNavigation.IsReserved(0, 1));
            Assert.False(TSNavigation.IsReserved(0, 2));

            // After UnreserveAll, point 0 of lane 0 is free.
            cars[0].Navigation.UnreserveAll(true);
            Assert.False(TSNavigation.IsReserved(0, 0));
            // 5000 damage kills car 1, so the later reactivation is expected to leave it off.
            cars[1].LifeControl.SetDamage(5000f);
            // With both flags false, car 2 stays active; with the second flag true, every car but
            // car 0 goes inactive; with both true, all come back except dead car 1.
            TSTrafficSpawner.I.ActiveAllCars(false, false);
            Assert.True(cars[2].GO.activeSelf);
            TSTrafficSpawner.I.ActiveAllCars(false, true);
            Assert.Equal(new[] { true, false, false, false }, cars.Select(c => c.GO.activeSelf));
            TSTrafficSpawner.I.ActiveAllCars(true, true);
            Assert.Equal(new[] { true, false, true, true }, cars.Select(c => c.GO.activeSelf));
            // Destroy takes effect at the end of the frame, and after that point 1 of lane 0 is
            // expected to be free.
            Object.Destroy(cars[3].GO);
            Input.Frame();
            Assert.False(TSNavigation.IsReserved(0, 1));

            Assert.Equal(5, Walkers().Length);
            // Distance spawning is turned off before DespawnAll so no walker comes back during the
            // 0.2 s wait and the list can be empty.
            WalkerMetaController.I.IsSpawningOnDistance = false;
            WalkerMetaController.I.DespawnAll();
            Input.Wait(0.2f);
            Assert.Empty(Walkers());
            // Turning distance spawning back on is expected to restore 5 walkers within 0.2 s, all
            // with x between 20 and 40.
            WalkerMetaController.I.IsSpawningOnDistance = true;
            Input.Wait(0.2f);
            Assert.All(Walkers(), w => Assert.InRange(w.TF.position.x, 20f, 40f));
            Assert.Equal(5, Walkers().Length);
        }

        [Fact]
        public void TheTrafficAIDrivesAlongItsPathAndTellsTheEnd()
        {
            Level();
            CarInfo car = Cars()[1];
            car.AI.enabled = true;
            int ends = 0;
            Vector3 end = Vector3.zero;
            car.AI.OnFinishedPath += () => { ends++; end = car.TF.position; };
            // Count is set to match the two entries in Path; the second point (50, 0, 10) is the
            // end the arrival check measures against.
            var path = new WayPointsPathData { Count = 2, Path = new[] { new WayPointsData { point = new Vector3(30f, 0f, 0f) }, new WayPointsData { point = new Vector3(50f, 0f, 10f) } } };
            car.AI.SetPath(path);
            car.AI.SetMode(VehicleTrafficAI.AIMode.FollowPath);
            Input.Wait(4f);
            // After 4 s of following the path the car must exceed speed 20; by 10 s it must have
            // finished once within 4 units of the last point, with gas released.
            Assert.True(car.Controller.speed > 20f);
            Input.Wait(6f);
            Assert.Equal(1, ends);
            Assert.InRange((end - new Vector3(50f, 0f, 10f)).magnitude, 0f, 4f);
            Assert.Equal(0f, car.Controller.gasInput);

            // FullStop zeroes the rigidbody's velocity at once, with no frame in between.
            car.Controller.FullStop();
            Assert.Equal(Vector3.zero, car.RB.velocity);
            // After ResetPath, FollowPath gives full gas on the next frame, and switching to None
            // drops the gas to 0 at once.
            car.AI.ResetPath();
            car.AI.SetMode(VehicleTrafficAI.AIMode.FollowPath);
            Input.Frame();
            Assert.Equal(1f, car.Controller.gasInput);
            car.AI.SetMode(VehicleTrafficAI.AIMode.None);
            Assert.Equal(0f, car.Controller.gasInput);
        }

        [Fact]
        public void TheCarButtonSeatsThePlayerWhoDrivesWithTheCarCameraAndGetsOutLeavingAWreck()
        {
            Level();
            CharacterInfo player = Player.Info;
            CarInfo car = Named("Car").GetComponent<CarInfo>();
            var events = new System.Collections.Generic.List<string>();
            UserCarControl control = PlayerController.I.CarControl;
            // Each handler appends a tagged string, so the list records both which events fired
            // and their order.
            control.InVeh += v => events.Add("in " + v.name);
            control.OutVeh += v => events.Add("out " + v.name);
            control.ActivityVehicle += a => events.Add("active " + a);
            player.GetCarControl.SetVehicle += v => events.Add("set " + v.name);

            RunToTheCar();
            // Only SetVehicle fires on the tap; entering and the activity event come after the
            // walk to the door, within 3 s.
            Input.Run("tap CarButton");
            Assert.Equal(new[] { "set Car" }, events);
            Input.Wait(3f);
            Assert.Equal(new[] { "set Car", "in Car", "active True" }, events);
            Assert.True(player.GetCarControl.CharInVehicle);
            Assert.Same(car, player.GetCarControl.GetCurrentVehicle());
            Assert.False(player.GO.activeSelf);
            Assert.Same(car.TF, Player.CurrentObjectPlayerControl);
            // The player's position raised by 0.7 must lie within 0.5 of door 0 while seated and
            // hidden.
            Assert.InRange((player.TF.position + Vector3.up * 0.7f - car.Details.Doors[0].position).magnitude, 0f, 0.5f);
            // Entering retags the car "Player" and moves it to layer 28.
            Assert.Equal(("Player", 28), (car.GO.tag, car.GO.layer));
            Assert.True(car.Controller.canControl && !car.Controller.AIController && !car.AI.enabled && !car.Navigation.enabled);
            Assert.Equal((CameraMode.CAR_MODE, CameraState.AUTO_CAR), (CameraSwitcher.Instance.Mode, FreeLookCam.I.CurrentState));

            // Driving forward for 2 s must carry the car past z = 2 at a speed above 20, and the
            // seated player's z must follow the car's to within 1.
            Input.Run("stick 0 1");
            Input.Wait(2f);
            Input.Run("stick 0 0");
            Assert.True(car.TF.position.z > 2f);
            Assert.True(car.Controller.speed > 20f);
            Assert.Equal(car.TF.position.z, player.TF.position.z, 1f);

            // Getting out fires OutVeh and then ActivityVehicle(false) at once, without a wait.
            Input.Run("tap CarButton");
            Assert.Equal("out Car", events[3]);
            Assert.Equal("active False", events[4]);
            Assert.False(player.GetCarControl.CharInVehicle);
            Assert.True(player.GO.activeSelf);
            Assert.Null(player.TF.parent);
            Assert.Same(player.TF, Player.CurrentObjectPlayerControl);
            // The exit point is offset (-1.4, 0, 0.5) from the car in world space, which matches
            // the local offset at 439 for a car facing +z.
            Assert.InRange((car.TF.position + new Vector3(-1.4f, 0f, 0.5f) - player.TF.position).magnitude, 0f, 0.1f);
            // The car left behind is tagged "Wreck", handed to its AI controller, no longer
            // player-controlled, and stopped.
            Assert.Equal(("Wreck", true, false), (car.GO.tag, car.Controller.AIController, car.Controller.canControl));
            Assert.Equal(Vector3.zero, car.RB.velocity);
            Assert.Equal((CameraMode.THIRD_PERSON, CameraState.HANDLE), (CameraSwitcher.Instance.Mode, FreeLookCam.I.CurrentState));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void DoorsGoToThePlayerInFrontAndToOthersAfterTheSeatsTakenUntilFull()
        {
            Level();
            CarInfo car = Named("Car").GetComponent<CarInfo>();
            Transform[] doors = car.Details.Doors;
            CharacterInfo[] walkers = Walkers();
            // Walker a stands at the car's front right, while the player stands at the front left.
            CharacterInfo a = At(walkers[0], car.TF.position + new Vector3(1.5f, 0f, -1.5f));
            Player.Info.TF.position = car.TF.position + new Vector3(-1.5f, 0f, -1.5f);
            Assert.Same(doors[0], car.Details.GetEntrance(Player.Info.TF));
            Assert.Same(doors[3], car.Details.GetEntrance(a.TF));

            // With the player seated, door 3 is still offered to walker a, and SeatInVehicle
            // starts a walk that ends with a seated and hidden walker within 2 s.
            PlayerController.I.CarControl.ForceGetInVehicle(car);
            Assert.Same(doors[3], car.Details.GetEntrance(a.TF));
            Assert.True(a.GetCarControl.SeatInVehicle(car));
            Input.Wait(2f);
            Assert.Same(car, a.GetCarControl.GetCurrentVehicle());
            Assert.False(a.GO.activeSelf);
            // Door 3 is offered to a third character as well, even when it stands behind the car.
            CharacterInfo b = At(walkers[1], car.TF.position + new Vector3(1.5f, 0f, 1.5f));
            Assert.Same(doors[3], car.Details.GetEntrance(b.TF));
            b.GetCarControl.ForceSeatInVehicle(car);
            CharacterInfo c = At(walkers[2], car.TF.position);
            c.GetCarControl.ForceSeatInVehicle(car);
            // With the player and three walkers seated, TryGetEntrance returns false and sets the
            // out value to null, so the car counts as full.
            Assert.False(car.Details.TryGetEntrance(walkers[3].TF, out Transform none));
            Assert.Null(none);

            // Blocked seats, or no car in reach, start no walk.
            car.Details.KickAllPassengers();
            // Kicking out passengers must leave a active, back under its own Parent transform and
            // out of the vehicle.
            Assert.False(car.Details.IsAnyPassenger());
            Assert.True(a.GO.activeSelf && a.TF.parent == a.Parent && !a.GetCarControl.CharInVehicle);
            car.Details.BlockSeat = true;
            Assert.False(a.GetCarControl.SeatInVehicle(car));
            a.GetCarControl.BeginDetectVehicle();
            // Detection is started, then a is moved far from any car, so seating with a null car
            // must return false.
            a.TF.position = new Vector3(100f, 0f, 100f);
            Assert.False(a.GetCarControl.SeatInVehicle(null));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ExitIsOnTheFreeSideAndTheJoystickStopsTheWalkToACar()
        {
            Level();
            CarInfo car = Named("Car").GetComponent<CarInfo>();
            ViewCarSeat seat = Player.Info.GetCarControl;
            int brakes = 0;
            seat.BrakeSeat += () => brakes++;

            RunToTheCar();
            Input.Run("tap CarButton");
            // Moving the stick while the player walks to the car fires BrakeSeat once, and the
            // player then stays outside with AI off.
            Input.Run("stick 1 0");
            Input.Run("stick 0 0");
            Assert.Equal(1, brakes);
            Input.Wait(3f);
            Assert.False(seat.CharInVehicle);
            Assert.False(Player.Info.AI.enabled);

            // The count reaches 2 once the player has reached the seat, and stick input while
            // inside adds nothing.
            Input.Run("tap CarButton");
            Input.Wait(3f);
            Assert.True(seat.CharInVehicle);
            Assert.Equal(2, brakes);
            Input.Run("stick 1 0");
            Input.Run("stick 0 0");
            Assert.Equal(2, brakes);

            CarInfo other = Object.FindObjectsOfType<CarInfo>().First(c => c != car && c.name == "Car");
            // Another car is parked 1.85 units to the left in the same direction, so the player is
            // expected to exit on the right, 1.4 to the side and 0.8 back.
            other.TF.position = car.TF.position - car.TF.right * 1.85f;
            other.TF.rotation = car.TF.rotation;
            Input.Run("tap CarButton");
            Assert.InRange((car.TF.position + car.TF.right * 1.4f - car.TF.forward * 0.8f - Player.Info.TF.position).magnitude, 0f, 0.1f);

            seat.ForceSeatInVehicle(car);
            // A car placed 1.85 to the right, with one frame for it to register, makes the player
            // exit on the left, 1.4 to the side and 0.5 forward.
            Object.Instantiate(StaticCarData.GetPrefabCarID(8), car.TF.position + car.TF.right * 1.85f, car.TF.rotation);
            Input.Frame();
            seat.GetOutOfVehicle();
            Assert.InRange((car.TF.position - car.TF.right * 1.4f + car.TF.forward * 0.5f - Player.Info.TF.position).magnitude, 0f, 0.1f);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ACarTurnedAlongTheWorldXAxisPutsThePlayerOutBesideItsFrontLeftDoor()
        {
            Level();
            // The second object named "Car" is expected to face world +x to three decimal places,
            // so the exit offset must follow the car's own axes.
            CarInfo turned = EngineHost.Objects().Where(go => go.name == "Car").ElementAt(1).GetComponent<CarInfo>();
            Assert.Equal(1f, turned.TF.forward.x, 3);
            PlayerController.I.CarControl.ForceGetInVehicle(turned);
            PlayerController.I.CarControl.GetOutOfVehicle();
            Assert.InRange((turned.TF.position - turned.TF.right * 1.4f + turned.TF.forward * 0.5f - Player.Info.TF.position).magnitude, 0f, 0.1f);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ADestroyedCarKillsItsPassengersAndPutsTheImmortalOnesOut()
        {
            Level();
            CarInfo car = Named("Car").GetComponent<CarInfo>();
            PlayerController.I.CarControl.ForceGetInVehicle(car);
            CharacterInfo mortal = Walkers()[0], immortal = Walkers()[1];
            Input.Frame();
            immortal.LifeControl.Immortal = true;
            mortal.GetCarControl.ForceSeatInVehicle(car);
            immortal.GetCarControl.ForceSeatInVehicle(car);

            // 2000 damage destroys the car with the player and both walkers inside.
            car.LifeControl.SetDamage(2000f);
            Assert.False(car.Details.IsAnyPassenger());
            Assert.Equal((false, false), (Player.Info.LifeControl.isLived, mortal.LifeControl.isLived));
            // Only the immortal walker survives; it is expected to be active, out of the car and
            // back under its Parent transform.
            Assert.True(immortal.LifeControl.isLived && immortal.GO.activeSelf && !immortal.GetCarControl.CharInVehicle);
            Assert.Same(immortal.Parent, immortal.TF.parent);
            Assert.False(mortal.GO.activeSelf);
            Assert.False(Player.Info.GetCarControl.CharInVehicle);
            // Control returns to the player's transform even though the player died.
            Assert.Same(Player.Info.TF, Player.CurrentObjectPlayerControl);
            // One more frame runs before the error check so problems raised after the car's death
            // are also caught.
            Input.Frame();
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void FarRenderersHideTillThePlayerComesAndPropsRun()
        {
            Level();
            MeshRenderer building = Named("Building").GetComponent<MeshRenderer>(), tree = Named("Tree").GetComponent<MeshRenderer>();
            // The building and tree renderers start disabled and must both be on after the player
            // runs forward for 3 s.
            Assert.False(building.enabled || tree.enabled);
            Input.Run("stick 0 1");
            Input.Wait(3f);
            Input.Run("stick 0 0");
            Assert.True(building.enabled && tree.enabled);

            // Removing the hydrant's joint is expected, within 0.1 s, to spawn a fountain at (-3,
            // 0, -4), play the "Gush" clip there and remove the Gidrant component.
            Object.Destroy(Named("Hydrant").GetComponent<FixedJoint>());
            Input.Wait(0.1f);
            Assert.Equal(new Vector3(-3f, 0f, -4f), Named("Fountain(Clone)").transform.position);
            // "One shot audio" is the name Unity gives the object that AudioSource.PlayClipAtPoint
            // creates.
            AudioSource gush = Named("One shot audio").GetComponent<AudioSource>();
            Assert.Equal(("Gush", new Vector3(-3f, 0f, -4f), true), (gush.clip.name, gush.transform.position, gush.isPlaying));
            Assert.Null(Named("Hydrant").GetComponent<Gidrant>());
            float arrow = Named("ArrowSign").GetComponent<MaterialMove>().arrow.mainTextureOffset.y;
            // Reading material gives the renderer its own copy, so the scrolled offset shows there
            // while sharedMaterial at 487 keeps offset 0.
            float shop = Named("ShopSign").GetComponent<MeshRenderer>().material.mainTextureOffset.y;
            Assert.True(arrow > 0f && arrow <= 1f && shop > 0f && shop <= 1f);
            Assert.Equal(0f, Named("ShopSign").GetComponent<MeshRenderer>().sharedMaterial.mainTextureOffset.y);
            // A y angle between 1 and 359 shows that the turning sign has rotated away from its
            // start.
            Assert.InRange(Named("TurningSign").transform.eulerAngles.y, 1f, 359f);

            // Without the extra arguments used at 129, the explosion is expected to start with
            // size 2, speed 10 and lifetime 7.5 after one frame.
            ParticleSystem blast = VisualEffectController.AddExplosion(new DefaultParameters(Vector3.zero, Quaternion.identity)).GetComponent<ParticleSystem>();
            Input.Frame();
            Assert.Equal((2f, 10f, 7.5f), (blast.startSize, blast.startSpeed, blast.startLifetime));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void GenerateMyBoxWritesItsCube()
        {
            string dir = System.IO.Directory.CreateTempSubdirectory().FullName, cwd = System.Environment.CurrentDirectory;
            // GenerateMyBox writes its file to the working directory, so the test points it at a
            // fresh temporary one.
            System.Environment.CurrentDirectory = dir;
            try
            {
                new GameObject("Box").AddComponent<GenerateMyBox>();
                Input.Frame();
                // One frame is enough for the file to be written under the name "AAA_MYBOX.obj".
                string[] lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, "AAA_MYBOX.obj"));
                Assert.Equal("g MyBox ", lines[0]);
                // A cube in OBJ form needs 8 "v" vertex lines and 12 triangular "f" lines, two for
                // each of its 6 sides; face indices start at 1.
                Assert.Equal(8, lines.Count(l => l.StartsWith("v ")));
                Assert.Equal("f 1 2 3", lines.First(l => l.StartsWith("f ")));
                Assert.Equal(12, lines.Count(l => l.StartsWith("f ")));
            }
            finally
            {
                // The working directory is restored before the delete so later tests do not run in
                // a directory that has been removed.
                System.Environment.CurrentDirectory = cwd;
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
