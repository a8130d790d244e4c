/*
 * Runs one panel that browses items by category and item index, previews the current item through
 * a render texture, and acts either as a shop that buys with money or as a house that selects
 * items. SetStore or SetHouse first calls SetTypeObject, which shows that mode's widgets and
 * points the SetItem delegate at SetShopItem or SetHouseItem. SetSelection then loads categories
 * from the selector, and SetData opens the first available one. The nested serializable classes
 * wrap the inspector widgets; their UIPointerDownUpElements callbacks act only when status is
 * false. Awake wires each callback once, and OnDisable hides the preview and drops the money
 * subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreAndHome : IPanelElementUI {

    #region Windows

    [Serializable]
    public class ShopHeadLine {
        public GameObject HeadLinePanel;
        public Text Money;

        /// <summary>
        /// SetActive is called only when the state actually changes.
        /// </summary>
        public void Active (bool status) {
            if (HeadLinePanel.activeSelf != status) {
                HeadLinePanel.SetActive(status);
            }
        }

        public void Set (int count) {
            Money.text = count.ToString();
        }
    }

    [Serializable]
    public class BuyButtons {
        public BuyButton[] Buttons;
        public UIPointerDownUpElements BuyButtonsTrigger;

        public Sprite ActiveSprite;
        public Sprite DeactiveSprite;

        private Action<int> callback;

        /// <summary>
        /// Each call adds another handler to the trigger, so calling Init twice would run the
        /// callback twice per tap.
        /// </summary>
        public void Init (Action<int> call) {
            callback = call;
            BuyButtonsTrigger.Callback += OnClickButtonTrigger;
        }
        /// <summary>
        /// Calls with status true are ignored; on false, the button index is passed on, and
        /// OnClickBuyButton reads it as a currency type.
        /// </summary>
        void OnClickButtonTrigger (int id, bool status) {
            if (status) {
                return;
            }
            if (callback != null) {
                callback(id);
            }
        }

        /// <summary>
        /// Sprite and clickability are set from the same flag, so an inactive button both looks
        /// inactive and ignores taps.
        /// </summary>
        public void Set (int id, string str, bool active, bool withIcon, Sprite sprite) {
            BuyButton bb = Buttons[id];
            bb.Set(str, sprite, withIcon);
            BuyButtonsTrigger.SetTriggerSprite(id, (active) ? ActiveSprite : DeactiveSprite);
            BuyButtonsTrigger.ActiveClickable(id, active);
        }

        /// <summary>
        /// Only trigger 0's visual is toggled, but the texts of every entry in Buttons follow the
        /// status.
        /// </summary>
        public void Active (bool status) {
            BuyButtonsTrigger.ShowVisual(0, status);
            for (int i = 0; i < Buttons.Length; i++) {
                Buttons[i].Active(status);
            }
        }

        [Serializable]
        public class BuyButton {
            public Text PriceText;
            public Image IconCurrency;

            public Text Message;

            public void Active (bool status) {
                PriceText.enabled = status;
                IconCurrency.enabled = status;
                Message.enabled = status;
            }

            /// <summary>
            /// With an icon, the price text and currency sprite show str; without one, only Message
            /// shows str.
            /// </summary>
            public void Set (string str, Sprite sprite, bool withIcon) {

                PriceText.enabled = withIcon;
                Message.enabled = !withIcon;
                IconCurrency.enabled = withIcon;
                if (withIcon) {
                    IconCurrency.sprite = sprite;
                    PriceText.text = str;
                } else {
                    Message.text = str;
                }
            }
        }
    }

    [Serializable]
    public class HouseHeadLine {
        public GameObject HeadLinePanel;

        public Text[] Names;
        public UIPointerDownUpElements Buttons;

        public Sprite ActiveSprite;
        public Sprite DeactiveSprite;

        Action<int> callback;

        /// <summary>
        /// Labels are filled up to the shorter of the two arrays; extra labels keep their current
        /// text.
        /// </summary>
        public void Init (Action<int> call, string[] names) {
            Buttons.Callback += OnClickButtons;
            for (int i = 0; i < Names.Length; i++) {
                if (i < names.Length) {
                    Names[i].text = names[i];
                }
            }
            callback = call;
        }

        void OnClickButtons (int id, bool status) {
            if (status) {
                return;
            }
            if (callback != null) {
                callback(id);
            }
        }

        public void Active (bool status) {
            if (HeadLinePanel.activeSelf != status) {
                HeadLinePanel.SetActive(status);
            }
        }

        /// <summary>
        /// Every tab is reset to the inactive sprite first, so only tab id ends up highlighted.
        /// </summary>
        public void Set (int id) {
            Buttons.SetAllTriggerSprite(DeactiveSprite);
            Buttons.SetTriggerSprite(id, ActiveSprite);
        }
    }

    [Serializable]
    public class HouseButtons {
        public Text Message;
        public UIPointerDownUpElements ButtonTrigger;

        public Sprite ActiveSprite;
        public Sprite DeactiveSprite;

        Action callback;

        public void Init (Action call) {
            callback = call;
            ButtonTrigger.Callback += OnClickButtonTrigger;
        }
        void OnClickButtonTrigger (int id, bool status) {
            if (status) {
                return;
            }
            if (callback != null) {
                callback();
            }
        }

        /// <summary>
        /// Works like BuyButtons.Set but always targets trigger 0, with no icon.
        /// </summary>
        public void Set (string str, bool active) {
            Message.text = str;
            ButtonTrigger.SetTriggerSprite(0, (active) ? ActiveSprite : DeactiveSprite);
            ButtonTrigger.ActiveClickable(0, active);
        }

        public void Active (bool status) {
            ButtonTrigger.ShowVisual(0, status);
            Message.enabled = status;
        }
    }
    [Serializable]
    public class ViewModel {
        public RawImage Img;
        /// <summary>
        /// Side length of the square render texture; it is read only when Init first creates the
        /// texture.
        /// </summary>
        public int SizeRT = 256;

        RenderTexture rt;
        GameObject lastGO;

        System.Collections.Generic.Dictionary<int, GameObject> models = new System.Collections.Generic.Dictionary<int, GameObject>(10);

        /// <summary>
        /// The render texture is created and bound to Img once, but it is handed to the
        /// CameraViewModel singleton on every call.
        /// </summary>
        public void Init () {
            if (rt == null) {
                rt = new RenderTexture(SizeRT, SizeRT, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
                Img.texture = rt;
            }
            CameraViewModel.I.SetRenderTexture(rt);

        }

        /// <summary>
        /// The previous preview object is destroyed before the next one is fetched, so lastGO is
        /// the only preview this class keeps alive.
        /// </summary>
        public void Set (Model item) {
            if (lastGO != null) {
                UnityEngine.Object.Destroy(lastGO, 0f);
            }
            lastGO = item.GetObject();
            CameraViewModel.I.Set(lastGO);
        }

        /// <summary>
        /// Destroys every non-null object held in models and empties it; returns at once when there
        /// is nothing to clear.
        /// </summary>
        public void Clear () {
            if (models.Count == 0) {
                return;
            }
            foreach (var itm in models.Values) {
                if (itm != null) {
                    UnityEngine.Object.Destroy(itm);
                }
            }
            models.Clear();
        }

        /// <summary>
        /// The camera's object is checked for destruction before use; hiding also clears the held
        /// models.
        /// </summary>
        public void Active (bool state) {
            if (!CameraViewModel.I.gameObject.IsDestroyed()) {
                CameraViewModel.I.Active(state);
            }
            if (!state) {
                Clear();
            }
        }
    }
    [Serializable]
    public class WindowItems {
        public PropertyItems Property;
        public UIPointerDownUpElements PrevNextButtons;
        public ItemsInfo InfoItems;
        public Text Count;

        [Serializable]
        public class PropertyItems {
            [Serializable]
            public class PropertyStats {
                public Text Name;
                public Slider Slider;

                public void Set (Stats _stats) {
                    Name.text = _stats.Name;
                    Slider.value = _stats.Value;
                    Active(true);
                }

                public void Active (bool status) {
                    GameObject tmp = Slider.gameObject;
                    if (tmp.activeSelf != status) {
                        tmp.SetActive(status);
                    }
                    if (Name.enabled != status) {
                        Name.enabled = status;
                    }
                }
            }

            public PropertyStats[] stats;

            /// <summary>
            /// A null array leaves the rows unchanged. Otherwise, rows past the array or with an
            /// empty Name are hidden; for example, four rows and two named stats show rows 0 and 1
            /// and hide rows 2 and 3.
            /// </summary>
            public void Set (Stats[] local_stats) {
                if (local_stats == null) {
                    return;
                }
                for (int i = 0; i < stats.Length; i++) {
                    if (i < local_stats.Length && !string.IsNullOrEmpty(local_stats[i].Name)) {
                        stats[i].Set(local_stats[i]);
                    } else {
                        stats[i].Active(false);
                    }
                }
            }
        }

        public void Init (Action<int, bool> PrevNextCallback) {
            PrevNextButtons.Callback += PrevNextCallback;
        }

        /// <summary>
        /// Any Available value other than 1 shows the lock image.
        /// </summary>
        public void Set (Model item, int ind, int count) {
            InfoItems.Set(item.Name, item.Available != 1, item.GetCount());
            Property.Set(item.ViewStats());
            SetCount(ind,count);
        }

        [Serializable]
        public class ItemsInfo {
            public Text Name;
            public Image LockImg;

            public Image IconItem;
            public Text Count;

            /// <summary>
            /// The item icon is shown only when a count string is given.
            /// </summary>
            public void Set (string _name, bool isLock, string count = "") {
                Name.text = _name;
                IconItem.enabled = !string.IsNullOrEmpty(count);
                Count.text = count;
                LockImg.enabled = isLock;
            }
        }

        /// <summary>
        /// Shows a one-based position, so current 2 of 5 reads "3/5"; with fewer than two items the
        /// text is blank.
        /// </summary>
        public void SetCount(int current, int count) {
            if (count < 2) {
                Count.text = string.Empty;
            } else {
                Count.text = (current + 1) + "/" + count;
            }
        }
    }

    [Serializable]
    public class WindowCategories {
        public UIShopContainer[] Categories;
        public UIPointerDownUpElements CategoryButtons;

        public Sprite ActiveCategory;
        public Sprite DeactiveCategory;

        /// <summary>
        /// Must run once, since the callback is added with += and every container receives the
        /// shared active and inactive sprites.
        /// </summary>
        public void Init (Action<int, bool> callback) {
            CategoryButtons.Callback += callback;
            for (int i = 0; i < Categories.Length; i++) {
                Categories[i].Init(ActiveCategory, DeactiveCategory);
            }
        }

        /// <summary>
        /// Containers beyond the data count are hidden; data entries beyond the container count get
        /// no container.
        /// </summary>
        public void Set (UIDataCategoriesWindow data) {
            int count = data.Categories.Length;
            for (int i = 0; i < Categories.Length; i++) {
                if (i < count) {
                    Categories[i].Set(data.Categories[i]);
                } else {
                    Categories[i].Active(false);
                }
            }
        }

        /// <summary>
        /// An out-of-range index leaves the highlight unchanged; otherwise all are cleared and one
        /// is set.
        /// </summary>
        public void SetActiveCategory (int activeCategory) {
            if (activeCategory < 0 || activeCategory >= Categories.Length) {
                return;
            }
            for (int i = 0; i < Categories.Length; i++) {
                Categories[i].SetActiveSprite(false);
            }
            Categories[activeCategory].SetActiveSprite(true);
        }
    }

    #endregion

    /// <summary>
    /// Category source, stored by SetSelection and read by SetData.
    /// </summary>
    ISelectionCategoryItems cntr;
    UIDataCategoriesWindow CategoriesData = new UIDataCategoriesWindow();
    public WindowItems Items;
    public WindowCategories Categories;

    /// <summary>
    /// Current positions; countCategories and countItems are zero until SetData and SetCategory
    /// fill them, and that blocks navigation.
    /// </summary>
    int indexCategory;
    int indexItem;
    int countCategories;
    int countItems;
    /// <summary>
    /// Category whose Types array the item index walks through.
    /// </summary>
    DataCategory curCat;

    //Shop
    public ShopHeadLine ShopHead;
    public BuyButtons ButtonsStore;
    IStore storeCntrl;
    IShopModel shopModel;

    //House
    public HouseHeadLine HouseHead;
    public HouseButtons ButtonsHouse;
    IHouseElement houseCntrl;
    IHouseModel houseModel;

    public ViewModel ModelView;

    /// <summary>
    /// Chosen by SetTypeObject; SetCategory and navigation call it without a null check, so a mode
    /// must be set first.
    /// </summary>
    Action SetItem;

    /// <summary>
    /// The button id is 0 or 1, so id + id - 1 steps by -1 or +1. With three items, prev at index 0
    /// gives -1 and wraps to 2, and next at index 2 gives 3 and wraps to 0.
    /// </summary>
    void OnClickNextPrevButton (int id, bool status) {
        if (status) {
            return;
        }

        if (countCategories == 0 || countItems == 0) {
            return;
        }

        indexItem = indexItem + id + id - 1;
        if (indexItem < 0) {
            indexItem = curCat.Types.Length - 1;
        } else if (indexItem == curCat.Types.Length) {
            indexItem = 0;
        }
        SetItem();
    }

    /// <summary>
    /// Reacts on release only, and only for ids within the loaded categories.
    /// </summary>
    void OnClickCategoryButtons (int id, bool status) {
        if (status || id < 0 || id >= CategoriesData.Categories.Length) {
            return;
        }

        SetCategory(id);
    }

    /// <summary>
    /// Old preview models are cleared and the panel is activated before loading, because
    /// SetCategory does nothing unless isActive is 1.
    /// </summary>
    public void SetSelection (ISelectionCategoryItems control) {
        ModelView.Clear();
        Active(true);
        cntr = control;
        SetData();
    }

    /// <summary>
    /// indItem is not checked against the category size here; SetShopItem and SetHouseItem return
    /// early when it is past the end.
    /// </summary>
    public void SetCategory (int indCateg, int indItem = 0) {

        if (isActive != 1 || indCateg < 0 || indItem < 0 || indCateg >= CategoriesData.Categories.Length) {
            return;
        }

        indexCategory = indCateg;
        indexItem = indItem;
        curCat = CategoriesData.Categories[indexCategory];
        countItems = curCat.Types.Length;
        Categories.SetActiveCategory(indexCategory);

        SetItem();
    }

    #region Shop

    /// <summary>
    /// The button index is cast to a currency type; after a successful buy the item is redrawn so
    /// its status and price text update.
    /// </summary>
    void OnClickBuyButton (int currencyType) {
        if (shopModel.Buy((CurrencyType)currencyType)) {
            SetShopItem();
        }
    }

    /// <summary>
    /// SetTypeObject runs before SetSelection so that SetItem already points at SetShopItem when
    /// SetData opens a category.
    /// </summary>
    public void SetStore (ISelectionCategoryItems selector, IStore control) {
        storeCntrl = control;
        SetTypeObject(MyObjectType.SHOP);
        // Removing the handler before adding it keeps a single OnChangeMoney subscription across
        // repeated SetStore calls.
        PlayerController.I.ControlMoney.Change -= OnChangeMoney;
        PlayerController.I.ControlMoney.Change += OnChangeMoney;
        // Shows the current balance at once instead of waiting for the next change.
        OnChangeMoney(PlayerController.I.ControlMoney.Money);
        SetSelection(selector);
    }

    /// <summary>
    /// Only button 0, the money price, is filled. A price with an icon shows for CanBuy and
    /// NoCanBuyForCurrency, and any other status shows the store's message; the button is clickable
    /// only on CanBuy.
    /// </summary>
    void SetShopItem () {
        if (indexItem >= curCat.Types.Length) {
            return;
        }

        shopModel = storeCntrl.GetShopModel(curCat.ID, curCat.Types[indexItem]);
        Model item = shopModel.GetModel;
        Items.Set(item, indexItem, curCat.Types.Length);
        ModelView.Set(item);

        StatusModelShop status = shopModel.GetStatus(CurrencyType.MONEY);
        bool withIcon = status == StatusModelShop.CanBuy || status == StatusModelShop.NoCanBuyForCurrency;
        string message = withIcon ? shopModel.GetPrice(CurrencyType.MONEY).ToString() : storeCntrl.StatusMessage(status);
        ButtonsStore.Set(0, message, status == StatusModelShop.CanBuy, withIcon, SpriteData.I.Money);
    }

    void OnChangeMoney (int count) {
        ShopHead.Set(count);
    }
    #endregion

    #region House

    /// <summary>
    /// Select receives whether the item is usable; the item is redrawn only when Select returns
    /// true.
    /// </summary>
    void OnClickHouseButton () {
        if (houseModel.Select(houseModel.GetStatus() == StatusModelHouse.CanUse)) {
            SetHouseItem();
        }
    }

    /// <summary>
    /// The tab index equals the house type cast to int.
    /// </summary>
    public void SetHouse (ISelectionCategoryItems selector, IHouseElement control) {
        houseCntrl = control;
        SetTypeObject(MyObjectType.HOUSE);
        HouseHead.Set((int)control.GetHouseType());
        SetSelection(selector);
    }

    /// <summary>
    /// Clickability comes from CanSelect, given whether the status is CanUse.
    /// </summary>
    void SetHouseItem () {
        if (indexItem >= curCat.Types.Length) {
            return;
        }

        houseModel = houseCntrl.GetHouseModel(curCat.ID, curCat.Types[indexItem]);
        Model item = houseModel.GetModel;
        Items.Set(item, indexItem, curCat.Types.Length);
        ModelView.Set(item);

        StatusModelHouse status = houseModel.GetStatus();
        ButtonsHouse.Set(houseCntrl.StatusMessage(status), houseModel.CanSelect(status == StatusModelHouse.CanUse));
    }

    #endregion

    /// <summary>
    /// Wires every widget once; each Init adds handlers with +=.
    /// </summary>
    private void Awake () {
        Items.Init(OnClickNextPrevButton);
        Categories.Init(OnClickCategoryButtons);
        ButtonsStore.Init(OnClickBuyButton);
        ButtonsHouse.Init(OnClickHouseButton);
    }

    /// <summary>
    /// The player's money event is unsubscribed only while the player object still exists.
    /// </summary>
    private void OnDisable () {
        ModelView.Active(false);
        if (!PlayerController.I.gameObject.IsDestroyed()) {
            PlayerController.I.ControlMoney.Change -= OnChangeMoney;
        }
    }

    /// <summary>
    /// Counts are zeroed first so that navigation taps are ignored until a category is opened. The
    /// first category marked Available becomes current, and the preview image stays visible only if
    /// one is found.
    /// </summary>
    void SetData () {
        countCategories = countItems = 0;
        ModelView.Init();

        CategoriesData.Categories = cntr.GetCategories();
        countCategories = CategoriesData.Categories.Length;
        Categories.Set(CategoriesData);
        ModelView.Img.enabled = countCategories > 0;
        bool isFind = false;
        for (int i = 0; i < CategoriesData.Categories.Length; i++) {
            if (CategoriesData.Categories[i].Available) {
                SetCategory(i);
                isFind = true;
                break;
            }
        }
        ModelView.Img.enabled = isFind;
        if (!isFind) {
            // Nothing available: no item is shown, and Select or Buy takes no tap.
            Items.InfoItems.Set(string.Empty, false);
            Items.Property.Set(new Stats[0]);
            Items.SetCount(0, 0);
            // The active shop headline, set by SetTypeObject, tells which mode's button to blank.
            if (ShopHead.HeadLinePanel.activeSelf) {
                ButtonsStore.Set(0, string.Empty, false, false, null);
            } else {
                ButtonsHouse.Set(string.Empty, false);
            }
        }
    }

    /// <summary>
    /// Each widget is shown only for its own mode. A type that is neither SHOP nor HOUSE hides both
    /// sets and leaves SetItem as it was.
    /// </summary>
    void SetTypeObject (MyObjectType type) {
        ButtonsHouse.Active(type == MyObjectType.HOUSE);
        ButtonsStore.Active(type == MyObjectType.SHOP);

        HouseHead.Active(type == MyObjectType.HOUSE);
        ShopHead.Active(type == MyObjectType.SHOP);

        if (type == MyObjectType.SHOP) {
            SetItem = SetShopItem;
        }
        if (type == MyObjectType.HOUSE) {
            SetItem = SetHouseItem;
        }
    }
}
