/*
 * Drives the shops, the house, the HUD tabs, the quick bonuses and the ad bonus offer through
 * their UI, and tests the shop models and a bonus container directly. Level writes key and value
 * pairs into PlayerPrefs, skips the tutorial and loads the menu, which moves on to scene 2. Find
 * locates the one live object whose hierarchy path ends in a given path, and Label and Shown read
 * its text or whether its graphic is drawn. The UI tests tap buttons by name and check labels, the
 * preview model, GLOBAL_STATIC_INFO.PD and the text of the prefs file at PrefsPath.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 7: shops, house, tabs, quick bonuses and the ad bonus offer. </summary>
    public class ShopTests : GameTest
    {
        /// <summary> The menu loads the player data (these saved keys and values), then the level. </summary>
        void Level(params string[] saved)
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            // The arguments are read in key and value pairs, so their number must be even. A key
            // left without a value would make saved[i + 1] fall out of range.
            for (int i = 0; i < saved.Length; i += 2)
                PlayerPrefs.SetString(saved[i], saved[i + 1]);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
        }

        /// <summary> The live object at the end of this path. </summary>
        static GameObject Find(string path) =>
            EngineHost.Objects().Single(go => ("/" + Path(go.transform)).EndsWith("/" + path));

        /// <summary>
        /// Builds the path from the root down by recursion, for example Canvas/Item/Name.
        /// </summary>
        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

        static string Label(string path) => Find(path).GetComponent<Text>().text;

        /// <summary>
        /// This checks whether the component draws (a Text, Image or RawImage), not whether its
        /// object is active. Activity is checked separately with activeSelf.
        /// </summary>
        static bool Shown(string path) => Find(path).GetComponent<Graphic>().enabled;

        /// <summary> One car of that name 10 m ahead of the player, put 2 m up and falling from there. </summary>
        static void AssertCarAhead(string name)
        {
            Transform player = Player.Info.TF;
            Vector3 place = player.position + player.forward * 10f + Vector3.up * 2f;
            // The allowed distance is 0.01 plus how far the car has fallen below its start height.
            // For example, a car that dropped from y 2 to y 0.5 directly below the start point
            // still matches within 1.51 m.
            Assert.Single(Object.FindObjectsOfType<CarInfo>(), c => c.name == name && Vector3.Distance(c.TF.position, place) < 0.01f + place.y - c.TF.position.y);
        }

        [Fact]
        public void BrowsingAShopShowsEachItemAndWrapsAround()
        {
            Level("Money", "2500");
            Input.Run("tap CarShopButton");

            // The car shop opens on its first category and first item: three category tabs are
            // shown, the fourth is hidden, and item 1 of 8 is locked and costs 1000.
            Assert.Equal("2500", Label("ShopHead/Money"));
            Assert.Equal(new[] { "Custom", "SportCars", "Special" }, Enumerable.Range(0, 3).Select(i => Label("Category" + i + "/Name")));
            Assert.False(Find("Category3").activeSelf);
            Assert.Equal("Alfa Town", Label("Item/Name"));
            Assert.True(Shown("Item/Lock"));
            Assert.Equal("1/8", Label("Item/Counter"));
            Assert.Equal("Speed", Label("Stat1/Name"));
            Assert.Equal(0.7f, Find("Stat0/Slider").GetComponent<Slider>().value, 3);
            Assert.Equal(0.5f, Find("Stat1/Slider").GetComponent<Slider>().value, 3);
            Assert.Equal("1000", Label("BuyButton/Price"));
            Assert.True(Shown("BuyButton/Currency"));
            Assert.Equal("M_Alfa Town(Clone)", CameraViewModel.I.ModelPlace.GetChild(0).name);
            // The preview image shows the render texture of the view camera, which films the model
            // instantiated under ModelPlace.
            Assert.Same(CameraViewModel.I.GetComponent<Camera>().targetTexture, Find("StoreAndHome/Preview").GetComponent<RawImage>().texture);

            // Prev on the first item wraps round to the last one, 8/8, and Next wraps back. Only
            // one preview model is kept.
            Input.Run("tap ItemPrev");
            Assert.Equal("Blues", Label("Item/Name"));
            Assert.Equal("8/8", Label("Item/Counter"));
            Input.Run("tap ItemNext");
            Assert.Equal("Alfa Town", Label("Item/Name"));
            Assert.Equal(1, CameraViewModel.I.ModelPlace.childCount);

            Input.Run("tap Category1");
            Assert.Equal("Melon S", Label("Item/Name"));
            Assert.Equal("1/4", Label("Item/Counter"));

            // Closing a shop switches the preview camera off. The gun shop then shows an ammo
            // count and no item counter, and it has a fourth category.
            Input.Run("tap ShopClose");
            Assert.False(CameraViewModel.I.gameObject.activeSelf);
            Input.Run("tap GunShopButton");
            Assert.Equal("Glock", Label("Item/Name"));
            Assert.Equal("0 / 0", Label("Item/Count"));
            Assert.True(Shown("Item/AmmoIcon"));
            Assert.Equal("", Label("Item/Counter"));
            Assert.Equal("Damage", Label("Stat0/Name"));
            Assert.Equal(0.15f, Find("Stat0/Slider").GetComponent<Slider>().value, 3);
            Assert.Equal("Glock(Clone)", CameraViewModel.I.ModelPlace.GetChild(0).name);
            Input.Run("tap Category3");
            Assert.Equal("Carabin", Label("Item/Name"));

            Input.Run("tap ShopClose");
            Input.Run("tap ClothesShopButton");
            Assert.Equal("Jason D", Label("Item/Name"));
            // Clothes have no stat sliders.
            Assert.False(Find("Stat0/Slider").activeSelf);
            Assert.True(CameraViewModel.I.gameObject.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void BuyingTakesThePriceAndKeepsTheItemWithoutMoneyNothingChanges()
        {
            Level("Money", "1500");
            Input.Run("tap CarShopButton");
            // Buying takes 1000 of the 1500, leaving 500, marks the car as bought and saves at
            // once. The prefs file stores a key, a tab and then index=value entries.
            Input.Run("tap BuyButton");

            Assert.Equal(500, PlayerController.I.ControlMoney.Money);
            Assert.Equal("500", Label("ShopHead/Money"));
            Assert.Equal("Bought", Label("BuyButton/Message"));
            Assert.False(Shown("BuyButton/Price"));
            Assert.False(Shown("Item/Lock"));
            string saved = File.ReadAllText(PrefsPath);
            Assert.Contains("CarTypes\t0=1", saved);
            Assert.Contains("Money\t500", saved);

            Input.Run("tap ItemNext");
            Assert.Equal("1000", Label("BuyButton/Price"));
            // With 500 money the 1000 price cannot be paid, so nothing changes and only one car is
            // owned.
            Input.Run("tap BuyButton");
            Assert.Equal(500, PlayerController.I.ControlMoney.Money);
            Assert.True(Shown("Item/Lock"));
            Assert.Single(GLOBAL_STATIC_INFO.PD.CarTypes);

            // After the scene reloads, the bought car is still marked as bought.
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Input.Run("tap CarShopButton");
            Assert.Equal("Bought", Label("BuyButton/Message"));

            PlayerController.I.ControlMoney.Money = 2000;
            Input.Run("tap ShopClose");
            Input.Run("tap GunShopButton");
            // A gun costs 1000 of the 2000 and brings 17 / 34 ammo. The price stays on the button
            // after the purchase, and ownership and ammo are saved.
            Input.Run("tap BuyButton");
            Assert.Equal(1000, PlayerController.I.ControlMoney.Money);
            Assert.Equal("17 / 34", Label("Item/Count"));
            Assert.False(Shown("Item/Lock"));
            Assert.Equal("1000", Label("BuyButton/Price"));
            Assert.Contains("OpenWeapons\t0=1|", File.ReadAllText(PrefsPath));
            Assert.Contains("CountAmmoWeapons\t0=34|", File.ReadAllText(PrefsPath));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AHousePartWithNothingOwnedShowsNoItemAndItsSelectDoesNothing()
        {
            // A value of 1 marks an owned car. Selecting it in the house later saves the value as
            // 2.
            Level("CarTypes", "10=1");
            Input.Run("tap HouseButton");
            Assert.Equal("", Label("Item/Name"));
            Input.Run("tap UseButton");
            // The house opens on a part where nothing is owned. Its name is empty and the select
            // button does nothing, while the Garage part shows the owned car.
            Input.Run("tap Garage");
            Assert.Equal("Discharge", Label("Item/Name"));
            Input.Run("tap ShopClose");
            // Reopening the house returns it to the empty part. Two select taps there leave the
            // car at 1 and put nothing on the player's head.
            Input.Run("tap HouseButton");
            Assert.Equal(("", ""), (Label("Item/Name"), Label("UseButton/Message")));
            Input.Run("tap UseButton");
            Input.Run("tap UseButton");
            Assert.Equal(1, GLOBAL_STATIC_INFO.PD.CarTypes[10]);
            Assert.Equal(0, Player.Info.Anim.GetBoneTransform(HumanBodyBones.Head).childCount);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheHouseShowsOwnedItemsAndSelectingOnePutsItOnAndSavesIt()
        {
            Level("WardrobeClothes", "3=1", "CarTypes", "10=1");
            Input.Run("tap HouseButton");

            Assert.True(Find("HouseHead").activeSelf);
            Assert.False(Find("ShopHead").activeSelf);
            Assert.Equal("Panda", Label("Item/Name"));
            Assert.Equal("", Label("Item/Counter"));
            Assert.Equal("Select", Label("UseButton/Message"));
            // Selecting the owned cloth puts an instance of it on the head bone and saves it as
            // the first entry of ClothesOnHero.
            Input.Run("tap UseButton");
            Assert.Equal("Selected", Label("UseButton/Message"));
            Assert.Equal("Panda(Clone)", Player.Info.Anim.GetBoneTransform(HumanBodyBones.Head).GetChild(0).name);
            Assert.Contains("ClothesOnHero\t0=3|", File.ReadAllText(PrefsPath));

            Input.Run("tap Garage");
            Assert.Equal("Discharge", Label("Item/Name"));
            Assert.Equal("Select", Label("UseButton/Message"));
            // Selecting the car saves its value as 2 and spawns it ahead of the player.
            Input.Run("tap UseButton");
            Assert.Equal("Selected", Label("UseButton/Message"));
            Assert.Contains("CarTypes\t10=2", File.ReadAllText(PrefsPath));
            AssertCarAhead("Discharge(Clone)");
            Assert.Empty(EngineHost.Errors);

            // After a reload the selected cloth is worn again.
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal("Panda(Clone)", Player.Info.Anim.GetBoneTransform(HumanBodyBones.Head).GetChild(0).name);
        }

        [Fact]
        public void ATabOpensItsPanelAndClosesTheOthersAndReloadRestartsTheLevel()
        {
            Level();
            GameObject[] panels = Enumerable.Range(0, 3).Select(i => Find("Tabs/TabPanel" + i)).ToArray();
            Assert.Equal(new[] { true, false, false }, panels.Select(p => p.activeSelf));
            Assert.False(Shown("Tabs/Back"));

            // A tab shows only its own panel. The Back graphic is drawn on tab 2 and hidden on tab
            // 0.
            Input.Run("tap Tab2");
            Assert.Equal(new[] { false, false, true }, panels.Select(p => p.activeSelf));
            Assert.True(Shown("Tabs/Back"));
            Input.Run("tap Tab0");
            Assert.Equal(new[] { true, false, false }, panels.Select(p => p.activeSelf));
            Assert.False(Shown("Tabs/Back"));

            GameController before = GameController.Instance;
            // Reload replaces the GameController within one frame. The old instance compares equal
            // to null once destroyed, and scene 2 is active again.
            Input.Run("tap Reload");
            Input.Frame();
            Assert.True(before == null);
            Assert.True(GameController.Instance != null);
            Assert.Equal(2, EngineHost.ActiveScene);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void QuickBonusesGiveTheirEffectsAndShowTheirCooldowns()
        {
            Level("PlayerHealth", "20");
            Assert.False(Find("BonusesPanel").activeSelf);
            Input.Run("tap PlusButton");
            Assert.True(Find("BonusesPanel").activeSelf);
            Assert.Equal("+50", Label("Bonus0/Numbers"));
            Assert.Equal("-2", Label("Bonus2/Numbers"));

            // The four bonuses give +50 health (20 → 70), 50 armour, −2 police stars (3 → 1) and
            // 50 ammo for both the shotgun and the sniper rifle. Their cooldowns are shown as
            // minutes and seconds.
            PoliceController.Instance.Stars = 3;
            PropertiesWeapon shotgun = PlayerController.I.ControlWeapon.GetWeaponByKind(WeaponsKinds.SHOTGUN);
            Input.Run("tap TakeBonus0");
            Input.Run("tap TakeBonus1");
            Input.Run("tap TakeBonus2");
            Input.Run("tap TakeBonus3");
            Assert.Equal(70, Player.Info.LifeControl.HP);
            Assert.Equal(50, Player.Info.LifeControl.ARMOR);
            Assert.Equal(1, PoliceController.Instance.Stars);
            Assert.Equal(50, shotgun.OverAllAmmo);
            Assert.Equal(50, PlayerController.I.ControlWeapon.GetWeaponByKind(WeaponsKinds.SNIPER).OverAllAmmo);
            Assert.Equal("1:00", Label("Bonus3/Time"));
            Assert.Equal("5:00", Label("Bonus0/Time"));
            // Disabled and enabled again, the controller goes on counting.
            BonusesController.Instance.gameObject.SetActive(false);
            BonusesController.Instance.gameObject.SetActive(true);
            Input.Wait(1f);
            Assert.Equal("4:59", Label("Bonus0/Time"));
            Assert.True(Find("Bonus0/TimeSlider").activeSelf);
            Input.Run("tap TakeBonus0");
            Assert.Equal(70, Player.Info.LifeControl.HP);

            // After 1 + 299 s the five-minute cooldown is over and its time and slider are hidden.
            // The bonus heals again, and 70 + 50 is capped at 100.
            EngineHost.Run(299f, 0.5f);
            Assert.Equal("", Label("Bonus0/Time"));
            Assert.False(Find("Bonus0/TimeSlider").activeSelf);
            Input.Run("tap TakeBonus0");
            Assert.Equal(100, Player.Info.LifeControl.HP);

            // Two taps still leave a single car ahead of the player.
            Input.Run("tap UniqueCarButton");
            Input.Run("tap UniqueCarButton");
            AssertCarAhead("Dominator(Clone)");

            Input.Run("tap BonusesClose");
            Assert.False(Find("BonusesPanel").activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheAdBonusOfferAsksThenCallsBackAndShowsTheAd()
        {
            Level();
            var answers = new List<bool>();
            int ads = GenAdvert.I.Shown.Count;
            // A frame passes before the dialog text is read. Accept answers true and shows one ad,
            // while Cancel answers false and shows none.
            ControllerAdBonus.I.SetBonus("Want a cool car?", SpriteData.I.BonusCar, answers.Add);
            Input.Frame();
            Assert.Equal("Want a cool car?", Label("DialogText"));
            Input.Run("tap AcceptButton");
            Assert.Equal(new[] { true }, answers);
            Assert.Equal(ads + 1, GenAdvert.I.Shown.Count);

            ControllerAdBonus.I.SetBonus("Want a cool car?", SpriteData.I.BonusCar, answers.Add);
            Input.Frame();
            Input.Run("tap CancelButton");
            Assert.Equal(new[] { true, false }, answers);
            Assert.Equal(ads + 1, GenAdvert.I.Shown.Count);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void StatusAndPriceFollowTheMoneyAndWhatIsOwned()
        {
            Level("Money", "999", "CarTypes", "1=1");
            // A new model reads the money and ownership each time. 999 is below the 1000 price, so
            // Buy fails and the money stays as it was.
            var car = new CarShopModel(0);
            Assert.Equal(1000, car.GetPrice(CurrencyType.MONEY));
            Assert.Equal(StatusModelShop.NoCanBuyForCurrency, car.GetStatus(CurrencyType.MONEY));
            Assert.False(car.Buy(CurrencyType.MONEY));
            Assert.Equal(999, PlayerController.I.ControlMoney.Money);

            // Exactly the price is enough to buy, leaving 0. A fresh model of car 0 then reads
            // Bought, and car 1 was already owned through prefs.
            PlayerController.I.ControlMoney.Money = 1000;
            Assert.Equal(StatusModelShop.CanBuy, car.GetStatus(CurrencyType.MONEY));
            Assert.True(car.Buy(CurrencyType.MONEY));
            Assert.Equal(0, PlayerController.I.ControlMoney.Money);
            Assert.Equal(StatusModelShop.Bought, new CarShopModel(0).GetStatus(CurrencyType.MONEY));
            Assert.Equal(StatusModelShop.Bought, new CarShopModel(1).GetStatus(CurrencyType.MONEY));

            // Money is capped at MaxMoney, as the result MaxMoney − 1000 after one purchase shows.
            // A second purchase of the same cloth fails.
            PlayerController.I.ControlMoney.Money = int.MaxValue;
            Assert.True(new ClothShopModel(2).Buy(CurrencyType.MONEY));
            Assert.Equal(GLOBAL_STATIC_INFO.MaxMoney - 1000, PlayerController.I.ControlMoney.Money);
            Assert.False(new ClothShopModel(2).Buy(CurrencyType.MONEY));
            Assert.Equal(GLOBAL_STATIC_INFO.MaxMoney - 1000, PlayerController.I.ControlMoney.Money);
            // Clearing isBuy on these models does not refund any money.
            var unbought = new ClothModel2();
            unbought.isBuy = false;
            new CarModel2().isBuy = false;
            Assert.False(unbought.isBuy);
            Assert.Equal(GLOBAL_STATIC_INFO.MaxMoney - 1000, PlayerController.I.ControlMoney.Money);

            // A weapon with full ammo cannot be bought. A weapon missing from the player's current
            // weapons reads NotAvailable, and buying it fails without any charge or unlock.
            PlayerController.I.ControlWeapon.GetWeaponByKind(WeaponsKinds.M4).ChangeCountAmmo = 1020;
            Assert.Equal(StatusModelShop.FullAmmo, new WeaponShopModel(3).GetStatus(CurrencyType.MONEY));
            Assert.False(new WeaponShopModel(3).Buy(CurrencyType.MONEY));
            Player.Info.WeaponControl.data.CurrentWeapons.RemoveAll(pw => pw.Type == WeaponsKinds.SNIPER);
            Assert.Equal(StatusModelShop.NotAvailable, new WeaponShopModel(4).GetStatus(CurrencyType.MONEY));
            Assert.False(new WeaponShopModel(4).Buy(CurrencyType.MONEY));
            Assert.Equal(GLOBAL_STATIC_INFO.MaxMoney - 1000, PlayerController.I.ControlMoney.Money);
            Assert.Equal(0, GLOBAL_STATIC_INFO.PD.OpenWeapons[4]);
        }

        [Fact]
        public void ABonusCoolsDownASecondATickAndCannotBeTakenMeanwhile()
        {
            int taken = 0;
            bool over = false;
            var times = new List<float>();
            // The container is used here without any scene.
            var bonus = new BonusContainer("", GiftType.HEALTH, BonusType.InMoment, 50, () => taken++);
            // Each CheckState call counts as one tick of the cooldown. With a time of 2, the first
            // tick reports 2 left and returns true. The second reports 1, returns false and raises
            // TimeIsOutEvent.
            bonus.SetTime(2);
            bonus.GetBothTimeEvent += (left, all) => times.Add(left);
            bonus.TimeIsOutEvent += () => over = true;

            Assert.True(bonus.CheckAvailable());
            Assert.False(bonus.CheckState());
            // A second activation during the cooldown is ignored, so the action has run only once.
            bonus.ActivateBonus();
            bonus.ActivateBonus();
            Assert.Equal(1, taken);
            Assert.False(bonus.CheckAvailable());
            Assert.True(bonus.CheckState());
            Assert.False(over);
            Assert.False(bonus.CheckState());
            Assert.True(over);
            Assert.Equal(new[] { 2f, 1f }, times);
            Assert.True(bonus.CheckAvailable());
            bonus.ActivateBonus();
            Assert.Equal(2, taken);
        }

        [Fact]
        public void OnlyCategoriesWithItemsToShowAreAvailable()
        {
            // Cars 10 and 15 are owned. The house opens on an empty part with no preview, and the
            // Garage lists car 15 under category 2.
            Level("CarTypes", "10=1|15=1");
            Input.Run("tap HouseButton");
            Assert.False(Find("StoreAndHome/Preview").GetComponent<RawImage>().enabled);
            Input.Run("tap Garage");
            Assert.True(Find("StoreAndHome/Preview").GetComponent<RawImage>().enabled);
            Assert.Equal("Discharge", Label("Item/Name"));
            Input.Run("tap Category2");
            Assert.Equal("Little Cargo", Label("Item/Name"));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
