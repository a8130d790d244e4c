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
            PlayerPrefs.SetInt("Tutorial", 1);
            PlayerPrefs.SetString("CountAmmoWeapons", ammo);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
            return Player.Info;
        }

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
            for (int i = 0; i < 5; i++)
            {
                Input.Run("tap NextWeapon");
                seen.Add(player.WeaponControl.CurrentTypeWeapon + " " + (ammo.enabled ? ammo.text : "-"));
                Assert.Same(choose.UIPanelInGame.WeaponSprites[(int)player.WeaponControl.CurrentTypeWeapon], Element("CurrentWeapon").sprite);
            }
            Assert.Equal(new[] { "SHOTGUN 8/16", "M4 30/60", "CARABIN 5/10", "GLOCK 17/34", "FISTS -" }, seen);
            Input.Run("tap PrevWeapon");
            Assert.Equal(WeaponsSubTypes.GLOCK, player.WeaponControl.CurrentTypeWeapon);
            Assert.Same(attack.ShootOff, Element("AttackButton").sprite);

            // The attack button shoots with a gun and fights with the fists.
            Input.Run("tap AttackButton");
            Assert.Equal("16/33", ammo.text);
            Input.Run("tap NextWeapon");
            Input.Run("press AttackButton down");
            Assert.True(player.DamagerControl.FightMode);
            Assert.Equal("16/33", ammo.text);
            Input.Run("press AttackButton up");
            Input.Wait(0.6f);
            Assert.False(player.DamagerControl.FightMode);

            // The weapons panel takes a weapon by its button and shows its rounds.
            Input.Run("tap CurrentWeapon");
            Input.Run("tap Weapon3");
            Assert.Equal(WeaponsSubTypes.M4, player.WeaponControl.CurrentTypeWeapon);
            Assert.Equal("30/60", choose.UIPanelInPause.LabelCountAmmo.text);
            Input.Run("tap CloseWeapons");
            Assert.Equal("30/60", ammo.text);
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

            pw.ChangeCountAmmo = 32;
            Assert.Equal(30, pw.CurrentCountAmmoInCage);
            Assert.True(pw.Shot);
            Assert.False(pw.Shot);
            for (int i = 1; i < 30; i++)
            {
                Input.Wait(0.1f);
                Assert.True(pw.Shot);
            }
            // The cage's last round starts the reload with the two rounds left.
            Assert.Equal(1, reloads);
            Assert.Equal(2, pw.CurrentCountAmmoInCage);
            Assert.Equal(2, pw.OverAllAmmo);
            Input.Wait(2.5f);
            Assert.False(pw.Shot);
            Input.Wait(0.6f);
            Assert.True(pw.Shot);
            Input.Wait(0.1f);
            Assert.True(pw.Shot);
            Input.Wait(3.1f);
            Assert.False(pw.Shot);
            Assert.Equal(0, pw.OverAllAmmo);

            pw.SetUnlimitAmmo = true;
            Assert.True(pw.Shot);
            Assert.Equal(0, pw.OverAllAmmo);
            pw.ChangeCountAmmo = 5000;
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
            police.Stars = -1;
            Assert.Equal(0, police.Stars);

            police.CanAddStars = false;
            police.AddCrimeStar(50);
            Assert.Equal(0, police.Stars);
            police.CanAddStars = true;
            police.AddCrimeStar(25);
            Assert.Equal(2, police.Stars);
            Input.Wait(29f);
            police.AddCrimeStar(5);
            Assert.Equal(3, police.Stars);
            Input.Wait(29f);
            Assert.Equal(3, police.Stars);
            Input.Wait(1.1f);
            Assert.Equal(2, police.Stars);
            police.freezeStarTimer = true;
            Input.Wait(60f);
            Assert.Equal(2, police.Stars);
            police.freezeStarTimer = false;
            police.SetStarsToZero();
            Assert.Equal(0, shown);
        }
    }
}
