/*
 * Drives the game through the engine host and checks the player in the level and in the tutorial.
 * Level sets the tutorial flag in PlayerPrefs, loads the menu scene and returns the player's
 * CharacterInfo once the menu has moved on. Any prefs a test relies on must be written before
 * Level, because the menu reads the player data during that load. The tests then play with
 * touches, stick pushes and taps, and advance simulated time with Input.Wait. They check the
 * player's state, the HUD widgets, the saved PlayerData and PlayerPrefs, and most finish by
 * requiring that the host logged no errors.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using UserDialogMessage;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 4: the player in the level and the tutorial. </summary>
    public class PlayerTests : GameTest
    {
        /// <summary> The menu loads the player data, then the level (or the tutorial on a first run). </summary>
        CharacterInfo Level(bool tutorial = false)
        {
            // A flag of 0 means the tutorial is not yet done and the menu opens scene 3. A flag of
            // 1 opens scene 2, as the assertion below confirms.
            PlayerPrefs.SetInt("Tutorial", tutorial ? 0 : 1);
            EngineHost.LoadScene(0);
            // The menu needs a little simulated time to read the prefs and switch scenes before
            // the active scene index means anything.
            Input.Wait(0.2f);
            Assert.Equal(tutorial ? 3 : 2, EngineHost.ActiveScene);
            return Player.Info;
        }

        /// <summary>
        /// The true argument lets the search reach inactive children, so the sliders can be read
        /// even while their panel is hidden.
        /// </summary>
        static UIInfoPanel Info => Scenes.GamePanel.GetComponentInChildren<UIInfoPanel>(true);
        /// <summary>
        /// This reads the label text rather than the money value. The label counts toward the value
        /// over a fraction of a second, so right after a change it can still show an older figure.
        /// </summary>
        static string MoneyText => Scenes.GamePanel.GetComponentInChildren<UIBabloBar>(true).moneyLabelText.text;
        static GameObject Dialog => ControllerUserDialogMessage.I.Panel;

        /// <summary> Kills the player and waits for the death dialog: 1.5 s of time slowed to half. </summary>
        void Die(CharacterInfo player)
        {
            // 500 is far above the 100 maximum health. The true flag sends the damage past armour,
            // as the clamping test shows, so this kills at any saved health or armour.
            player.LifeControl.TakeDamage(500, true);
            // Time runs at half speed after death, so the dialog needs about 3 s of waiting. It is
            // still hidden at 2.9 s and shows by 3.1 s.
            Input.Wait(2.9f);
            Assert.False(Dialog.activeSelf);
            Input.Wait(0.2f);
            Assert.True(Dialog.activeSelf);
        }

        [Fact]
        public void BothLevelsStartWithThePlayerAndTheSavedHealthOnTheHud()
        {
            // Prefs hold these values as strings. Out of a maximum of 100, health 60 and armour 30
            // should give slider values of 0.6 and 0.3.
            PlayerPrefs.SetString("PlayerHealth", "60");
            PlayerPrefs.SetString("PlayerArmor", "30");
            PlayerPrefs.SetString("Money", "1234");
            // Both loads run in one method, so the prefs written above apply to the level and to
            // the tutorial alike.
            foreach (bool tutorial in new[] { false, true })
            {
                CharacterInfo player = Level(tutorial);
                Input.Wait(0.5f);
                // The object the scene knows as its player must be the same one that Player.Info
                // returned.
                Assert.Same(Scenes.PlayerObject, player.gameObject);
                Assert.True(player.LifeControl.isLived);
                Assert.Equal(60, player.LifeControl.HP);
                Assert.Equal(0.6f, Info.HealthSlider.value, 3);
                Assert.Equal(0.3f, Info.ArmorSlider.value, 3);
                Assert.Equal("1234", MoneyText);
                Assert.Empty(EngineHost.Errors);
            }
        }

        [Fact]
        public void TheJoystickWalksAndRunsThePlayerRelativeToTheCamera()
        {
            CharacterInfo player = Level();
            Transform rig = FreeLookCam.I.thisTrans;
            // A drag of 150 px to the right turns the camera rig. The heading must land between
            // 10° and 170°, that is, turned to the right. A touch at 0 0 ends the drag.
            Input.Run("touch 150 0");
            Input.Wait(0.5f);
            Input.Run("touch 0 0");
            float heading = rig.eulerAngles.y;
            Assert.InRange(heading, 10f, 170f);

            // A stick push of 0.3 is partial and must give walking, with the Forward animator
            // value at ThirdPC.Walk. The full push of 1 below must give running.
            Input.Run("stick 0 0.3");
            Input.Wait(1f);
            Assert.Equal(MovementType.Walk, player.MoveControl.Info.TypeMove);
            Assert.Equal(ThirdPC.Walk, player.Anim.GetFloat("Forward"));
            Vector3 start = player.TF.position;
            Input.Run("stick 0 1");
            Input.Wait(1f);
            Assert.Equal(ThirdPC.Run, player.Anim.GetFloat("Forward"));
            Vector3 way = player.TF.position - start;
            // One second of running must cover 3 to 4.5 m. The path must point within 5° of the
            // camera heading, so movement follows the camera and not world axes. The rig also
            // follows the player to within 0.5 m.
            Assert.InRange(way.magnitude, 3f, 4.5f);
            Assert.InRange(Vector3.Angle(way, Quaternion.Euler(0f, heading, 0f) * Vector3.forward), 0f, 5f);
            Assert.InRange((rig.position - player.TF.position).magnitude, 0f, 0.5f);

            Input.Run("stick 0 0");
            // After the stick is released, 0.1 s is allowed for the stop. After that the position
            // must not change at all, because the comparison is exact.
            Input.Wait(0.1f);
            Vector3 stop = player.TF.position;
            Input.Wait(0.5f);
            Assert.Equal(MovementType.Idle, player.MoveControl.Info.TypeMove);
            Assert.Equal(stop, player.TF.position);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CrouchTogglesTheColliderHeightAndJumpStandsUp()
        {
            CharacterInfo player = Level();
            // Crouching halves the collider height from 2 to 1 and lowers its centre from 1 to
            // 0.5, which keeps the collider's bottom where it was.
            Input.Tap("CrouchButton");
            Assert.True(player.Anim.GetBool("Crouch"));
            Assert.Equal(1f, player.CLD.height);
            Assert.Equal(0.5f, player.CLD.center.y);
            Input.Tap("CrouchButton");
            Assert.False(player.MoveControl.IsCrouch);
            Assert.Equal(2f, player.CLD.height);

            // A jump from a crouch must clear the crouch and put the collider centre back at 1.
            Input.Tap("CrouchButton");
            Input.Tap("JumpButton");
            Assert.True(player.MoveControl.IsJump);
            Assert.False(player.Anim.GetBool("Crouch"));
            Assert.Equal(1f, player.CLD.center.y);
        }

        [Fact]
        public void DamageTakesArmourFirstIsSavedAndShown()
        {
            // Health is at 100 here. The 50 damage first empties the 30 armour, and only the
            // remaining 20 reaches health, giving 80. The bar scales to 0.8 and stays green.
            PlayerPrefs.SetString("PlayerArmor", "30");
            CharacterInfo player = Level();
            int taken = 0;
            // The handler adds up every damage amount the controller reports. The total of 50, 50
            // and 10 gives 110, so the player's own 5 after the handover is not counted.
            PlayerController.I.ControlHealth.OnTakeDamage += k => taken += k;
            SpriteRenderer bar = player.GetComponent<SliderForUnit>().Foreground.GetComponent<SpriteRenderer>();

            player.LifeControl.TakeDamage(50);
            Assert.Equal(50, taken);
            Assert.Equal(0, GLOBAL_STATIC_INFO.PD.CurrentArmor);
            Assert.Equal(80, GLOBAL_STATIC_INFO.PD.CurrentHealth);
            Assert.Equal(0f, Info.ArmorSlider.value);
            Assert.Equal(0.8f, Info.HealthSlider.value, 3);
            Assert.Equal(0.8f, bar.transform.localScale.x, 3);
            Assert.Equal(Color.green, bar.color);
            Assert.True(WalkLifeController.I.VisualDamagePanel.activeSelf);
            // The red damage overlay disappears within 0.3 s of the hit.
            Input.Wait(0.3f);
            Assert.False(WalkLifeController.I.VisualDamagePanel.activeSelf);

            // With no armour left, the whole 50 comes off health: 80 − 50 = 30. At that level the
            // bar has turned red.
            player.LifeControl.TakeDamage(50);
            Assert.Equal(30, GLOBAL_STATIC_INFO.PD.CurrentHealth);
            Assert.Equal(Color.red, bar.color);

            // Another health set in play takes over with the saved health: its damage is saved and counted.
            Healther other = Scenes.Thug.LifeControl;
            // The new health set takes over the saved health of 30. From now on only its damage
            // reaches the saved value: 30 − 10 = 20. The old player's 5 damage changes nothing.
            PlayerController.I.ControlHealth.SetPlayerHealth(other);
            Assert.Equal(30, other.HP);
            other.TakeDamage(10);
            player.LifeControl.TakeDamage(5);
            Assert.Equal(20, GLOBAL_STATIC_INFO.PD.CurrentHealth);
            Assert.Equal(110, taken);
        }

        [Fact]
        public void DeathThenContinueShowsAnAdAndRespawnsAtTheRespawnPlace()
        {
            CharacterInfo player = Level();
            // The number of ads shown so far is recorded, so that Skip can isolate the ads shown
            // during this method.
            int deaths = 0, respawns = 0, ads = GenAdvert.I.Shown.Count;
            GlobalEventInGame.PlayerIsDeath += () => deaths++;
            GlobalEventInGame.PlayerRespawn += () => respawns++;
            // A single death raises the global event once, halves time, shows the damage overlay,
            // makes the body kinematic, disables its collider, starts the fall-back animation and
            // drops exactly one money pickup.
            player.LifeControl.TakeDamage(500, true);
            Assert.Equal(1, deaths);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.True(WalkLifeController.I.VisualDamagePanel.activeSelf);
            Assert.True(player.RB.isKinematic);
            Assert.False(player.CLD.enabled);
            Assert.Equal(1, player.Anim.GetInteger("FallBack"));
            Assert.Single(EngineHost.Objects(), o => o.name == "Money(Clone)");
            // Together the two waits make 3.1 s, long enough for the death dialog. Time is back at
            // full speed by then.
            Input.Wait(2.9f);
            Input.Wait(0.2f);
            Assert.Equal(1f, Time.timeScale);
            // Show writes the visible UI into Output, which is where the dialog text is checked.
            Input.Show();
            Assert.Contains("DialogText: You are dead", Output.ToString());

            // Accept means continue. It shows exactly one rewarded ad, closes the dialog and fades
            // to black. After 1.1 s the player is back within 0.1 m of the respawn place with 100
            // HP, working physics, layer 0 and the pose reset.
            Input.Run("tap AcceptButton");
            Assert.Equal("rewarded:1", GenAdvert.I.Shown.Skip(ads).Single());
            Assert.False(Dialog.activeSelf);
            Assert.True(ControllerScreenBlack.Instance.Image.enabled);
            Input.Wait(1.1f);
            Assert.Equal(1, respawns);
            Assert.InRange((Scenes.PlayerRespawnPlace.position - player.TF.position).magnitude, 0f, 0.1f);
            Assert.Equal(100, player.LifeControl.HP);
            Assert.True(player.CLD.enabled && !player.RB.isKinematic);
            Assert.Equal(0, player.GO.layer);
            Assert.Equal(0, player.Anim.GetInteger("FallBack"));
            Assert.False(WalkLifeController.I.VisualDamagePanel.activeSelf);
            // The black screen clears within about a further 1.1 s after the respawn.
            Input.Wait(1.1f);
            Assert.False(ControllerScreenBlack.Instance.Image.enabled);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void RestartCosts200AndTheMoneyCounterRunsDown()
        {
            PlayerPrefs.SetString("Money", "1000");
            CharacterInfo player = Level();
            int ads = GenAdvert.I.Shown.Count;
            Die(player);
            // Cancel means restart, which costs 200 and shows no ad: 1000 − 200 = 800. At 1.05 s
            // the label has counted down only to 900, and it reaches 800 by 1.25 s.
            Input.Run("tap CancelButton");
            Input.Wait(1.05f);
            Assert.InRange((Scenes.PlayerRespawnPlace.position - player.TF.position).magnitude, 0f, 0.1f);
            Assert.Equal(800, GLOBAL_STATIC_INFO.PD.Money);
            Assert.Equal("900", MoneyText);
            Input.Wait(0.2f);
            Assert.Equal("800", MoneyText);
            Assert.Equal(ads, GenAdvert.I.Shown.Count);
            // After 10 s of simulated play the new money amount is in PlayerPrefs.
            Input.Wait(10f);
            Assert.Equal("800", PlayerPrefs.GetString("Money"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheMoneyCounterHiddenHalfwayCountsOnWhenShownAndStartsNothingWhileHidden()
        {
            Level();
            GameObject bar = Scenes.GamePanel.GetComponentInChildren<UIBabloBar>(true).gameObject;
            // The label lags behind the value, so right after the 3000 is added it still shows its
            // earlier figure.
            PlayerController.I.ControlMoney.Money += 3000;
            Assert.Equal("1000", MoneyText);
            // Error output is redirected while the bar is switched on and off and money changes
            // with the bar hidden. Unity logs an error mentioning "inactive" when a coroutine is
            // started on an inactive object, and none may appear here.
            var log = new System.IO.StringWriter();
            System.IO.TextWriter stderr = System.Console.Error;
            System.Console.SetError(log);
            bar.SetActive(false);
            bar.SetActive(true);
            bar.SetActive(false);
            PlayerController.I.ControlMoney.Money += 500;
            // The real error stream is put back before the assertion runs.
            System.Console.SetError(stderr);
            Assert.DoesNotContain("inactive", log.ToString());
            // Once the bar is shown again, its label must reach 3500 within 0.5 s. That figure
            // includes the 500 added while the bar was hidden.
            bar.SetActive(true);
            Input.Wait(0.5f);
            Assert.Equal("3500", MoneyText);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void PacksFillHealthOrArmourOnlyWhenAliveAndBelowTheMaximum()
        {
            PlayerPrefs.SetString("PlayerHealth", "40");
            // The pack counts are saved close to int.MaxValue. The assertions below fix what the
            // in-game counters and the saved string become when starting from there.
            PlayerPrefs.SetString("HealthPackage", (int.MaxValue - 2).ToString());
            PlayerPrefs.SetString("ArmorPackage", (int.MaxValue - 1).ToString());
            CharacterInfo player = Level();
            // One pack raises health from 40 to 100. A second tap at full health uses no pack.
            Input.Tap("HealthPackButton");
            Assert.Equal(100, player.LifeControl.HP);
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CountHealthPackage);
            Input.Tap("HealthPackButton");
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CountHealthPackage);

            // The first tap fills armour from 0 to 100 and uses the last armour pack. The second
            // tap, at full armour, changes nothing.
            Input.Tap("ArmorPackButton");
            Input.Tap("ArmorPackButton");
            Assert.Equal(100, player.LifeControl.ARMOR);
            Assert.Equal(1f, Info.ArmorSlider.value);
            Assert.Equal(0, GLOBAL_STATIC_INFO.PD.CountArmorPackage);
            // The 60 damage comes entirely off armour, leaving 40. With no armour packs left, the
            // tap adds nothing.
            player.LifeControl.TakeDamage(60);
            Input.Tap("ArmorPackButton");
            Assert.Equal(40, player.LifeControl.ARMOR);

            // A health pack cannot revive a dead player: HP stays at 0 and the pack count is
            // unchanged.
            player.LifeControl.TakeDamage(500, true);
            Input.Tap("HealthPackButton");
            Assert.Equal(0, player.LifeControl.HP);
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CountHealthPackage);
            Input.Wait(10f);
            Assert.Equal((int.MaxValue - 1).ToString(), PlayerPrefs.GetString("HealthPackage"));
        }

        [Fact]
        public void TheTouchPadGivesTheDragInItsStyleAndTurnsTheCamera()
        {
            Level();
            ManualTouch pad = ManualTouch.I;
            int starts = 0, ends = 0;
            pad.StartTouch += () => starts++;
            pad.EndTouch += () => ends++;
            // A drag gives a motion point equal to the drag in pixels divided by 160, so 80 and
            // −40 become 0.5 and −0.25. In this style the point stays the same while the finger
            // does not move.
            Input.Run("touch 80 -40");
            Assert.Equal(new Vector2(0.5f, -0.25f), pad.PublicMotionPoint);
            Input.Frame();
            Assert.Equal(new Vector2(0.5f, -0.25f), pad.PublicMotionPoint);
            // Lifting the finger resets the point to zero and raises exactly one start event and
            // one end event.
            Input.Run("touch 0 0");
            Assert.Equal(Vector2.zero, pad.PublicMotionPoint);
            Assert.Equal(1, starts);
            Assert.Equal(1, ends);

            // In Swipe style the motion lasts only for the frame in which the finger moves, and
            // the next frame reads zero. After ChangeTouchArea(1) exactly one TouchPad object is
            // active.
            pad.ChangeControlStyle(ManualTouch.ControlStyle.Swipe);
            pad.ChangeTouchArea(1);
            Assert.Single(EngineHost.Objects(), o => o.name == "TouchPad" && o.activeInHierarchy);
            Input.Run("touch 80 0");
            Assert.Equal(new Vector2(0.5f, 0f), pad.PublicMotionPoint);
            Input.Frame();
            Assert.Equal(Vector2.zero, pad.PublicMotionPoint);
            Input.Run("touch 0 0");

            // In a fixed direction the camera keeps its heading whatever the pad does.
            FreeLookCam.I.thisTrans.rotation = Quaternion.Euler(0f, 30f, 0f);
            FreeLookCam.I.SetMode(CameraState.FixedDirection);
            pad.ChangeControlStyle(ManualTouch.ControlStyle.Relative);
            // The drag is still held when the mode changes to HANDLE. Within 0.5 s it turns the
            // heading from 30° to somewhere between 45° and 60°.
            Input.Run("touch 80 0");
            Input.Wait(0.5f);
            Assert.Equal(30f, FreeLookCam.I.thisTrans.eulerAngles.y, 3);
            FreeLookCam.I.SetMode(CameraState.HANDLE);
            Input.Wait(0.5f);
            Assert.InRange(FreeLookCam.I.thisTrans.eulerAngles.y, 45f, 60f);
        }

        [Fact]
        public void APadOfOneAreaFollowsItsOwnFingerWhenAnEarlierFingerLifts()
        {
            GameObject pad = new GameObject("TouchControl");
            // Here the pad is built by hand instead of taken from the scene: a UI child carrying a
            // TouchArea and an Image under an object that holds a ManualTouch.
            TouchArea area = Scenes.UiAt(pad, "TouchPad", 0f, 0f, 100f).AddComponent<TouchArea>();
            area.Image = area.gameObject.AddComponent<Image>();
            ManualTouch touch = pad.AddComponent<ManualTouch>();
            Vector2 down = area.transform.position;
            // Finger 0 holds elsewhere; finger 1 goes down on the pad and drags 80 px right.
            EngineHost.SetTouch(0, new Vector2(5f, 5f), true);
            EngineHost.SetTouch(1, down, true);
            area.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { pointerId = 1, position = down });
            EngineHost.SetTouch(1, down + new Vector2(80f, 0f), true);
            Input.Frame();
            Assert.Equal(new Vector2(0.5f, 0f), touch.PublicMotionPoint);
            // When finger 0 lifts, the pad must keep reading finger 1 by its pointer id. The
            // motion stays at 80 / 160 = 0.5 over the next two frames.
            EngineHost.SetTouch(0, new Vector2(5f, 5f), false);
            Input.Frame();
            Input.Frame();
            Assert.Equal(new Vector2(0.5f, 0f), touch.PublicMotionPoint);
            touch.ChangeControlStyle(ManualTouch.ControlStyle.Swipe);
        }

        [Fact]
        public void TheScreenFadesToBlackBackOrBothAndCallsBackAtTheEnd()
        {
            Level();
            ControllerScreenBlack black = ControllerScreenBlack.Instance;
            int calls = 0;
            // The second call replaces the first fade. At 0.95 s the screen is almost fully black.
            // By 2.05 s only the callback of ShowAndHide has run, adding 1, while the +10 callback
            // of Show never ran, and the image is off.
            black.ShowAndHide(2f, () => calls++);
            black.Show(1f, () => calls += 10);
            Input.Wait(0.95f);
            Assert.InRange(black.Image.color.a, 0.9f, 1f);
            Input.Wait(1.1f);
            Assert.Equal(1, calls);
            Assert.False(black.Image.enabled);

            black.Show(1f, () => calls++);
            Input.Wait(0.5f);
            Assert.InRange(black.Image.color.a, 0.4f, 0.6f);
            // Hide, started halfway through a fade in with true passed, runs the pending Show
            // callback at once, bringing the count to 2. Its own callback runs when its fade ends,
            // bringing it to 3.
            black.Hide(1f, () => calls++, true);
            Assert.Equal(2, calls);
            Input.Wait(1.1f);
            Assert.Equal(3, calls);
            Assert.False(black.Image.enabled);

            // A zero-length fade finishes at once: the callback runs, and the image is enabled and
            // fully opaque.
            black.Show(0f, () => calls++);
            Assert.Equal(4, calls);
            Assert.True(black.Image.enabled);
            Assert.Equal(1f, black.Image.color.a);
        }

        [Fact]
        public void HealthIsClampedAndDeathAndResurrectionAreRaisedOnce()
        {
            CharacterInfo player = Level();
            Healther h = player.LifeControl;
            int deaths = 0, respawns = 0, global = 0;
            h.OnDeath += go => deaths++;
            h.OnResurrection += () => respawns++;
            System.Action<InfoAboutDeathUnit> onGlobal = info => global += info.Victim == player.GO ? 1 : 0;
            Healther.GlobalOnDeath += onGlobal;
            // HP is clamped to 100 and armour to 0. With true passed, damage skips armour: 100 −
            // 30 = 70, and armour stays at 20.
            h.HP = 500;
            h.ARMOR = -5;
            Assert.Equal(100, h.HP);
            Assert.Equal(0, h.ARMOR);
            h.ARMOR = 20;
            h.TakeDamage(30, true);
            Assert.Equal(70, h.HP);
            Assert.Equal(20, h.ARMOR);

            // Damage is fully blocked both by isInvulnerable and by Immortal.
            h.isInvulnerable = true;
            h.TakeDamage(30);
            h.isInvulnerable = false;
            h.Immortal = true;
            h.TakeDamage(300);
            h.Immortal = false;
            Assert.Equal(70, h.HP);
            Assert.Equal(20, h.ARMOR);

            // The 200 damage kills. The 10 damage after it and the HP = 0 assignment raise neither
            // OnDeath nor GlobalOnDeath again. The global handler is removed before its count is
            // checked.
            h.TakeDamage(200);
            h.TakeDamage(10);
            h.HP = 0;
            Assert.Equal(1, deaths);
            Healther.GlobalOnDeath -= onGlobal;
            Assert.Equal(1, global);
            Assert.Equal(0, GLOBAL_STATIC_INFO.PD.CurrentHealth);
            // Setting health and armour on a dead unit resurrects it with 100 HP and raises
            // OnResurrection once.
            h.Set_Health_Armor(0, 10);
            Assert.Equal(100, h.HP);
            Assert.Equal(1, respawns);
        }

        [Fact]
        public void RespawnUsesTheDefaultsUnlessOverridden()
        {
            CharacterInfo player = Level();
            int pre = 0, restart = 0;
            // With only a pre-respawn action set, death runs that action once by 3.2 s, and the
            // death dialog does not appear.
            WalkLifeController.I.SetManualRespawnActions(() => pre++);
            player.LifeControl.TakeDamage(500, true);
            Input.Wait(3.2f);
            Assert.Equal(1, pre);
            Assert.False(Dialog.activeSelf);

            // Only the pre-respawn action given: the dialog's restart is the default one, at the default place.
            WalkLifeController.I.SetManualRespawnActions(null, () => restart++);
            WalkLifeController.I.RespawnAction();
            Assert.True(player.LifeControl.isLived);
            Assert.Equal(1f, Time.timeScale);
            Die(player);
            // Cancel runs the custom restart once. That restart neither moves nor revives the
            // player, so 1.1 s later the player is still dead and away from the respawn place.
            Input.Run("tap CancelButton");
            Assert.Equal(1, restart);
            Input.Wait(1.1f);
            Assert.NotEqual(Scenes.PlayerRespawnPlace.position, player.TF.position);
            Assert.False(player.LifeControl.isLived);
        }

        [Fact]
        public void TheAIWalksThePlayerToATargetWhileTheJoystickIsOff()
        {
            CharacterInfo player = Level();
            int reached = 0;
            player.AI.WasReachedTarget += () => reached++;
            // Under AI control the held stick is ignored. The AI runs to the target in under 2 s,
            // raises WasReachedTarget once, stops within 0.6 m of it and ends idle.
            PlayerController.I.SetAIControl();
            player.AI.TypeMove = MovementType.Run;
            player.AI.SetTarget(new Vector3(-4f, 0f, 3f));
            Input.Run("stick 1 0");
            Input.Wait(2f);
            Assert.Equal(1, reached);
            Assert.InRange((player.TF.position - new Vector3(-4f, 0f, 3f)).magnitude, 0f, 0.6f);
            Assert.Equal(MovementType.Idle, player.MoveControl.Info.TypeMove);

            // Back under user control, the stick push to the right, still held, takes over at
            // once. The player runs more than 1 m in the +x direction within a second.
            PlayerController.I.SetUserControl();
            Vector3 at = player.TF.position;
            Input.Wait(1f);
            Assert.Equal(MovementType.Run, player.MoveControl.Info.TypeMove);
            Assert.True(player.TF.position.x > at.x + 1f);

            // Control given to another character: the first one's AI no longer takes it away.
            CharacterInfo other = Scenes.Thug;
            other.AI.Active(false);
            PlayerController.I.MoveControl.SetTarget(other);
            player.AI.Active(true);
            Input.Wait(0.5f);
            Assert.Equal(MovementType.Run, other.MoveControl.Info.TypeMove);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void DialogsCallTheirActionsAndClose()
        {
            Level();
            string said = "";
            // When isAccept is true, the Cancel button is drawn red.
            var ui = new UserDialogMessageUIParams { main = "Take the bonus?", accept = "Yes", cancel = "No", isAccept = true, mainSprite = new Sprite() };
            ControllerUserDialogMessage.I.SetUserDialogMessage(new UserDialogMessageControllerParams
            {
                UIParams = ui, OnAccept = () => said += "yes", OnCancel = () => said += "no"
            });
            Input.Show();
            Assert.Contains("DialogText: Take the bonus?", Output.ToString());
            Assert.Equal(Color.red, ControllerUserDialogMessage.I.CancelButton.image.color);
            Input.Run("tap AcceptButton");
            Assert.Equal("yes", said);
            Assert.False(Dialog.activeSelf);

            ui.isAccept = false;
            // This dialog has no accept action, so tapping Accept adds nothing. Only Cancel's "no"
            // is added.
            ControllerUserDialogMessage.I.SetUserDialogMessage(new UserDialogMessageControllerParams { UIParams = ui, OnCancel = () => said += "no" });
            Input.Run("tap AcceptButton");
            Input.Run("tap CancelButton");
            Assert.Equal("yesno", said);

            ControllerUserDialogMessage.I.OnMissionFail(() => said += "+continue", () => said += "+restart");
            Assert.Equal("Mission failed", ControllerUserDialogMessage.I.MainText.text);
            Assert.Equal("Continue", ControllerUserDialogMessage.I.AcceptText.text);
            // In the mission-fail dialog, Cancel runs the second action, which is the restart.
            Input.Run("tap CancelButton");
            Assert.Equal("yesno+restart", said);
        }

        [Fact]
        public void HudButtonsReportPressAndReleaseAndPausePausesTime()
        {
            CharacterInfo player = Level();
            string presses = "";
            UIGamePanel.I.ClickButtonAttack += s => presses += s ? "down " : "up ";
            // A tap reports a press and then a release.
            Input.Tap("AttackButton");
            Assert.Equal("down up ", presses);
            // With fists the attack button is the melee one: the kick pose holds half a second.
            Assert.True(player.Anim.GetBool("KickHand"));
            Input.Wait(0.6f);
            Assert.False(player.Anim.GetBool("KickHand"));

            UIPointerDownUpElements button = UIGamePanel.I.AttackButton.Button;
            Image image = button.Elements[0].Image;
            Sprite off = new Sprite(), on = new Sprite();
            // The pressed sprite shows while the pointer is down, and the normal sprite returns on
            // release.
            button.SetSprites(0, off, on);
            button.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { pointerEnter = image.gameObject });
            Assert.Same(on, image.sprite);
            button.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
            Assert.Same(off, image.sprite);
            button.ActiveClickable(Clickables.TargetView, false);
            Input.Tap("AttackButton");
            button.ActiveClickable(0, true);
            button.ShowVisual(0, false);
            Input.Tap("AttackButton");
            // Across the two taps made while the button's clickable and visual flags were changed,
            // exactly one more press and release was reported.
            Assert.Equal("down up down up ", presses);
            button.ShowVisual(0, true);
            Input.Run("press AttackButton down");
            // Disabling the panel while the button is held down reports the release.
            Scenes.GamePanel.SetActive(false);
            Assert.Equal("down up down up down up ", presses);
            Scenes.GamePanel.SetActive(true);

            int pauses = 0;
            // Pausing raises the panel's activity event with true and resuming raises it with
            // false, which adds up to 1 + 10 = 11.
            UIPausePanel.I.Activity += (id, state) => pauses += state ? 1 : 10;
            Input.Tap("PauseButton");
            Assert.Equal(0f, Time.timeScale);
            Input.Tap("ResumeButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(11, pauses);

            // While the joystick is hidden, a stick command only writes "no active joystick" to
            // Output. Once it is shown, PublicMotion equals the push.
            JoyMobile.I.Hide();
            Input.Run("stick 1 0");
            Assert.Contains("no active joystick", Output.ToString());
            JoyMobile.I.Show();
            Input.Run("stick 0 1");
            Assert.True(JoyMobile.I.IsJoyStick);
            Assert.Equal(new Vector2(0f, 1f), JoyMobile.I.PublicMotion);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheMoneyPopupRisesUnderTheHudAndGoes()
        {
            Level();
            var view = (GameObject)Object.Instantiate(GlobalPrefabInfo.Get("TakenMoneyView"), new Vector3(640f, 200f, 0f), Quaternion.identity);
            view.GetComponent<UIMoneyTake>().Set("50", true);
            Input.Frame();
            // One frame after being spawned, the popup is parented to the HUD and reads "+50". It
            // rises 150 to 200 px in a second.
            Assert.Same(Scenes.Hud.transform, view.transform.parent);
            Assert.Equal("+50", view.GetComponentInChildren<Text>().text);
            float y = view.transform.position.y;
            Input.Wait(1f);
            Assert.InRange(view.transform.position.y, y + 150f, y + 200f);
            Input.Wait(1.1f);
            // Unity's == operator reports a destroyed object as null, so the popup has removed
            // itself within 2.1 s.
            Assert.True(view == null);

            PlayerController.I.ControlMoney.Money += 2345;
            // The stored money changes immediately, while the label takes up to 0.25 s to catch
            // up.
            Assert.Equal(2345, GLOBAL_STATIC_INFO.PD.Money);
            Assert.Equal("1000", MoneyText);
            Input.Wait(0.25f);
            Assert.Equal("2345", MoneyText);
        }
    }
}
