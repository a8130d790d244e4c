// The shops' part of the level: the store and home panel with its windows and the preview camera,
// the ways in to the shops and the house (scene buttons until the building entry opens them), the
// quick bonuses, the tab panel with its reload button, the ad bonus offer, the sprites, the rating
// and sharing buttons; and the catalogue's models that the shop shows, as blank prefabs.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> Opens the shops and the house: the building entry's DCManager. </summary>
        public static DataControllersManager DataControllers;

        /// <summary>
        /// Registers a blank prefab for each catalogue model path through ShopUi.Model. That makes
        /// 4 weapons, 16 cars and 4 heads, and each head is registered twice, for 28 registrations
        /// in all.
        /// </summary>
        static partial void ShopResources()
        {
            // Weapon models are loaded once, when the catalogue is first used.
            foreach (string name in new[] { "Glock", "Shotgun", "m4", "Carabin" })
                ShopUi.Model("Weapons/Models/" + name);
            // Each car name gets the "M_" prefix, and spaces are kept. For example,
            // "Cars/Models/M_Alfa Town" becomes a prefab named "M_Alfa Town".
            foreach (string name in new[] { "Alfa Town", "Green Sun", "Family Part", "Big Jim", "Solo", "Motor X", "Storm Rider", "Blues",
                                            "Melon S", "Alfa Town Sport", "Dominator", "Discharge", "AmbulanceCar", "Police2", "Bank Car", "Little Cargo" })
                ShopUi.Model("Cars/Models/M_" + name);
            foreach (string name in new[] { "Jason D", "Wild Tiger", "Panda", "Grin" })
            {
                // A head is registered under two paths, "Models" and "Game". Both resulting
                // prefabs share the same name, such as "Panda", but the resource paths stay
                // distinct.
                ShopUi.Model("Clothes/Models/Head/" + name);
                ShopUi.Model("Clothes/Game/Head/" + name);
            }
        }

        /// <summary>
        /// The order matters in one place: the SpriteData object is filled first because
        /// BuildBonuses takes its Health and Armor sprites. The entry buttons only look up the shop
        /// manager when they are clicked, so their lambdas do not depend on later steps.
        /// </summary>
        static partial void BuildShops()
        {
            new GameObject("GameController").AddComponent<GameController>();
            SpriteData sprites = new GameObject("SpriteData").AddComponent<SpriteData>();
            // Each sprite slot gets its own empty Sprite instance. The Health and Armor instances
            // are reused as bonus images in BuildBonuses.
            sprites.AdVideoWatch = new Sprite();
            sprites.Restart = new Sprite();
            sprites.BonusCar = new Sprite();
            sprites.Health = new Sprite();
            sprites.Armor = new Sprite();
            sprites.Money = new Sprite();
            sprites.Gems = new Sprite();
            sprites.House = new Sprite();
            // Shops holds a single blank sprite.
            sprites.Shops = new[] { new Sprite() };
            new GameObject("ControllerAdBonus").AddComponent<ControllerAdBonus>();

            // Adding Camera through the constructor puts it on the object before CameraViewModel
            // is added. The preview sits 100 units below the origin.
            var preview = new GameObject("ShopCamera", typeof(Camera)).AddComponent<CameraViewModel>();
            preview.transform.position = new Vector3(0f, -100f, 0f);
            preview.ModelPlace = new GameObject("ModelPlace").transform;
            // With worldPositionStays false, the next localPosition is relative to the camera. The
            // model place therefore lands 3 units along the camera's local z, at world (0, -100,
            // 3) while the camera is unrotated.
            preview.ModelPlace.SetParent(preview.transform, false);
            preview.ModelPlace.localPosition = new Vector3(0f, 0f, 3f);

            // The hero's head, where the clothes of the house go.
            GameObject head = new GameObject("Head");
            // The head is parented without keeping world position, so the 1.7 offset is measured
            // from the player object's origin.
            head.transform.SetParent(PlayerObject.transform, false);
            head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
            // The new transform is handed to EngineHost.SetBone as the player Animator's Head
            // bone.
            EngineHost.SetBone(PlayerObject.GetComponent<Animator>(), HumanBodyBones.Head, head.transform);

            // The static field and the local receive the same manager. The button lambdas capture
            // the local.
            DataControllersManager shops = DataControllers = new GameObject("DataControllers").AddComponent<DataControllersManager>();
            // The tutorial's TutorialStepOn later searches this panel's children by the names
            // "Garage", "ItemNext" and "ShopClose". BuildStore must keep creating objects with
            // those names.
            shops.StoreAndHome = BuildStore();
            GameObject entry = Child(Canvas, "ShopsEntry");
            ShopUi.Button(entry, "GunShopButton", () => shops.OpenShop(CategoryType.WEAPONS));
            ShopUi.Button(entry, "CarShopButton", () => shops.OpenShop(CategoryType.CARS));
            ShopUi.Button(entry, "ClothesShopButton", () => shops.OpenShop(CategoryType.CLOTHES));
            // The house button opens the house on the CLOTHES category, the same category the
            // clothes shop uses.
            ShopUi.Button(entry, "HouseButton", () => shops.OpenHouse(CategoryType.CLOTHES));

            BuildBonuses(sprites);
            BuildTabs();
            new GameObject("RatingButton").AddComponent<RatingButton>();
            new GameObject("SharingButton").AddComponent<SharingButton>();
        }

        /// <summary> UIStoreAndHome, hidden until a shop or the house opens it. </summary>
        static UIStoreAndHome BuildStore()
        {
            // The panel and all its windows are built while active and hidden only at the end.
            GameObject panel = Child(Canvas, "StoreAndHome");
            var store = panel.AddComponent<UIStoreAndHome>();
            // One on/off sprite pair is shared by the house head, the categories, the buy buttons
            // and the house buttons.
            Sprite on = new Sprite(), off = new Sprite();
            // Each ShopUi.Trigger call overwrites this array. Every read of elements must
            // therefore come before the next Trigger call.
            GameObject[] elements;

            GameObject shopHead = Child(panel, "ShopHead");
            store.ShopHead = new UIStoreAndHome.ShopHeadLine { HeadLinePanel = shopHead, Money = ShopUi.Text(shopHead, "Money") };

            GameObject houseHead = Child(panel, "HouseHead");
            store.HouseHead = new UIStoreAndHome.HouseHeadLine
            {
                HeadLinePanel = houseHead,
                Buttons = ShopUi.Trigger(houseHead, "HouseTypes", out elements, "Wardrobe", "Garage"),
                ActiveSprite = on,
                DeactiveSprite = off
            };
            // Index 0 is "Wardrobe" and index 1 is "Garage", in the order they were passed to the
            // trigger.
            store.HouseHead.Names = new[] { ShopUi.Text(elements[0], "Name"), ShopUi.Text(elements[1], "Name") };

            // There are four category elements. The containers array is sized from
            // elements.Length, so adding a name here adds a container.
            UIPointerDownUpElements categoryButtons = ShopUi.Trigger(panel, "Categories", out elements, "Category0", "Category1", "Category2", "Category3");
            var containers = new UIShopContainer[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                containers[i] = new UIShopContainer { Container = elements[i], Name = ShopUi.Text(elements[i], "Name"), Background = elements[i].GetComponent<Image>() };
            store.Categories = new UIStoreAndHome.WindowCategories { Categories = containers, CategoryButtons = categoryButtons, ActiveCategory = on, DeactiveCategory = off };

            GameObject item = Child(panel, "Item");
            // There are three stat rows, Stat0 to Stat2, and each gets a Name text and a Slider.
            var stats = new UIStoreAndHome.WindowItems.PropertyItems.PropertyStats[3];
            for (int i = 0; i < stats.Length; i++)
            {
                GameObject row = Child(item, "Stat" + i);
                stats[i] = new UIStoreAndHome.WindowItems.PropertyItems.PropertyStats { Name = ShopUi.Text(row, "Name"), Slider = Child(row, "Slider").AddComponent<Slider>() };
            }
            // The item window uses both a "Count" text inside InfoItems and a separate "Counter"
            // text for Count. They are distinct children of the item.
            store.Items = new UIStoreAndHome.WindowItems
            {
                Property = new UIStoreAndHome.WindowItems.PropertyItems { stats = stats },
                PrevNextButtons = ShopUi.Trigger(item, "PrevNext", out elements, "ItemPrev", "ItemNext"),
                InfoItems = new UIStoreAndHome.WindowItems.ItemsInfo
                {
                    Name = ShopUi.Text(item, "Name"),
                    LockImg = ShopUi.Image(item, "Lock"),
                    IconItem = ShopUi.Image(item, "AmmoIcon"),
                    Count = ShopUi.Text(item, "Count")
                },
                Count = ShopUi.Text(item, "Counter")
            };

            // Only one buy button exists, so elements[0] is that button.
            UIPointerDownUpElements buy = ShopUi.Trigger(panel, "BuyButtons", out elements, "BuyButton");
            var buyButton = new UIStoreAndHome.BuyButtons.BuyButton
            {
                PriceText = ShopUi.Text(elements[0], "Price"),
                IconCurrency = ShopUi.Image(elements[0], "Currency"),
                Message = ShopUi.Text(elements[0], "Message")
            };
            store.ButtonsStore = new UIStoreAndHome.BuyButtons { Buttons = new[] { buyButton }, BuyButtonsTrigger = buy, ActiveSprite = on, DeactiveSprite = off };

            // The house has a single "UseButton", which supplies the Message text.
            UIPointerDownUpElements use = ShopUi.Trigger(panel, "HouseButtons", out elements, "UseButton");
            store.ButtonsHouse = new UIStoreAndHome.HouseButtons { Message = ShopUi.Text(elements[0], "Message"), ButtonTrigger = use, ActiveSprite = on, DeactiveSprite = off };

            store.ModelView = new UIStoreAndHome.ViewModel { Img = Child(panel, "Preview").AddComponent<RawImage>() };
            // Closing deactivates the store through its own Active(false) rather than hiding the
            // panel directly.
            ShopUi.Button(panel, "ShopClose", () => store.Active(false));
            panel.SetActive(false);
            return store;
        }

        /// <summary> BonusesController with its plus button, and UIBonusesPanel with a BonusPanel per quick bonus. </summary>
        static void BuildBonuses(SpriteData sprites)
        {
            // The plus button's elements are discarded because nothing reads them.
            var bonuses = new GameObject("BonusesController").AddComponent<BonusesController>();
            bonuses.PlusButton = ShopUi.Trigger(Canvas, "Bonuses", out _, "PlusButton");
            GameObject panel = Child(Canvas, "BonusesPanel");
            var ui = bonuses.UIPanel = panel.AddComponent<UIBonusesPanel>();
            ui.BonusesMainPanel = panel;
            // Quick bonus slots are children "Bonus0" to "Bonus3", each holding its texts, icon,
            // take button, slider and time label.
            ui.QuickBonusesContainers = new BonusPanel[4];
            for (int i = 0; i < ui.QuickBonusesContainers.Length; i++)
            {
                BonusPanel slot = ui.QuickBonusesContainers[i] = Child(panel, "Bonus" + i).AddComponent<BonusPanel>();
                slot.NameText = ShopUi.Text(slot.gameObject, "Name");
                slot.NumbersText = ShopUi.Text(slot.gameObject, "Numbers");
                slot.Icon = ShopUi.Image(slot.gameObject, "Icon");
                // Passing null leaves the take button with no listener.
                slot.TakeButton = ShopUi.Button(slot.gameObject, "TakeBonus" + i, null);
                slot.TimeSlider = Child(slot.gameObject, "TimeSlider").AddComponent<Slider>();
                slot.TimeText = ShopUi.Text(slot.gameObject, "Time");
            }
            // Time bonuses get an empty array, not null.
            ui.TimeBonusesContainers = new BonusPanel[0];
            // HEALTH and ARMOR reuse SpriteData's sprites, while COP_STARS and AMMO get fresh
            // blank ones.
            ui.BonusImagesDictionary = new[]
            {
                new BonusImages { Type = GiftType.HEALTH, GiftSprite = sprites.Health },
                new BonusImages { Type = GiftType.ARMOR, GiftSprite = sprites.Armor },
                new BonusImages { Type = GiftType.COP_STARS, GiftSprite = new Sprite() },
                new BonusImages { Type = GiftType.AMMO, GiftSprite = new Sprite() }
            };
            // The method groups convert to UnityAction and are added as click listeners.
            ShopUi.Button(panel, "UniqueCarButton", bonuses.TakeUniqueCar);
            ShopUi.Button(panel, "BonusesClose", ui.OnClickCancelButton);
            // The bonuses panel starts hidden, like the store.
            panel.SetActive(false);
        }

        /// <summary> TabButtonsControl with three tabs and their panels, the back image and the reload button. </summary>
        static void BuildTabs()
        {
            GameObject tabs = Child(Canvas, "Tabs");
            var control = tabs.AddComponent<TabButtonsControl>();
            // Three tabs are created. Each panel is a child of the tab container, not of its tab.
            control.TabButtons = new TabButton[3];
            for (int i = 0; i < control.TabButtons.Length; i++)
            {
                // The TabButton sits on the same object as the tab's Image.
                TabButton tab = control.TabButtons[i] = ShopUi.Image(tabs, "Tab" + i).gameObject.AddComponent<TabButton>();
                tab.SpriteON = new Sprite();
                tab.SpriteOff = new Sprite();
                tab.Panel = Child(tabs, "TabPanel" + i);
                // Panel titles read "Panel 0" to "Panel 2", matching the tab index.
                ShopUi.Text(tab.Panel, "Title").text = "Panel " + i;
            }
            control.Back = ShopUi.Image(tabs, "Back");
            // Reload calls the control's own handler.
            ShopUi.Button(tabs, "Reload", control.OnClickButtonReload);
        }

        /// <summary> The shops' scene helpers. </summary>
        static class ShopUi
        {
            public static void Model(string path)
            {
                // The prefab name is the part after the last '/'; for example, "Weapons/Models/m4"
                // gives "m4". With no '/', LastIndexOf returns -1, so the whole path is used. The
                // empty initializer adds no components.
                EngineHost.RegisterResource(path, EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1), go => { }));
            }

            /// <summary>
            /// Each call creates a new child through Child and gives it a Text.
            /// </summary>
            public static Text Text(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

            public static Image Image(GameObject parent, string name) => Child(parent, name).AddComponent<Image>();

            /// <summary> A button with its image, calling onClick as its inspector would. </summary>
            public static Button Button(GameObject parent, string name, UnityAction onClick)
            {
                // The Image goes on the button's own object and becomes its target graphic. The
                // label child "Text" shows the button's name.
                Button button = Child(parent, name).AddComponent<Button>();
                button.image = button.gameObject.AddComponent<Image>();
                Text(button.gameObject, "Text").text = name;
                // A null onClick adds no listener, which is how the bonus take buttons are built.
                if (onClick != null)
                    button.onClick.AddListener(onClick);
                return button;
            }

            /// <summary> UIPointerDownUpElements over a button's image per named element, in order of their ids. </summary>
            public static UIPointerDownUpElements Trigger(GameObject parent, string name, out GameObject[] elements, params string[] names)
            {
                // The trigger component goes on a new child. Each named element becomes an Image
                // child of it, carrying a Button that targets that Image.
                GameObject go = Child(parent, name);
                var trigger = go.AddComponent<UIPointerDownUpElements>();
                elements = new GameObject[names.Length];
                // The elements and list arrays are parallel: index i in both is the i-th name.
                // Each Element records only the Image.
                var list = new UIPointerDownUpElements.Element[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    Image image = Image(go, names[i]);
                    image.gameObject.AddComponent<Button>().image = image;
                    elements[i] = image.gameObject;
                    list[i] = new UIPointerDownUpElements.Element { Image = image };
                }
                trigger.Elements = list;
                return trigger;
            }
        }
    }
}
