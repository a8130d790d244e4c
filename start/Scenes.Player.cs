// The player's part of scenes 2 and 3: the character and its controller, the camera, the joystick
// and touch pad, the HUD (health, armour, money, attack, jump, crouch, packs, pause), death and
// respawn, the screen fade, the user dialogs, the police stars' keeper, packs and saving; and the
// prefabs of the money drop and its "+N" popup.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UserDialogMessage;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The player's character (CharacterInfo, Healther, Weapon with WeaponsData, MeleeCombat, ThirdPC...). </summary>
        public static GameObject PlayerObject;
        /// <summary> The HUD root (GameMenu) under the Canvas, and the game panel (UIGamePanel) in it, hidden in cutscenes. </summary>
        public static GameObject Hud, GamePanel;
        /// <summary> The camera rig (FreeLookCam, CameraSwitcher); its child MainCamera holds the Camera. </summary>
        public static GameObject CameraRig;
        /// <summary> PlayerController, WalkLifeController, PackagesControl, ControllerSavingInfo and the PoliceController. </summary>
        public static GameObject GameControl;
        public static Transform PlayerRespawnPlace;

        static partial void PlayerResources()
        {
            EngineHost.RegisterResource("Prefab/TakenMoneyView", EngineHost.Prefab("TakenMoneyView", go =>
            {
                go.AddComponent<RectTransform>();
                Label(go, "Text", "");
                go.AddComponent<UIMoneyTake>();
            }));
            EngineHost.RegisterResource("Prefab/Money", EngineHost.Prefab("Money", go =>
            {
                go.AddComponent<BoxCollider>().isTrigger = true;
                go.AddComponent<BabloDropItem>().CountMoney = 100;
            }));
        }

        static partial void BuildPlayer(bool tutorial)
        {
            // An overlay canvas: its centre is the screen's, so a UI object's position is in pixels.
            Canvas.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            CanvasScaler scaler = Canvas.AddComponent<CanvasScaler>();

            PlayerRespawnPlace = new GameObject("PlayerRespawnPlace").transform;
            PlayerRespawnPlace.position = new Vector3(5f, 0f, 5f);
            CharacterInfo player = Character("Player", Vector3.zero, true);
            PlayerObject = player.gameObject;

            CameraRig = new GameObject("CameraRig");
            var camera = new GameObject("MainCamera") { tag = "MainCamera" };
            camera.transform.SetParent(CameraRig.transform, false);
            camera.transform.localPosition = new Vector3(0f, 3f, -5f);
            camera.transform.localRotation = Quaternion.Euler(15f, 0f, 0f);
            FreeLookCam look = CameraRig.AddComponent<FreeLookCam>();
            look.cam = camera.AddComponent<Camera>();
            look.camTrans = camera.transform;
            look.thisTrans = CameraRig.transform;
            CameraRig.AddComponent<CameraSwitcher>().MainCamera = look;

            // PlayerController starts first: PackagesControl takes the Healther it set in its own Start.
            GameControl = new GameObject("GameControl");
            GameControl.AddComponent<PlayerController>().PlayerTarget = player;
            Hud = Child(Canvas, "GameMenu");
            Hud.AddComponent<GameMenu>();
            GamePanel = Child(Hud, "GamePanel");
            GamePanel.AddComponent<UserInterfaceCallback>();
            BuildControls(scaler);
            BuildHud(GameControl.AddComponent<PackagesControl>());

            GameObject damage = Child(Canvas, "VisualDamagePanel");
            damage.AddComponent<Image>().color = new Color(1f, 0f, 0f, 0.3f);
            damage.SetActive(false);
            BuildDialog();
            GameObject black = Child(Canvas, "ScreenBlack");
            black.AddComponent<ControllerScreenBlack>().Image = black.AddComponent<Image>();
            black.GetComponent<Image>().color = Color.black;

            WalkLifeController life = GameControl.AddComponent<WalkLifeController>();
            life.VisualDamagePanel = damage;
            life.PlayerRespawnPlace = PlayerRespawnPlace;
            GameControl.AddComponent<ControllerSavingInfo>();
            GameControl.AddComponent<PoliceController>();
        }

        /// <summary> A character as its prefab holds it, standing at the position; the player's has Player next. </summary>
        public static CharacterInfo Character(string name, Vector3 position, bool player = false)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            CharacterInfo info = go.AddComponent<CharacterInfo>();
            if (player)
            {
                go.tag = "Player";
                go.AddComponent<Player>();
            }
            go.AddComponent<Rigidbody>();
            // Placeholder clips: walking (Forward 0.5) goes 2 m/s, running (Forward 1) 4 m/s.
            EngineHost.SetRootMotion(go.AddComponent<Animator>(), "Forward", 4f);
            CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
            capsule.center = new Vector3(0f, 1f, 0f);
            capsule.radius = 0.3f;
            capsule.height = 2f;
            Healther health = go.AddComponent<Healther>();
            health.Health = health.Armor = 100;
            health.isLived = true;
            new GameObject("Blood", typeof(ParticleSystem)).transform.SetParent(go.transform, false);
            Weapon weapon = go.AddComponent<Weapon>();
            weapon.data = go.AddComponent<WeaponsData>();
            weapon.data.AvailableWeapons = new System.Collections.Generic.List<PropertiesWeapon>();
            weapon.data.CurrentWeapons = new System.Collections.Generic.List<PropertiesWeapon>();
            weapon.CurrentTypeWeapon = WeaponsSubTypes.FISTS;
            go.AddComponent<MeleeCombat>();
            go.AddComponent<ThirdPC>();
            go.AddComponent<ImprovedAICharacterControl>();
            go.AddComponent<MyCharScript>();
            go.AddComponent<ViewCarSeat>();
            go.AddComponent<ControllerInvKinem>();
            go.AddComponent<ControllerBabloDrop>();

            // The HP bar over the head: the foreground shrinks from the left as health drops.
            var bar = new GameObject("SliderHP");
            bar.transform.SetParent(go.transform, false);
            bar.transform.localPosition = new Vector3(0f, 2.3f, 0f);
            var back = new GameObject("Background", typeof(SpriteRenderer));
            back.transform.SetParent(bar.transform, false);
            back.GetComponent<SpriteRenderer>().sprite = new Sprite();
            var fore = new GameObject("Foreground", typeof(SpriteRenderer));
            fore.transform.SetParent(bar.transform, false);
            fore.GetComponent<SpriteRenderer>().sprite = new Sprite();
            SliderForUnit slider = go.AddComponent<SliderForUnit>();
            slider.Background = back.transform;
            slider.Foreground = fore.transform;
            slider.Target = go.transform;
            slider.GO = bar.transform;
            return info;
        }

        /// <summary> The joystick (bottom left), the touch pad (its two areas) and the buttons the thumbs press. </summary>
        static void BuildControls(CanvasScaler scaler)
        {
            GameObject stick = UiAt(GamePanel, "Joystick", -440f, -200f, 200f);
            stick.AddComponent<Image>();
            GameObject thumb = UiAt(stick, "Thumb", 0f, 0f, 80f);
            thumb.AddComponent<Image>();
            stick.AddComponent<JoyMobile>().Thumb = (RectTransform)thumb.transform;

            GameObject pad = Child(GamePanel, "TouchControl");
            for (int id = 0; id < 2; id++)
            {
                // Area 0 is the right half of the screen, area 1 the whole screen.
                GameObject area = UiAt(pad, "TouchPad", id == 0 ? 320f : 0f, 0f, id == 0 ? 640f : 1280f);
                TouchArea touch = area.AddComponent<TouchArea>();
                touch.ID = id;
                touch.Image = area.AddComponent<Image>();
            }
            ManualTouch manual = pad.AddComponent<ManualTouch>();
            SetField(manual, "ThisCanvas", scaler);
            SetField(manual, "controlStyle", ManualTouch.ControlStyle.Relative);

            GameObject attack = UiAt(GamePanel, "AttackButton", 520f, -200f, 160f);
            var elements = attack.AddComponent<UIPointerDownUpElements>();
            elements.Elements = new[] { new UIPointerDownUpElements.Element { Image = attack.AddComponent<Image>() } };
            ButtonAttack button = attack.AddComponent<ButtonAttack>();
            button.Button = elements;
            button.HandsOn = new Sprite();
            button.HandsOff = new Sprite();
            button.ShootOn = new Sprite();
            button.ShootOff = new Sprite();
            GamePanel.AddComponent<UIGamePanel>().AttackButton = button;

            Button(GamePanel, "JumpButton", 400f, -260f, UserInterfaceCallback.OnClickJump);
            Button(GamePanel, "CrouchButton", 400f, -140f, UserInterfaceCallback.OnClickCrouch);
        }

        /// <summary> Health and armour sliders, the money counter, the pack buttons and the pause menu. </summary>
        static void BuildHud(PackagesControl packs)
        {
            GameObject info = UiAt(GamePanel, "InfoPanel", -480f, 300f, 300f);
            UIInfoPanel panel = info.AddComponent<UIInfoPanel>();
            panel.HealthSlider = UiAt(info, "HealthSlider", 0f, 20f, 300f).AddComponent<Slider>();
            panel.ArmorSlider = UiAt(info, "ArmorSlider", 0f, -20f, 300f).AddComponent<Slider>();

            GameObject money = UiAt(GamePanel, "BabloBar", 480f, 300f, 200f);
            money.AddComponent<UIBabloBar>().moneyLabelText = Label(money, "MoneyText", "0");

            Button(GamePanel, "HealthPackButton", -560f, 100f, packs.UseHealthPackage);
            Button(GamePanel, "ArmorPackButton", -560f, 0f, packs.UseArmorPackage);

            GameObject pause = Child(Hud, "Pause");
            UIPausePanel pausePanel = pause.AddComponent<UIPausePanel>();
            pausePanel.Panel = Child(pause, "PausePanel");
            pausePanel.Panel.AddComponent<Image>();
            Label(pausePanel.Panel, "Title", "Pause");
            Button(pausePanel.Panel, "ResumeButton", 0f, 0f, () => pausePanel.Active(false));
            Button(GamePanel, "PauseButton", 600f, 320f, () => pausePanel.Active(true));
        }

        /// <summary> The user dialog: a message with an image, accept (with its icon) and cancel. </summary>
        static void BuildDialog()
        {
            GameObject root = Child(Canvas, "UserDialog");
            ControllerUserDialogMessage dialog = root.AddComponent<ControllerUserDialogMessage>();
            dialog.Panel = Child(root, "DialogPanel");
            dialog.Panel.AddComponent<Image>();
            dialog.MainText = Label(dialog.Panel, "DialogText", "");
            dialog.MainImage = UiAt(dialog.Panel, "DialogImage", 0f, 80f, 100f).AddComponent<Image>();
            dialog.AcceptButton = Button(dialog.Panel, "AcceptButton", -120f, -100f, null);
            dialog.AcceptText = dialog.AcceptButton.GetComponentInChildren<Text>();
            dialog.AcceptImage = UiAt(dialog.AcceptButton.gameObject, "AcceptIcon", -60f, 0f, 40f).AddComponent<Image>();
            dialog.CancelButton = Button(dialog.Panel, "CancelButton", 120f, -100f, null);
            dialog.CancelText = dialog.CancelButton.GetComponentInChildren<Text>();
            dialog.AdVideoSprite = new Sprite();
        }

        /// <summary> A UI object at x, y from its parent's centre, size by size pixels. </summary>
        public static GameObject UiAt(GameObject parent, string name, float x, float y, float size)
        {
            GameObject go = Child(parent, name);
            var rt = (RectTransform)go.transform;
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(size, size);
            return go;
        }

        public static Text Label(GameObject parent, string name, string text)
        {
            Text label = Child(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary> A button with its image and a text of its name, calling onClick as its inspector would. </summary>
        public static Button Button(GameObject parent, string name, float x, float y, UnityAction onClick)
        {
            GameObject go = UiAt(parent, name, x, y, 100f);
            Button button = go.AddComponent<Button>();
            button.image = go.AddComponent<Image>();
            Label(go, "Text", name.Replace("Button", ""));
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary> Sets a private [SerializeField] field, as the inspector does. </summary>
        public static void SetField(Object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                  .SetValue(target, value);
        }
    }
}
