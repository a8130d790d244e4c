/*
 * Runs the game's combat through the scene host. Most tests call Level, which marks the tutorial
 * done, saves a rounds string and loads the level from the menu. They then act through named input
 * commands (taps, presses, slides, the stick) and timed waits, and check the weapon in hand, the
 * rounds labels, health, HUD sprites and police stars. Two tests build a PropertiesWeapon or a
 * PoliceController alone and drive them directly. Each test that runs the level ends by asserting
 * that the host recorded no errors.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 5: weapons, shooting, melee, the sniper scope, rockets, police stars, drops. </summary>
    public class CombatTests : GameTest
    {
        /// <summary> The level, loaded from the menu, with the player's rounds saved as given. </summary>
        CharacterInfo Level(string ammo = "0=34|2=16|3=60|4=10")
        {
            // These are stored before the load so the level starts past the tutorial with these
            // rounds. The first test reads the default string back as GLOCK 17/34 (key 0), SHOTGUN
            // 8/16 (key 2), M4 30/60 (key 3) and CARABIN 5/10 (key 4).
            PlayerPrefs.SetInt("Tutorial", 1);
            PlayerPrefs.SetString("CountAmmoWeapons", ammo);
            // Scene 0 is loaded, and 0.2 s later the active scene must be 2, so the menu has to
            // pass on to the level by itself within that time.
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            return Player.Info;
        }

        /// <summary>
        /// First throws if no object in the host's list has that name, active or not; an object
        /// without an Image gives null, so the later .sprite read throws instead.
        /// </summary>
        static Image Element(string name) => EngineHost.Objects().First(go => go.name == name).GetComponent<Image>();

        [Fact]
        public void TheWeaponButtonsCycleTheGunsAndFistsAndShowTheWeaponAndItsRounds()
        {
            CharacterInfo player = Level();
            ChooseWeaponController choose = ChooseWeaponController.Instance;
            Text ammo = choose.UIPanelInGame.LabelCountAmmoInGame;
            ButtonAttack attack = choose.AttackButton;
            Assert.Equal(WeaponsSubTypes.FISTS, player.WeaponControl.CurrentTypeWeapon);
            Assert.False(ammo.enabled);
            Assert.Same(attack.HandsOff, Element("AttackButton").sprite);

            var seen = new System.Collections.Generic.List<string>();
            // Five taps take the cycle through the four guns and back to the fists. Each step
            // records the type and the label, or a dash while the label is hidden, and checks that
            // the icon is the sprite at the weapon's enum value.
            for (int i = 0; i < 5; i++)
            {
                Input.Run("tap NextWeapon");
                seen.Add(player.WeaponControl.CurrentTypeWeapon + " " + (ammo.enabled ? ammo.text : "-"));
                Assert.Same(choose.UIPanelInGame.WeaponSprites[(int)player.WeaponControl.CurrentTypeWeapon], Element("CurrentWeapon").sprite);
            }
            // Each label is the rounds in the cage over the rounds in all: the shotgun's 16 saved
            // rounds show as a full cage of 8 out of 16.
            Assert.Equal(new[] { "SHOTGUN 8/16", "M4 30/60", "CARABIN 5/10", "GLOCK 17/34", "FISTS -" }, seen);
            // From the fists one step back is the glock, the last gun in the cycle, and the attack
            // button turns to its shooting sprite.
            Input.Run("tap PrevWeapon");
            Assert.Equal(WeaponsSubTypes.GLOCK, player.WeaponControl.CurrentTypeWeapon);
            Assert.Same(attack.ShootOff, Element("AttackButton").sprite);

            // The attack button shoots with a gun and fights with the fists.
            Input.Run("tap AttackButton");
            // A tap fires one round: 17/34 becomes 16/33, so the cage and the total each drop by
            // one.
            Assert.Equal("16/33", ammo.text);
            // From the glock, the next weapon is the fists. Holding the button starts fight mode,
            // and the label keeps its last text.
            Input.Run("tap NextWeapon");
            Input.Run("press AttackButton down");
            Assert.True(player.DamagerControl.FightMode);
            Assert.Equal("16/33", ammo.text);
            Input.Run("press AttackButton up");
            // Fight mode has to end within 0.6 s of the release.
            Input.Wait(0.6f);
            Assert.False(player.DamagerControl.FightMode);

            // The weapons panel takes a weapon by its button and shows its rounds.
            Input.Run("tap CurrentWeapon");
            // Opening the weapons panel pauses the game at time scale 0; closing it has to bring
            // back 1.
            Assert.Equal(0f, Time.timeScale);
            // The Weapon3 button gives the M4, which is second in the tap cycle, so panel numbers
            // do not follow that order.
            Input.Run("tap Weapon3");
            Assert.Equal(WeaponsSubTypes.M4, player.WeaponControl.CurrentTypeWeapon);
            Assert.Equal("30/60", choose.UIPanelInPause.LabelCountAmmo.text);
            Input.Run("tap CloseWeapons");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("30/60", ammo.text);

            // A weapon swapped in with a gun in hand takes the attack button: its pistol fires.
            Weapon other = Scenes.Passerby.WeaponControl;
            // A freshly initialised glock reads 17/34. After the swap, ViewCountAmmo reads the
            // passer-by's pistol, not the player's 16/33.
            var pistol = new PropertiesWeapon { Type = WeaponsKinds.PISTOL, SubType = WeaponsSubTypes.GLOCK };
            pistol.Init();
            other.data.CurrentWeapons.Add(pistol);
            other.data.AvailableWeapons.Add(pistol);
            other.CurrentTypeWeapon = WeaponsSubTypes.GLOCK;
            PlayerController.I.ControlWeapon.SetWeapon(other, Scenes.Passerby.DamagerControl);
            Assert.Equal("17/34", PlayerController.I.ControlWeapon.ViewCountAmmo(WeaponsKinds.PISTOL));
            Input.Run("tap AttackButton");
            Assert.Equal("16/33", PlayerController.I.ControlWeapon.ViewCountAmmo(WeaponsKinds.PISTOL));
            // Swapped back in with its fists already in hand, the player's own weapon fights.
            player.WeaponControl.ChooseWeapon(WeaponsSubTypes.FISTS);
            PlayerController.I.ControlWeapon.SetWeapon(player.WeaponControl, player.DamagerControl);
            Input.Run("press AttackButton down");
            Assert.True(player.DamagerControl.FightMode);
            Input.Run("press AttackButton up");
            Assert.Empty(EngineHost.Errors);
        }
        [Fact]
        public void HoldingAttackShootsTheTargetAndAKillRaisesTheStars()
        {
            // The seed is fixed so that the engine's random numbers, and with them this fight,
            // repeat on every run.
            Random.InitState(5);
            CharacterInfo player = Level();
            Healther victim = Scenes.Passerby.LifeControl;
            Text ammo = ChooseWeaponController.Instance.UIPanelInGame.LabelCountAmmoInGame;
            // One step back from the fists is the glock.
            Input.Run("tap PrevWeapon");
            Input.Run("press AttackButton down");
            // The nearest is the passer-by; a pistol round takes 15, one each 0.5 s.
            Assert.Same(Scenes.Passerby.transform, PlayerCrosshair.Instance.TARGET);
            Input.Wait(0.1f);
            // After 0.1 s one round has hit: 100 - 15 = 85 HP, and the enemy health slider shows
            // 85 / 100 = 0.85, checked to three places.
            Assert.Equal(85, victim.HP);
            Assert.Equal(0.85f, EnemyHealthController.Instance.HealthSlider.value, 3);
            Assert.Equal("16/33", ammo.text);
            // Single also fails unless exactly one active Hit2 clone exists. It is the effect
            // placed at the victim, unlike the Hit1 clone that the car test expects.
            GameObject effect = EngineHost.Objects().Single(g => g.name == "Hit2(Clone)" && g.activeSelf);
            Assert.InRange((effect.transform.position - victim.transform.position).magnitude, 0f, 2f);

            // The kill (7 rounds) adds 15 crime to the shots' 3 each: three stars; the bandit is next.
            Input.Wait(3.4f);
            Assert.False(victim.isLived);
            Assert.Equal(3, PoliceController.Instance.Stars);
            // HUD stars 1 to 5 in order: the first three show the on sprite.
            Assert.Equal(new[] { "StarOn", "StarOn", "StarOn", "StarOff", "StarOff" },
                         Enumerable.Range(1, 5).Select(i => Element("Star" + i).sprite.name));
            Assert.Same(Scenes.Bandit.transform, PlayerCrosshair.Instance.TARGET);

            // The bandit shoots back until it dies; the cage's last round starts the reload.
            Input.Wait(5.5f);
            Assert.False(Scenes.Bandit.LifeControl.isLived);
            Assert.InRange(player.LifeControl.HP, 1, 99);
            // 34 - 17 = 17 rounds have been fired, the whole first cage. Its last round started
            // the reload from the 17 left, so the label reads 17/17.
            Assert.Equal("17/17", ammo.text);
            Input.Run("press AttackButton up");
            GLOBAL_STATIC_INFO.SavePlayerData();
            // Saving writes the glock's 17 back under key 0, first in the string.
            Assert.StartsWith("0=17|", PlayerPrefs.GetString("CountAmmoWeapons"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ABulletOnACarPlaysTheMetalHit()
        {
            CharacterInfo player = Level();
            // A car between the shot's start and the target.
            CarInfo car = Object.FindObjectsOfType<CarInfo>().First();
            // The car is put halfway between a point 5 ahead of the player and the passer-by, so
            // it lies on the line of the shot.
            Vector3 origin = player.TF.position + player.TF.forward * 5f, target = Scenes.Passerby.TF.position;
            car.TF.position = (origin + target) / 2f;
            Input.Run("tap PrevWeapon");
            Input.Run("tap AttackButton");
            // Exactly one active Hit1 clone, the metal hit, shows that the bullet struck the car.
            Assert.Single(EngineHost.Objects(), g => g.name == "Hit1(Clone)" && g.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void WithoutPoliceAndHitEffectsAShotgunStillKills()
        {
            Level();
            // The police instance is cleared and the hit-effect pool destroyed, so shooting and
            // killing have to work with both gone and log no error.
            PoliceController.Instance = null;
            Object.Destroy(BulletHitPoolController.I.gameObject);
            // One step forward from the fists is the shotgun.
            Input.Run("tap NextWeapon");
            Input.Run("press AttackButton down");
            Input.Wait(3f);
            Assert.False(Scenes.Passerby.LifeControl.isLived);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void FistsHitTheEnemyWithinReach()
        {
            CharacterInfo player = Level();
            Healther thug = Scenes.Thug.LifeControl;
            Scenes.Thug.transform.position = new Vector3(1f, 0f, 0.8f);
            Input.Run("press AttackButton down");
            Input.Wait(0.1f);
            // The player turned to the thug beside it, and the fist hit once.
            Assert.InRange(Vector3.Angle(player.TF.forward, thug.transform.position - player.TF.position), 0f, 1f);
            // One punch takes 10. A further second with the button still held adds no hit, so a
            // held press strikes once.
            Assert.Equal(90, thug.HP);
            Input.Wait(1f);
            Assert.Equal(90, thug.HP);
            Input.Run("press AttackButton up");
            Input.Wait(0.6f);
            Input.Run("tap AttackButton");
            Input.Wait(0.1f);
            // After the release and 0.6 s, a fresh tap strikes again: 90 - 10 = 80. The passer-by,
            // out of reach, keeps 100.
            Assert.Equal(80, thug.HP);
            Assert.Equal(100, Scenes.Passerby.LifeControl.HP);

            // A limb's own collider in reach, the body and health on the thug out of reach, is hit too.
            Input.Wait(0.6f);
            var arm = new GameObject("Arm") { tag = "AI" };
            arm.AddComponent<BoxCollider>();
            arm.transform.SetParent(Scenes.Thug.transform, false);
            Scenes.Thug.transform.position = new Vector3(3f, 0f, 0f);
            // The arm is placed after the thug is moved, because moving the parent would carry the
            // arm with it. The thug ends 3 away and the arm 1 to the right, so the player turns
            // right toward the arm and the hit lands on the thug's health: 80 - 10 = 70.
            arm.transform.position = new Vector3(1f, 0.8f, 0f);
            Input.Run("press AttackButton down");
            Input.Wait(0.1f);
            Assert.InRange(Vector3.Angle(player.TF.forward, Vector3.right), 0f, 1f);
            Assert.Equal(70, thug.HP);
            Input.Run("press AttackButton up");
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ABanditKilledInAFistFightPutsItsFistsAwayAndTurnsToNoOneInReach()
        {
            CharacterInfo player = Level();
            CharacterInfo thug = Scenes.Thug;
            Collider fist = thug.GetComponentInChildren<Fist>().GetComponent<Collider>();
            thug.TF.position = new Vector3(0f, 0f, 1.2f);
            // The thug is set to fight the player from 1.2 away. Within 0.1 s its fight mode is on
            // and its fist collider is enabled.
            thug.GetComponent<BanditCtrl>().AttackBand(player.TF, false);
            Input.Wait(0.1f);
            Assert.True(thug.DamagerControl.FightMode && fist.enabled);

            // Killed with a passer-by in its reach.
            Scenes.Passerby.TF.position = thug.TF.position + Vector3.right;
            Quaternion facing = thug.TF.rotation;
            thug.LifeControl.TakeDamage(1000, true);
            Input.Wait(1f);
            Assert.False(thug.DamagerControl.FightMode);
            Assert.False(fist.enabled);
            // The passer-by one unit to its right stays unfaced: the dead thug keeps the rotation
            // it had, with fight mode off and the fist collider disabled.
            Assert.Equal(facing, thug.TF.rotation);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheAimButtonOpensTheSniperScopeAndTheSliderZooms()
        {
            Level();
            SniperRifleControl sniper = Object.FindObjectOfType<SniperRifleControl>();
            GameObject scopeUi = sniper.SniperRifleUI.gameObject;
            Camera main = FreeLookCam.I.cam;
            Assert.False(sniper.enabled);
            Assert.False(scopeUi.activeSelf);
            // With no rifle in hand the aim button opens nothing.
            Input.Run("tap AimButton");
            // Two aim taps with the fists in hand leave the main camera on and the scope camera
            // off.
            Input.Run("tap AimButton");
            Assert.True(main.enabled);
            Assert.False(sniper.FirstCamera.enabled);
            // Three steps from the fists are shotgun, M4 and carabin. Holding the rifle puts the
            // scope control in its On state before any aiming.
            for (int i = 0; i < 3; i++)
                Input.Run("tap NextWeapon");
            Assert.Equal(WeaponsSubTypes.CARABIN, Player.Info.WeaponControl.CurrentTypeWeapon);
            Assert.Equal(SniperRifleControl.SniperControlState.On, sniper.State);

            Input.Run("tap AimButton");
            Assert.Equal(SniperRifleControl.SniperControlState.Aim, sniper.State);
            Assert.True(sniper.FirstCamera.enabled);
            Assert.False(main.enabled);
            Assert.False(PlayerCrosshair.Instance.enabled);
            Assert.Equal("1.0", sniper.SniperRifleUI.ZoomText.text);
            Input.Run("slide ZoomSlider 0.5");
            // At slider 0.5 the field of view is 40 and the zoom label reads 2.0, against 60 and
            // 1.0 unzoomed. At 1 the label reads 3.0.
            Assert.Equal(40f, sniper.FirstCamera.fieldOfView, 3);
            Assert.Equal("2.0", sniper.SniperRifleUI.ZoomText.text);
            Input.Run("slide ZoomSlider 1");
            Assert.Equal("3.0", sniper.SniperRifleUI.ZoomText.text);

            Input.Run("tap AimButton");
            Assert.Equal(SniperRifleControl.SniperControlState.On, sniper.State);
            Assert.True(main.enabled);
            Assert.False(scopeUi.activeSelf);
            // Another weapon closes the rifle mode: the zoom goes back.
            Input.Run("tap NextWeapon");
            // Leaving the rifle switches the scope Off and resets the field of view to 60 and the
            // slider to 0.
            Assert.Equal(SniperRifleControl.SniperControlState.Off, sniper.State);
            Assert.Equal(60f, sniper.FirstCamera.fieldOfView);
            Assert.Equal(0f, sniper.SniperRifleUI.ZoomRifleSlider.value);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheScopeTurnsThePlayerByTheDragAndANewTouchAfterALiftStartsWithoutAJump()
        {
            // A screen that reports no dpi: the drag is measured at 96.
            Screen.dpi = 0f;
            // The finally block puts the dpi back to 160 even when an assertion fails, because
            // Screen.dpi is static and outlives this test.
            try
            {
                Level();
                for (int i = 0; i < 3; i++)
                    Input.Run("tap NextWeapon");
                Input.Run("tap AimButton");
                Transform player = Player.Info.TF;
                float yaw = player.localEulerAngles.y;
                EngineHost.SetTouch(0, new Vector2(500f, 400f), true);
                // The first frame of the touch only sets the start point; nothing turns yet.
                Input.Frame();
                // 20 px at 96 dpi and zoom 1 turn by 180 * 20 / 96 = 37.5 degrees.
                EngineHost.SetTouch(0, new Vector2(520f, 400f), true);
                Input.Frame();
                Assert.Equal(yaw + 37.5f, player.localEulerAngles.y, 3);
                EngineHost.SetTouch(0, new Vector2(520f, 400f), false);
                Input.Wait(0.1f);
                EngineHost.SetTouch(0, new Vector2(800f, 400f), true);
                Input.Wait(0.1f);
                // A new touch 280 px from the lifted one has to set a new start, not turn. Counted
                // as a drag, it would have jumped 180 × 280 / 96 = 525 degrees.
                Assert.Equal(yaw + 37.5f, player.localEulerAngles.y, 3);
                Assert.Empty(EngineHost.Errors);
            }
            finally
            {
                Screen.dpi = 160f;
            }
        }

        [Fact]
        public void ARocketFliesToTheTargetAndItsBlastHurtsKnocksDownAndPushes()
        {
            CharacterInfo player = Level();
            Healther target = Scenes.Passerby.LifeControl, bandit = Scenes.Bandit.LifeControl;
            Scenes.Bandit.transform.position = new Vector3(-8f, 0f, 10f);
            Input.Run("tap RocketButton");
            RocketMove rocket = Object.FindObjectOfType<RocketMove>();
            Vector3 start = rocket.transform.position;
            Input.Wait(0.1f);
            // The bandit is moved to (-8, 0, 10). After 0.1 s the rocket has gone 1.5 to 2.5,
            // about 20 per second.
            Assert.InRange((rocket.transform.position - start).magnitude, 1.5f, 2.5f);
            // The loop stops once the rocket is destroyed, since a destroyed object compares equal
            // to null. The assert after it fails if 30 frames were not enough.
            for (int i = 0; i < 30 && rocket != null; i++)
                Input.Frame();
            Assert.True(rocket == null);
            GameObject blast = EngineHost.Objects().Single(go => go.name == "Explosion(Clone)");
            Assert.InRange((blast.transform.position - target.transform.position).magnitude, 0f, 2f);
            Assert.False(target.isLived);
            // The bandit 6.3 away: 50/6.3 from the rocket and 87% of its health from the blast; it
            // survives, falls, and the blast's force pushes it away a frame later.
            Assert.InRange(bandit.HP, 1, 15);
            Assert.True(Scenes.Bandit.MoveControl.IsFallBack);
            Input.Frame();
            Assert.True(Scenes.Bandit.RB.velocity.z > 0f);
            // The player, 8.6 away, only feels the blast.
            Assert.InRange(player.LifeControl.HP, 100 - 65, 100 - 60);
            Input.Wait(1.2f);
            Assert.False(Scenes.Bandit.MoveControl.IsFallBack);
            Assert.False(player.MoveControl.IsFallBack);
            // The blast pushed them slightly down; the ground holds them.
            Input.Wait(3f);
            Assert.Equal(0f, player.TF.position.y, 3);
            Assert.Equal(0f, Scenes.Bandit.TF.position.y, 3);
            // The launch and the two hurt characters: 5 + 10 + 10 crime, two stars.
            Assert.Equal(2, PoliceController.Instance.Stars);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AKilledCharacterDropsMoneyThatThePlayerPicksUpAndUnpickedDropsVanish()
        {
            // With "0=0" the player has no pistol rounds, so taking the box of pistol rounds shows
            // up as a full 17/17.
            CharacterInfo player = Level("0=0");
            // The rocket kills the passer-by and the bandit 4 away from it: two drops.
            Scenes.Bandit.transform.position = new Vector3(-8f, 0f, 8f);
            Input.Run("tap RocketButton");
            Input.Wait(1.5f);
            Assert.Equal(2, Object.FindObjectsOfType<BabloDropItem>().Length);
            Assert.Equal(0, PlayerController.I.ControlMoney.Money);

            // The player runs over the box of pistol rounds to the passer-by's money.
            Input.Run("stick -0.89 0.45");
            // The stick vector is about unit length (0.89² + 0.45² ≈ 0.99), and holding it 2.3 s
            // carries the player over the ammo box to the passer-by's drop.
            Input.Wait(2.3f);
            Input.Run("stick 0 0");
            int money = PlayerController.I.ControlMoney.Money;
            Assert.InRange(money, 50, 150);
            Text popup = EngineHost.Objects().Single(go => go.name == "TakenMoneyView(Clone)").GetComponentInChildren<Text>();
            // The popup shows the amount just taken, with a plus sign.
            Assert.Equal("+" + money, popup.text);
            Assert.Equal("17/17", PlayerController.I.ControlWeapon.ViewCountAmmo(WeaponsKinds.PISTOL));
            Assert.True(GameObject.Find("PistolAmmo") == null);

            // Twenty seconds later the drop never reached has vanished, and the money taken is
            // unchanged.
            Input.Wait(20f);
            Assert.Empty(Object.FindObjectsOfType<BabloDropItem>());
            Assert.Equal(money, PlayerController.I.ControlMoney.Money);

            // A drop fired twice and then stopped stays.
            var kept = Object.Instantiate(GlobalPrefabInfo.Get("Money"), new Vector3(20f, 0.5f, 20f), Quaternion.identity).GetComponent<BabloDropItem>();
            kept.LifeTime = 1f;
            kept.Fire(true);
            kept.Fire(true);
            kept.Fire(false);
            Input.Wait(1.5f);
            // The drop has a life of 1 s, is fired on twice and then off once, and still exists
            // 1.5 s later: the one false call stops the vanishing even after two true calls.
            Assert.True(kept != null);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CrimesRaiseTheStarsOnTheHudAndRespawnClearsThem()
        {
            CharacterInfo player = Level();
            // A rocket at the passer-by 3.5 away: its blast kills the passer-by and the player too.
            Scenes.Passerby.transform.position = new Vector3(0f, 0f, 3.5f);
            Input.Run("tap RocketButton");
            Input.Wait(0.5f);
            Assert.False(player.LifeControl.isLived);
            Assert.Equal(2, PoliceController.Instance.Stars);
            Assert.Equal(new[] { "StarOn", "StarOn", "StarOff", "StarOff", "StarOff" },
                         Enumerable.Range(1, 5).Select(i => Element("Star" + i).sprite.name));

            Input.Wait(3.2f);
            // After 3.2 s the respawn prompt's Accept button is tapped. 1.1 s later the player
            // lives again and every star is off.
            Input.Run("tap AcceptButton");
            Input.Wait(1.1f);
            Assert.True(player.LifeControl.isLived);
            Assert.Equal(0, PoliceController.Instance.Stars);
            Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("StarOff", Element("Star" + i).sprite.name));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void BlastDamageFallsWithDistanceAndARocketBurstsAtTheEndOfItsLife()
        {
            CharacterInfo player = Level();
            Healther near = Scenes.Passerby.LifeControl, mid = Scenes.Thug.LifeControl, far = Scenes.Bandit.LifeControl;
            near.transform.position = new Vector3(33f, 0f, 3f);
            mid.transform.position = new Vector3(33f, 0f, 10f);
            // The blast is at (33, 0, 0), with near 3, mid 10 and far 16 away. Half of 100 is 50
            // at mid: its 20 armour goes first and the other 30 leaves 100 - 30 = 70 HP.
            mid.ARMOR = 20;
            far.transform.position = new Vector3(33f, 0f, 16f);
            Object.Instantiate(Scenes.Explosion, new Vector3(33f, 0f, 0f), Quaternion.identity);
            Input.Frame();
            // Within 5 the whole health, at 10 half of it (armour first), beyond 15 nothing.
            Assert.False(near.isLived);
            Assert.Equal(0, mid.ARMOR);
            Assert.Equal(70, mid.HP);
            Assert.Equal(100, far.HP);
            Assert.Equal(100, player.LifeControl.HP);

            // The rocket is launched straight up from y 30. After 9.9 s it is at 225 ± 5, about
            // 195 / 9.9 ≈ 20 per second. By 10.1 s its life has ended and it has burst, which
            // makes the second Explosion clone.
            GameObject rocket = Object.Instantiate(Scenes.Rocket, new Vector3(0f, 30f, 0f), Quaternion.LookRotation(Vector3.up));
            Input.Wait(9.9f);
            Assert.InRange(rocket.transform.position.y, 220f, 230f);
            Input.Wait(0.2f);
            Assert.True(rocket == null);
            Assert.Equal(2, EngineHost.Objects().Count(go => go.name == "Explosion(Clone)"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheCycleTakesOnlyOwnedGunsAndPickupsAreThePlayers()
        {
            CharacterInfo player = Level("0=0");
            PlayerController.WeaponControl control = PlayerController.I.ControlWeapon;
            WeaponsData data = player.WeaponControl.data;
            // With only the M4 available, the cycle is M4 and fists in both directions. MELEE
            // cannot be chosen, and with nothing available a step stays on the fists.
            data.AvailableWeapons.RemoveAll(pw => pw.SubType != WeaponsSubTypes.M4);
            control.ChooseNextSubTypeWeapon();
            Assert.Equal(WeaponsSubTypes.M4, player.WeaponControl.CurrentTypeWeapon);
            control.ChooseNextSubTypeWeapon();
            Assert.Equal(WeaponsSubTypes.FISTS, player.WeaponControl.CurrentTypeWeapon);
            control.ChoosePrevSubTypeWeapon();
            Assert.Equal(WeaponsSubTypes.M4, player.WeaponControl.CurrentTypeWeapon);
            Assert.False(control.ChooseWeapon(WeaponsSubTypes.MELEE));
            data.AvailableWeapons.Clear();
            control.ChooseNextSubTypeWeapon();
            Assert.Equal(WeaponsSubTypes.FISTS, player.WeaponControl.CurrentTypeWeapon);

            // Ammo bought comes two cages at a time, up to the weapon's most, and is kept for saving.
            control.AddWeaponAmmo(WeaponsKinds.M4);
            // Called with no count, AddWeaponAmmo adds two cages of 30: 30/60. Adding 5000 more
            // clamps to the most, 1020, which is stored under key 3.
            Assert.Equal("30/60", control.ViewCountAmmo(WeaponsKinds.M4));
            Assert.False(control.IsFullAmmo(WeaponsKinds.M4));
            control.AddWeaponAmmo(WeaponsKinds.M4, 5000);
            Assert.True(control.IsFullAmmo(WeaponsKinds.M4));
            Assert.Equal(1020, GLOBAL_STATIC_INFO.PD.CountAmmoWeapons[3]);

            // Another character walking into a drop leaves it.
            Scenes.Thug.transform.position = GameObject.Find("PistolAmmo").transform.position - Vector3.up * 0.5f;
            Input.Wait(0.2f);
            Assert.True(GameObject.Find("PistolAmmo") != null);
            Assert.Equal("0/0", control.ViewCountAmmo(WeaponsKinds.PISTOL));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AmmoIsSpentAtTheWeaponsPaceReloadedAndKeptWithinItsLimits()
        {
            // m4: 30 in the cage, 1020 at most, 0.05 s between shots, 3 s to reload.
            var pw = new PropertiesWeapon { Type = WeaponsKinds.M4, SubType = WeaponsSubTypes.M4 };
            pw.Init();
            int reloads = 0;
            pw.ReloadAmmoAction += () => reloads++;

            // 32 rounds fill the cage of 30 and leave 2 over.
            pw.ChangeCountAmmo = 32;
            Assert.Equal(30, pw.CurrentCountAmmoInCage);
            // Each read of Shot tries to fire. It is true the first time and false straight after,
            // since 0.05 s has not passed.
            Assert.True(pw.Shot);
            Assert.False(pw.Shot);
            // 29 more reads 0.1 s apart fire the rest of the cage, 30 rounds in all.
            for (int i = 1; i < 30; i++)
            {
                Input.Wait(0.1f);
                Assert.True(pw.Shot);
            }
            // The cage's last round starts the reload with the two rounds left.
            Assert.Equal(1, reloads);
            Assert.Equal(2, pw.CurrentCountAmmoInCage);
            Assert.Equal(2, pw.OverAllAmmo);
            // The reload takes 3 s: Shot still fails at 2.5 s and works at 3.1 s, then fires the
            // second round.
            Input.Wait(2.5f);
            Assert.False(pw.Shot);
            Input.Wait(0.6f);
            Assert.True(pw.Shot);
            Input.Wait(0.1f);
            Assert.True(pw.Shot);
            // 3.1 s after the last two rounds there is still nothing to fire, and the overall
            // count is 0.
            Input.Wait(3.1f);
            Assert.False(pw.Shot);
            Assert.Equal(0, pw.OverAllAmmo);

            // With unlimited ammo a shot goes off without lowering the count.
            pw.SetUnlimitAmmo = true;
            Assert.True(pw.Shot);
            Assert.Equal(0, pw.OverAllAmmo);
            pw.ChangeCountAmmo = 5000;
            // ChangeCountAmmo clamps the overall count to 1020. A count of 10 leaves a cage of 10,
            // and a negative one clamps both counts to 0.
            Assert.Equal(1020, pw.OverAllAmmo);
            Assert.True(pw.FullAmmo);
            pw.ChangeCountAmmo = 10;
            Assert.Equal(10, pw.CurrentCountAmmoInCage);
            pw.ChangeCountAmmo = -5;
            Assert.Equal(0, pw.OverAllAmmo);
            Assert.Equal(0, pw.CurrentCountAmmoInCage);
        }

        [Fact]
        public void CrimePointsMakeStarsThatFadeUnlessFrozen()
        {
            var police = new GameObject("Police").AddComponent<PoliceController>();
            int shown = -1;
            police.ChangeStars += s => shown = s;

            // Three lots of 3 points (9) make no star; the fourth (12) makes one. Then 100 more
            // caps the stars at 5, and ChangeStars reports each new count.
            police.AddCrimeStar(3);
            police.AddCrimeStar(3);
            police.AddCrimeStar(3);
            Assert.Equal(0, police.Stars);
            police.AddCrimeStar(3);
            Assert.Equal(1, shown);
            police.AddCrimeStar(100);
            Assert.Equal(5, police.Stars);
            police.Stars -= 2;
            Assert.Equal(3, shown);
            // Stars set below zero read back as 0.
            police.Stars = -1;
            Assert.Equal(0, police.Stars);

            police.CanAddStars = false;
            // With CanAddStars false the 50 points leave no trace: the later 25 from zero gives
            // just 2 stars.
            police.AddCrimeStar(50);
            Assert.Equal(0, police.Stars);
            police.CanAddStars = true;
            police.AddCrimeStar(25);
            Assert.Equal(2, police.Stars);
            Input.Wait(29f);
            // Adding 5 points at 29 s raises the stars to 3 and restarts the fade. 29 s later
            // there are still 3, and 1.1 s more (30.1 s after the last crime) drops exactly one.
            police.AddCrimeStar(5);
            Assert.Equal(3, police.Stars);
            Input.Wait(29f);
            Assert.Equal(3, police.Stars);
            Input.Wait(1.1f);
            Assert.Equal(2, police.Stars);
            police.freezeStarTimer = true;
            // With freezeStarTimer set, 60 s pass with no fade. SetStarsToZero then clears the
            // stars and reports 0.
            Input.Wait(60f);
            Assert.Equal(2, police.Stars);
            police.freezeStarTimer = false;
            police.SetStarsToZero();
            Assert.Equal(0, shown);
        }
    }
}
