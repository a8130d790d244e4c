// The UI services of the level: dialog subtitles, hints, quick messages, the phone and its
// conditions, the building entry with the shop's and the house's doors, the timers, the map and
// minimap with some mapped objects, and the small widgets; the map icon prefabs and the dialogs'
// voice clips (blank clips) for Resources.Load.
using GameMaps;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The voice clips per dialog of each mission, as MissionsDialogs.GetDialogAudio names them (_S1.._Sn). </summary>
        static readonly string[] VoiceClips = { "11111111111", "212111811", "1741311111211213131121" };

        /// <summary> The doors of the shop and the house, with their map marks. </summary>
        public static TriggerMapElement ShopDoor, HouseDoor;

        static partial void UiResources()
        {
            EngineHost.RegisterResource("Map/IconMap", EngineHost.Prefab("IconMap", go =>
            {
                MapIcon icon = go.AddComponent<MapIcon>();
                icon.GO = go;
                icon.Trans = go.transform;
                icon.Icon = go.AddComponent<SpriteRenderer>();
                icon.AnimControl = go.AddComponent<SpriteAnimations>();
            }));
            EngineHost.RegisterResource("Map/IconMiniMap", EngineHost.Prefab("IconMiniMap", go =>
            {
                MiniMapIcon icon = go.AddComponent<MiniMapIcon>();
                icon.GO = go;
                icon.Trans = go.AddComponent<RectTransform>();
                icon.Icon = go.AddComponent<Image>();
                icon.AnimControl = go.AddComponent<SelfAnimCanvas>();
            }));
            // Each clip is as long as its share of the dialog's subtitle time.
            string lang = GLOBAL_STATIC_INFO.RUL ? "RUS" : "ENG";
            // Each character of a VoiceClips string stands for one dialog of mission m, and d
            // indexes that dialog. The paths use m + 1 and d + 1, so mission 0, dialog 0, clip 1
            // becomes ".../ENG/M_1/ENG_M1_D1_S1" when RUL is false. The language is read once
            // here, so clips are registered only for the language in force at registration.
            for (int m = 0; m < VoiceClips.Length; m++)
                for (int d = 0; d < VoiceClips[m].Length; d++)
                {
                    // The total is reset for each dialog and summed over every subtitle line
                    // MissionsDialogs.GetDialog returns for it.
                    float time = 0f;
                    foreach (var line in MissionsDialogs.GetDialog(m, d)) time += line.time;
                    // Subtracting '0' turns the digit character into its value, so a '3' registers
                    // _S1, _S2 and _S3. With a '0' the inner loop never runs, so time / n is never
                    // computed.
                    int n = VoiceClips[m][d] - '0';
                    for (int s = 1; s <= n; s++)
                    {
                        string path = "Missions/MissionSounds/" + lang + "/M_" + (m + 1) + "/" + lang + "_M" + (m + 1) + "_D" + (d + 1) + "_S" + s;
                        // Dialog lines totalling 9 seconds with n = 3 give three clips of 3
                        // seconds each. The clip's name is its own resource path.
                        EngineHost.RegisterResource(path, new AudioClip { name = path, length = time / n });
                    }
                }
        }

        /// <summary>
        /// Only Level (scene 2) calls this, after it has created Canvas and BuildShops has run.
        /// Every UI object below is therefore a child of that level's canvas.
        /// </summary>
        static partial void BuildUi()
        {
            GameObject canvas = Canvas;
            new GameObject("Timers").AddComponent<TimerController>();

            // Dialog subtitles.
            var dialog = new GameObject("Dialogs").AddComponent<UIControllerDialog>();
            // The macro dialog gets a skip button, while the mini dialog has only its panel and
            // text.
            GameObject macro = Child(canvas, "MacroDialog"), mini = Child(canvas, "MiniDialog");
            dialog.MacroDialog = new UIPanelMacroDialog { Panel = macro, Text = UiText(macro, "Text"), SkipButton = Elements(macro, "SkipDialog") };
            dialog.MiniDialog = new UIPanelMiniDialog { Panel = mini, Text = UiText(mini, "Text") };

            // Hints and quick messages.
            GameObject hint = Child(canvas, "HintPanel");
            // The Text child is made before HintPanel is added on the next step. No field keeps
            // it, so it is reachable only as the hint panel's child named "Text".
            UiText(hint, "Text");
            // The controller sits on its own object, and its UI field points at the HintPanel on
            // the canvas object.
            new GameObject("Hints").AddComponent<ControllerHintMessage.ControllerHintMessage>().UI = hint.AddComponent<HintPanel>();
            var quick = new GameObject("QuickMessages").AddComponent<QuickMessageController>();
            quick.QuickMessagePanel = Child(canvas, "QuickMessage");
            quick.MessageText = UiText(quick.QuickMessagePanel, "Text");

            // The phone: conditions queue callers, the panel rings and answers.
            new GameObject("PhoneControl").AddComponent<MobilePhoneControl>();
            GameObject conditions = new GameObject("Conditions");
            conditions.AddComponent<ConditionsController>();
            conditions.AddComponent<TestConditions>();
            GameObject phone = Child(canvas, "Phone");
            // The ringtone is a blank two-second clip on the phone object's own AudioSource.
            phone.AddComponent<AudioSource>().clip = new AudioClip { name = "Ringtone", length = 2f };
            var mobile = phone.AddComponent<UIMobile>();
            mobile.MobilePhonePanel = Child(phone, "PhonePanel");
            mobile.CallerNameText = UiText(mobile.MobilePhonePanel, "CallerName");
            mobile.Buttons = Elements(mobile.MobilePhonePanel, "Answer", "Reject");
            // The first of the Buttons' elements flashes from white to green at 0.5 speed, both
            // for the flash and for the gap between flashes. PlayOnEnable starts it each time its
            // object is enabled.
            var ring = mobile.Buttons.Elements[0].Image.gameObject.AddComponent<SelfAnimCanvas>();
            ring.TA = SelfAnimCanvas.TypeAnimation.FlashColor;
            ring.Target = mobile.Buttons.Elements[0].Image;
            ring.PlayOnEnable = true;
            ring.SpeedPlayAnim = ring.SpeedBetweenAnim = 0.5f;
            ring.BeginColor = Color.white;
            ring.EndColor = Color.green;

            // Building entry: the prompt, and the doors of the shop and the house.
            new GameObject("EnterToBuilding").AddComponent<ControllerEnterToBuilding>();
            GameObject enter = Child(canvas, "EnterToHouse");
            var enterPanel = enter.AddComponent<EnterToHousePanel>();
            enterPanel.DCManager = DataControllers;
            enterPanel.EnterPanelUI = Child(enter, "EnterPanel").AddComponent<EnterToBuildingPanelUI>();
            enterPanel.EnterPanelText = UiText(enterPanel.EnterPanelUI.gameObject, "Text");
            // Neither button gets a click listener here, because UiButton is given null.
            enterPanel.EnterButton = UiButton(enterPanel.EnterPanelUI.gameObject, "Enter", null);
            enterPanel.ExitButton = UiButton(enterPanel.EnterPanelUI.gameObject, "Exit", null);
            // Each door is a 6 by 3 by 1 trigger with a map mark seen up to 50. The shop door is
            // at z -30 and the house door at z -15.
            ShopDoor = Door("ShopDoor", MappedObject.ObjectType.Gunshop, new Vector3(0f, 0f, -30f));
            HouseDoor = Door("HouseDoor", MappedObject.ObjectType.Other, new Vector3(0f, 0f, -15f));

            // The map: icons over the world at the map's height, the minimap on the canvas.
            var map = new GameObject("Map").AddComponent<MapObjectController>();
            map.mapIconsRoot = new GameObject("MapIcons").transform;
            map.mapIconsRoot.SetParent(map.transform);
            map.playerMapArrow = new GameObject("PlayerMapArrow").transform;
            map.playerMapArrow.SetParent(map.transform);
            // The player arrow sits at height 275, 25 below the map camera placed at 300.
            map.playerMapArrow.position = new Vector3(0f, 275f, 0f);
            var mapCamera = new GameObject("MapCamera").AddComponent<Camera>();
            mapCamera.transform.SetParent(map.transform);
            mapCamera.transform.position = new Vector3(0f, 300f, 0f);
            mapCamera.orthographicSize = 500f;
            // NewMapController shares the Map object with MapObjectController and is given the map
            // camera.
            map.gameObject.AddComponent<NewMapController>().ViewCamera = mapCamera;
            GameObject minimap = Child(canvas, "Minimap");
            // This cast holds because Child always creates its objects with a RectTransform.
            map.minimapIconsRoot = (RectTransform)Child(minimap, "Icons").transform;
            map.playerMinimapArrow = Child(minimap, "PlayerArrow").transform;
            MappedObject marker = Mark(new GameObject("MissionMarker"), MappedObject.ObjectType.MissionTarget, -1f);
            // The position is set after Mark, because Mark sets only the type, MaxDist, scaling
            // and sprite. The marker's MaxDist of -1 differs from the doors' 50.
            marker.transform.position = new Vector3(-40f, 0f, 40f);
            marker.isPulsing = true;
            var zone = new GameObject("Zone").AddComponent<MapZoneOwner>();
            zone.transform.SetParent(map.transform);
            zone.zoneRenderer = zone.gameObject.AddComponent<SpriteRenderer>();
            // The two zone sprites are given in a fixed order, index 0 then index 1.
            zone.zoneSprites = new[] { new Sprite { name = "PlayerZone" }, new Sprite { name = "MartinezZone" } };

            // The right panel: the map page (-1) with its legend, the tasks page, the settings.
            GameObject right = Child(canvas, "RightPanel");
            // The tasks page is index 0 in Panels, so TasksButton's SetPanel(0) shows it.
            // MapButton passes -1, which is not an index into Panels.
            var panel = right.AddComponent<RightPanel>();
            GameObject tasks = Child(right, "TasksPage");
            panel.Panels = new[] { tasks };
            // The image stored is the Image that UiButton added and assigned to the button.
            panel.MapButton = UiButton(right, "MapButton", () => panel.SetPanel(-1)).image;
            panel.PanelButtons = new[] { UiButton(right, "TasksButton", () => panel.SetPanel(0)).image };
            panel.SettingsPanel = Child(right, "Settings");
            UiButton(right, "SettingsButton", () => panel.OpenOrCloseSettings(true));
            UiButton(panel.SettingsPanel, "CloseSettings", () => panel.OpenOrCloseSettings(false));
            // Settings start hidden. SettingsButton opens them and CloseSettings closes them.
            panel.SettingsPanel.SetActive(false);
            var task = Child(tasks, "Task").AddComponent<TasksView>();
            task.DescriptionText = UiText(task.gameObject, "Description");
            task.CompleteImage = Child(task.gameObject, "Complete").AddComponent<Image>();
            task.TaskIcon = Child(task.gameObject, "Icon").AddComponent<Image>();
            GameObject mapPage = Child(right, "MapPage");
            // LegendControl is added to the legend button's own object and gets two sprites,
            // closed then open, plus the Legend child's RectTransform.
            var legend = UiButton(mapPage, "LegendButton", null).gameObject.AddComponent<LegendControl>();
            legend.LegendButtonSprites = new[] { new Sprite { name = "LegendClosed" }, new Sprite { name = "LegendOpen" } };
            legend.currentRect = (RectTransform)Child(mapPage, "Legend").transform;
            // The listener cannot be passed to UiButton, because the ViewCameraToIcon component
            // exists only after the button has been made. It is added on the next step instead.
            var toPlayer = UiButton(mapPage, "ToPlayer", null).gameObject.AddComponent<ViewCameraToIcon>();
            // GetComponent finds the Button that UiButton added to this same object.
            toPlayer.GetComponent<Button>().onClick.AddListener(toPlayer.ClickToIcon);
            toPlayer.ViewCamera = mapCamera.transform;
            toPlayer.Icon = map.playerMapArrow;

            // Small widgets.
            Child(canvas, "Loading").AddComponent<IndicatorLoading>().gameObject.SetActive(false);
            var pause = Child(canvas, "DeepPauseMessage").AddComponent<UIDeepPauseMessage>();
            pause.PanelText = UiText(pause.gameObject, "Text");
            pause.PanelObject = pause.gameObject;
            pause.Button = Elements(pause.gameObject, "Close");
            // The pause message is its own PanelObject and starts hidden.
            pause.gameObject.SetActive(false);
            // The Text component is added before FadeText and TextFlick, on the same object they
            // are added to.
            Child(canvas, "FadeText").AddComponent<Text>().gameObject.AddComponent<FadeText>();
            Child(canvas, "FlickText").AddComponent<Text>().gameObject.AddComponent<TextFlick>();
        }

        /// <summary>
        /// The door's TriggerMapElement.Type and its MappedObject mark receive the same type value.
        /// </summary>
        static TriggerMapElement Door(string name, MappedObject.ObjectType type, Vector3 position)
        {
            var door = new GameObject(name).AddComponent<TriggerMapElement>();
            door.transform.position = position;
            door.Type = type;
            var box = door.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(6f, 3f, 1f);
            Mark(door.gameObject, type, 50f);
            return door;
        }

        /// <summary>
        /// The sprite name comes from the enum name, so Gunshop gives "GunshopIcon" and
        /// MissionTarget gives "MissionTargetIcon". Every mark made here is map-scaleable.
        /// </summary>
        static MappedObject Mark(GameObject go, MappedObject.ObjectType type, float maxDist)
        {
            var mark = go.AddComponent<MappedObject>();
            mark.type = type;
            mark.MaxDist = maxDist;
            mark.isMapScaleable = true;
            mark.Sprite = new Sprite { name = type + "Icon" };
            return mark;
        }

        /// <summary>
        /// Creates a named child under the parent and returns only the Text component added to it.
        /// </summary>
        static Text UiText(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

        /// <summary>
        /// The Image is assigned to button.image so that callers such as the right panel can read
        /// it. A null click leaves onClick without a listener.
        /// </summary>
        static Button UiButton(GameObject parent, string name, UnityAction click)
        {
            GameObject go = Child(parent, name);
            var button = go.AddComponent<Button>();
            button.image = go.AddComponent<Image>();
            if (click != null) button.onClick.AddListener(click);
            return button;
        }
    }
}
