/*
 * UI tests for a running game: each test first loads the level through Level, then drives it with
 * taps, stick moves, frames and timed waits, and reads the results back from the live object tree.
 * Find, TextOf and Shown look objects up by the end of their hierarchy path. Sounds collects the
 * voice clips that are playing at that moment. Most timing checks put one wait just short of an
 * expected moment and the next just past it. For example, waits of 4.9 s and then 0.2 s place an
 * event at about 5 s. Nearly every test ends by asserting that the engine logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using GameMaps;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 8: dialogs, hints, the phone, building entry, timers, the map and the small widgets. </summary>
    public class UiTests : GameTest
    {
        /// <summary>
        /// Setting the Tutorial pref to 1 before loading the menu scene sends the menu to scene 2.
        /// The tutorial tests expect scene 3 when the pref is not set. The 0.2 s wait gives the
        /// menu time to switch scenes before the check.
        /// </summary>
        void Level()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            EngineHost.LoadScene(0);
            Input.Wait(0.2f);
            Assert.Equal(2, EngineHost.ActiveScene);
        }

        /// <summary> The live object whose path ends with the given one. </summary>
        static GameObject Find(string path) =>
            EngineHost.Objects().First(go => PathOf(go.transform).EndsWith("/" + path) || go.name == path);

        /// <summary>
        /// Builds a slash path from the root down, such as "Canvas/MacroDialog/Text". Find matches
        /// either a suffix that starts on a "/" boundary or an exact name. It takes the first live
        /// object that matches, and First throws when nothing does.
        /// </summary>
        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        static string TextOf(string path) => Find(path).GetComponent<Text>().text;

        /// <summary>
        /// activeInHierarchy is false if any parent is inactive, so this checks whether the object
        /// is really visible, not just its own flag.
        /// </summary>
        static bool Shown(string path) => Find(path).activeInHierarchy;

        /// <summary>
        /// "One shot audio" is the name Unity gives the temporary object made by
        /// AudioSource.PlayClipAtPoint, so this counts the clips played that way that still exist.
        /// </summary>
        static AudioSource[] Sounds() =>
            EngineHost.Objects().Where(go => go.name == "One shot audio").Select(go => go.GetComponent<AudioSource>()).ToArray();

        [Fact]
        public void DialogShowsItsLinesPlaysItsVoiceAtThePlayerAndSkips()
        {
            Level();
            bool done = false;
            var lines = MissionsDialogs.GetDialog(1, 0);
            // The final true puts the dialog on the large macro panel. The callback flips done
            // only when the whole dialog has finished.
            MissionsDialogs.PlayDialog(1, 0, () => done = true, true);
            Input.Frame();
            Assert.True(Shown("MacroDialog"));
            Assert.False(Shown("MiniDialog"));
            Assert.Equal(lines[0].text, TextOf("MacroDialog/Text"));
            AudioSource voice = Assert.Single(Sounds());
            Assert.EndsWith("ENG_M2_D1_S1", voice.clip.name);
            Assert.True(voice.isPlaying);
            // The voice is played at the position of whatever the player controls at that moment.
            Assert.Equal(Player.CurrentObjectPlayerControl.position, voice.transform.position);

            // Skipping shows the second line at once, and its own voice clip starts with it.
            Input.Run("tap SkipDialog");
            Assert.Equal(lines[1].text, TextOf("MacroDialog/Text"));
            Input.Wait(lines[1].time + 0.1f);
            Assert.False(Shown("MacroDialog"));
            Assert.Contains(Sounds(), s => s.clip.name.EndsWith("ENG_M2_D1_S2"));
            // The panel has closed, but the end callback has not run yet. It runs within the next
            // 1.5 s.
            Assert.False(done);
            Input.Wait(1.5f);
            Assert.True(done);

            // Without the flag, the same call uses the mini panel.
            MissionsDialogs.PlayDialog(1, 1);
            Input.Frame();
            Assert.True(Shown("MiniDialog"));
            Assert.Equal(MissionsDialogs.GetDialog(1, 1)[0].text, TextOf("MiniDialog/Text"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void DialogRecordsKeepTheirTimesAndDefaults()
        {
            Level();
            var dialog = UIControllerDialog.I;
            // Three texts with two times: "a" stays 2 s and "b" has a time of 0. Traced: "b"
            // appears at about 2.0 s, is still up at 6.9 s and has become "c" by 7.2 s. So a zero
            // time falls back to about 5 s.
            dialog.ManualShow(new[] { "a", "b", "c" }, new[] { 2f, 0f }, false);
            Input.Frame();
            Assert.Equal("a", TextOf("MiniDialog/Text"));
            Input.Wait(2.1f);
            Assert.Equal("b", TextOf("MiniDialog/Text"));
            Input.Wait(4.8f);
            Assert.Equal("b", TextOf("MiniDialog/Text"));
            Input.Wait(0.3f);
            Assert.Equal("c", TextOf("MiniDialog/Text"));
            // An empty array and an empty string both leave "c" on screen, so they neither replace
            // the shown text nor start a new one.
            dialog.ManualShow(new string[0]);
            dialog.ManualShow("", true, 1f);
            Input.Frame();
            Assert.Equal("c", TextOf("MiniDialog/Text"));
            // A time of -1 also falls back to about 5 s. "d" survives 6 s of deep pause and is
            // still shown after it ends, so the countdown is held while DeepPaused is set. It then
            // hides within 5.2 s.
            dialog.ManualShow("d", true, -1f);
            dialog.DeepPaused = true;
            Input.Wait(6f);
            dialog.DeepPaused = false;
            Input.Frame();
            Assert.Equal("d", TextOf("MacroDialog/Text"));
            Input.Wait(5.2f);
            Assert.False(dialog.IsDialogShow);

            // A clip's pause is its length unless given; a clip that does not pause starts with the next.
            var explicitTime = new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D3_S1", 1f);
            // The second clip is built to not hold the queue. The third has no given time, so its
            // time is taken from its clip length, asserted to be over 1 s.
            var notPausing = new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D3_S2", true);
            var plain = new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D3_S2");
            Assert.Equal(plain.audio.length, plain.time);
            Assert.True(plain.time > 1f);
            bool done = false;
            MissionsDialogs.PlayDialogAudio(new[] { explicitTime, notPausing, plain }, () => done = true);
            Input.Frame();
            // The first clip plays alone for its 1 s. After that the non-pausing clip and the
            // plain one start together, giving three sounds. done is set only once the plain
            // clip's time has run out, by which point no sounds are left.
            Assert.Single(Sounds());
            Input.Wait(1f);
            Assert.Equal(3, Sounds().Length);
            Input.Wait(plain.time - 0.1f);
            Assert.False(done);
            Input.Wait(0.2f);
            Assert.True(done);
            Assert.Empty(Sounds());
        }

        [Fact]
        public void HintAndQuickMessageHideAfterTheirTimeAndANewTextRestartsIt()
        {
            Level();
            var hints = ControllerHintMessage.ControllerHintMessage.I;
            // A time of 0 still shows the hint and lets it hide later.
            hints.Registry("first", 0f);
            Assert.Equal("first", TextOf("HintPanel/Text"));
            Input.Wait(4f);
            hints.Registry("second", 2f);
            // An empty text is ignored. "second" stays, and it hides on its own 2 s, between 1.9
            // and 2.1 s, not on the 9 s passed here.
            hints.Registry("", 9f);
            Input.Wait(1.9f);
            Assert.True(Shown("HintPanel"));
            Assert.Equal("second", TextOf("HintPanel/Text"));
            Input.Wait(0.2f);
            Assert.False(Shown("HintPanel"));

            var quick = QuickMessageController.Instance;
            Assert.False(quick.QuickMessagePanel.activeSelf);
            quick.SetText("hello");
            Input.Wait(3f);
            // A new text restarts the timer. With -1 it uses about 5 s: still shown at 4.9 s and
            // hidden by 5.1 s after the restart.
            quick.SetText("again", -1f);
            Input.Wait(4.9f);
            Assert.Equal("again", TextOf("QuickMessage/Text"));
            Assert.True(quick.QuickMessagePanel.activeSelf);
            Input.Wait(0.2f);
            Assert.False(quick.QuickMessagePanel.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void MetMoneyConditionRingsThePhoneAndAnswerPlaysTheCallersDialog()
        {
            Level();
            // Money of 999 meets no call for 6 s. At 1000 the phone rings after about 5 s, between
            // 4.9 and 5.1 s.
            PlayerController.I.ControlMoney.Money = 999;
            Input.Wait(6f);
            Assert.False(Shown("PhonePanel"));
            PlayerController.I.ControlMoney.Money = 1000;
            Input.Wait(4.9f);
            Assert.False(Shown("PhonePanel"));
            Input.Wait(0.2f);
            Assert.True(Shown("PhonePanel"));
            Assert.Equal("X", TextOf("CallerName"));
            Assert.True(Find("Phone").GetComponent<AudioSource>().isPlaying);

            // Answering hides the phone, logs the answer event and plays the caller's dialog. The
            // phone stays busy until the dialog ends, within about 10 s.
            Input.Run("tap Answer");
            Assert.False(Shown("PhonePanel"));
            Assert.Contains("USER_ACTION_EVENTS:{ PhoneCall answer }", UserAnalytics.Messages);
            Assert.Equal("You has one thousand!", TextOf("MacroDialog/Text"));
            Assert.True(MobilePhoneControl.I.InAction);
            Input.Wait(10.2f);
            Assert.False(Shown("MacroDialog"));
            Assert.False(MobilePhoneControl.I.InAction);
            // A condition that has already rung does not ring again, even 40 s later.
            Input.Wait(40f);
            Assert.False(Shown("PhonePanel"));

            // A condition set from outside is kept and checked: with the pistol open, Y rings.
            var test = Find("Conditions").GetComponent<TestConditions>();
            // The first entry of OpenWeapons is set before the condition type is changed. The
            // getter must return the type that was set, and the new condition rings within 5.1 s.
            GLOBAL_STATIC_INFO.PD.OpenWeapons[0] = 1;
            test.CondType = ConditionType.GUN_AVAILABLE;
            Assert.Equal(ConditionType.GUN_AVAILABLE, test.CondType);
            Input.Wait(5.1f);
            Assert.Equal("Y", TextOf("CallerName"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void PhoneQueueRingsInOrderRejectSendsToTheBackAndDeathRejects()
        {
            Level();
            var conditions = ConditionsController.Instance;
            var talked = new List<string>();
            // Only A has an end event and only B has a reject event, so the talked list records
            // which caller ended and which was rejected.
            Caller a = new Caller("A") { dialogText = new[] { "a" } }, b = new Caller("B") { dialogText = new[] { "b" } };
            a.EndTalkingEvent = () => talked.Add("A");
            b.RejectTalkingEvent = () => talked.Add("B rejected");
            // A third caller, also named A, is queued after A and B. The first ring comes about 5
            // s later and is A.
            conditions.Action(a);
            conditions.Action(b);
            conditions.Action(new Caller("A"));
            Input.Wait(5.1f);
            Assert.Equal("A", TextOf("CallerName"));
            // Rejecting A hides the phone and logs it. The next caller rings after about 30 s,
            // between 29.8 and 30.1 s, and it is B.
            Input.Run("tap Reject");
            Assert.False(Shown("PhonePanel"));
            Assert.Contains("USER_ACTION_EVENTS:{ PhoneCall reject }", UserAnalytics.Messages);
            Input.Wait(29.8f);
            Assert.False(Shown("PhonePanel"));
            Input.Wait(0.3f);
            Assert.Equal("B", TextOf("CallerName"));

            // Dying while B rings counts as a reject of B and hides the phone.
            Player.Info.GetComponent<Healther>().TakeDamage(1000, true);
            Assert.Equal(new[] { "B rejected" }, talked);
            Assert.False(Shown("PhonePanel"));
            Input.Wait(31f);
            // After the respawn the player has full health of 100. A rings next, within 31.5 s.
            Input.Run("tap AcceptButton");
            Assert.Equal(100, Player.Info.GetComponent<Healther>().Health);
            Input.Wait(31.5f);
            Assert.Equal("A", TextOf("CallerName"));
            // A death during the talk: A leaves when it ends, and B rings again after the respawn.
            Input.Run("tap Answer");
            // Dying while A's talk runs does not drop A's end event. It fires within 5.1 s, and B
            // rings again about 31.5 s after the respawn.
            Player.Info.GetComponent<Healther>().TakeDamage(1000, true);
            Input.Wait(5.1f);
            Assert.Equal(new[] { "B rejected", "A" }, talked);
            Input.Run("tap AcceptButton");
            Input.Wait(31.5f);
            Assert.Equal("B", TextOf("CallerName"));
            Assert.True(Shown("PhonePanel"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AFinishedDialogTellsItsListenersOnceAndAMiniOneAlsoTellsTheMicroListeners()
        {
            Level();
            var dialog = UIControllerDialog.I;
            int ends = 0, microEnds = 0;
            dialog.OnDialogWasShown += () => ends++;
            dialog.OnMicroDialogWasShown += () => microEnds++;
            // A mini dialog that ends raises both events, once each.
            dialog.ManualShow("mini", false, 1f);
            Input.Wait(1.5f);
            Assert.False(Shown("MiniDialog"));
            Assert.Equal(new[] { 1, 1 }, new[] { ends, microEnds });
            // A macro dialog raises only the general event, so the counts go from 1 and 1 to 2 and
            // 1.
            dialog.ManualShow("macro", true, 1f);
            Input.Wait(1.5f);
            Assert.False(Shown("MacroDialog"));
            Assert.Equal(new[] { 2, 1 }, new[] { ends, microEnds });
        }

        [Fact]
        public void TimersRunScaledOrUnscaledAndStopUpdateAndDeepPauseActOnThem()
        {
            Level();
            var timers = TimerController.Instance;
            var log = new List<string>();
            // At time scale 0 only unscaled timers advance. The scaled one fires 1.1 s after the
            // scale goes back to 1. The stopped timer never fires.
            Time.timeScale = 0f;
            timers.AddTimer(1f, () => log.Add("scaled"));
            timers.AddTimer(1f, () => log.Add("unscaled"), true);
            timers.StopTimer(timers.AddTimer(0.5f, () => log.Add("stopped"), true));
            Input.Wait(1.1f);
            Assert.Equal(new[] { "unscaled" }, log);
            Time.timeScale = 1f;
            Input.Wait(1.1f);
            Assert.Equal(new[] { "unscaled", "scaled" }, log);

            int id = timers.AddTimer(1f, () => log.Add("old"));
            // Updating keeps the id and replaces both the time and the action, so "old" never
            // appears.
            Assert.Equal(id, timers.UpdateTimer(id, 2f, () => log.Add("updated")));
            timers.AddTimer(1f, () => log.Add("paused"), true);
            // During the 3 s deep pause nothing fires, not even the unscaled timer. After it,
            // "updated" fires within 0.9 s, and "paused" fires only between 0.9 and 1.1 s.
            timers.DeepPauseTimers(true);
            Input.Wait(3f);
            Assert.Equal(2, log.Count);
            timers.DeepPauseTimers(false);
            Input.Wait(0.9f);
            Assert.Equal(new[] { "unscaled", "scaled", "updated" }, log);
            Input.Wait(0.2f);
            Assert.Equal("paused", log.Last());
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TimersTakeTheirIdsAndFireInTheirOrder()
        {
            Level();
            var timers = TimerController.Instance;
            var log = new List<int>();
            // Ids start at 0 and count up. A null action gets NULL_ID and creates no timer.
            int a = timers.AddTimer(1f, () => log.Add(0));
            int b = timers.AddTimer(1f, () => log.Add(1));
            int c = timers.AddTimer(0.5f, () => log.Add(2));
            Assert.Equal(new[] { 0, 1, 2 }, new[] { a, b, c });
            Assert.Equal(TimerController.NULL_ID, timers.AddTimer(1f, null));
            timers.StopTimer(a);
            // After timer 0 is stopped the next id is 3, not 0. Once 3 is stopped, an update with
            // NULL_ID makes a new timer that takes 3 again.
            Assert.Equal(3, timers.AddTimer(9f, () => log.Add(3)));
            timers.StopTimer(3);
            Assert.Equal(3, timers.UpdateTimer(TimerController.NULL_ID, 9f, () => log.Add(3), true));
            // An update with a null action returns NULL_ID, and id 3 is free afterwards because d
            // gets it. An unknown id such as 7 also returns NULL_ID.
            Assert.Equal(TimerController.NULL_ID, timers.UpdateTimer(3, 1f, null));
            Assert.Equal(TimerController.NULL_ID, timers.UpdateTimer(7, 1f, () => log.Add(7)));
            int d = timers.AddTimer(1f, () => log.Add(4));
            Input.Wait(1.1f);
            // Traced order: the 0.5 s timer (2) fires first, then d (4) ahead of b (1), though
            // both have 1 s. Stopped timer a never logs.
            Assert.Equal(new[] { 2, 4, 1 }, log);
            Assert.Equal(3, d);

            // The last timer's action stops an earlier one: the timers left still fire, nothing throws.
            int e = timers.AddTimer(5f, () => log.Add(5));
            timers.AddTimer(2f, () => log.Add(6));
            // At 1 s this action stops e, which is due at 5 s. The 2 s timer still fires, so the
            // log gains only 6.
            timers.AddTimer(1f, () => timers.StopTimer(e));
            Input.Wait(6f);
            Assert.Equal(new[] { 2, 4, 1, 6 }, log);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void RightPanelPagesLegendDrawerAndSelectButtons()
        {
            Level();
            Input.Run("tap TasksButton");
            Assert.True(Shown("TasksPage"));
            // The selected page's button turns half-transparent black. The other button's alpha is
            // 0 until it is selected, and then it becomes 0.5.
            Assert.Equal(new Color(0f, 0f, 0f, 0.5f), Find("TasksButton").GetComponent<Image>().color);
            Assert.Equal(0f, Find("MapButton").GetComponent<Image>().color.a);
            Input.Run("tap MapButton");
            Assert.False(Shown("TasksPage"));
            Assert.Equal(0.5f, Find("MapButton").GetComponent<Image>().color.a);

            var legend = (RectTransform)Find("Legend").transform;
            Assert.Equal(131f, legend.anchoredPosition.x);
            // The tap swaps the sprite and moves the legend 20 units at once, from 131 to 111. It
            // reaches -131 within 0.5 s. A second tap moves it 20 units back, to -111.
            Input.Run("tap LegendButton");
            Assert.Equal("LegendOpen", Find("LegendButton").GetComponent<Image>().sprite.name);
            Assert.Equal(111f, legend.anchoredPosition.x, 3);
            Input.Wait(0.5f);
            Assert.Equal(-131f, legend.anchoredPosition.x);
            Input.Run("tap LegendButton");
            Assert.Equal(-111f, legend.anchoredPosition.x, 3);

            Input.Run("tap SettingsButton");
            Assert.True(Shown("Settings"));
            // No select buttons that no code listens to.
            Assert.Null(Object.FindObjectOfType<SelectElementByClick>());
            Input.Run("tap CloseSettings");
            Assert.False(Shown("Settings"));

            // A legend without a button hides its panel and is enabled without a fault.
            var bare = new GameObject("BareLegend");
            bare.SetActive(false);
            var bareLegend = bare.AddComponent<LegendControl>();
            bareLegend.currentRect = new GameObject("BarePanel").AddComponent<RectTransform>();
            bare.SetActive(true);
            Assert.False(bareLegend.currentRect.gameObject.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void SpinnerPauseMessageFadingFlickingAndFlashingTextsAndTheTaskView()
        {
            Level();
            Time.timeScale = 0f;
            var spinner = Find("Loading").GetComponent<IndicatorLoading>();
            // At time scale 0 the spinner still turns: 0.5 s of unscaled time brings it to 90°.
            spinner.GoLoading = true;
            Input.Wait(0.5f);
            Assert.Equal(90f, spinner.transform.eulerAngles.z, 1);
            spinner.GoLoading = false;
            Time.timeScale = 1f;

            var pause = Find("DeepPauseMessage").GetComponent<UIDeepPauseMessage>();
            pause.SetParameters("Paused");
            Assert.True(Shown("DeepPauseMessage"));
            Assert.Equal("Paused", TextOf("DeepPauseMessage/Text"));
            pause.Active(false);
            Assert.False(Shown("DeepPauseMessage"));

            var fade = Find("FadeText").GetComponent<FadeText>();
            fade.Text = "Saved";
            // The text starts nearly transparent, is fully opaque by 0.6 s, stays until at least
            // 1.5 s and is gone by 1.7 s.
            fade.Show(1f);
            Assert.True(fade.gameObject.activeSelf);
            Assert.True(fade.GetComponent<Text>().color.a < 0.1f);
            Input.Wait(0.6f);
            Assert.True(fade.GetComponent<Text>().color.a >= 1f);
            Input.Wait(0.9f);
            Assert.True(fade.gameObject.activeSelf);
            Input.Wait(0.2f);
            Assert.False(fade.gameObject.activeSelf);

            var flick = Find("FlickText").GetComponent<TextFlick>();
            Text flickText = flick.GetComponent<Text>();
            flick.StartFlick(Color.red, 1f, 0.25f);
            // A second StartFlick while one is running changes nothing, so the color stays red,
            // not black. The text swaps between red and white about every 0.3 s, ends white by 1.2
            // s and stops invoking Flick.
            flick.StartFlick(Color.black);
            Input.Frame();
            Assert.Equal(Color.red, flickText.color);
            Input.Wait(0.3f);
            Assert.Equal(Color.white, flickText.color);
            Input.Wait(0.3f);
            Assert.Equal(Color.red, flickText.color);
            Input.Wait(0.6f);
            Assert.Equal(Color.white, flickText.color);
            Assert.False(flick.IsInvoking("Flick"));

            // While this caller rings, the Answer image changes from white to green and back about
            // every half second.
            ConditionsController.Instance.Action(new Caller("C"));
            Input.Wait(5.1f);
            Image answer = Find("Answer").GetComponent<Image>();
            Assert.Equal(Color.white, answer.color);
            Input.Wait(0.6f);
            Assert.Equal(Color.green, answer.color);
            Input.Wait(0.5f);
            Assert.Equal(Color.white, answer.color);

            var task = Find("Task").GetComponent<TasksView>();
            // A completed task shows gray text and the complete image. SetPosition sets the
            // anchored x.
            task.SetModel(new TasksModel { Description = "Find Zed", isComplete = true });
            task.SetPosition(40f);
            Assert.Equal("Find Zed", task.DescriptionText.text);
            Assert.Equal(Color.gray, task.DescriptionText.color);
            Assert.True(task.CompleteImage.gameObject.activeSelf);
            Assert.Equal(40f, ((RectTransform)task.transform).anchoredPosition.x);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void MapIconsFollowTheirObjectsShowByDistanceAndGoAndTheViewMovesToATappedIcon()
        {
            Level();
            Transform icons = Find("MapIcons").transform, minimap = Find("Minimap/Icons").transform;
            Assert.Equal(3, icons.childCount);
            Assert.Equal(3, minimap.childCount);
            // The shop's minimap icon is the third child, while on the big map it is the first.
            Transform shop = icons.GetChild(0), shopMini = minimap.GetChild(2), house = icons.GetChild(1), marker = icons.GetChild(2);
            Vector3 markerScale = marker.localScale;
            Input.Run("stick 0 1");
            Input.Wait(1f);
            Input.Run("stick 0 0");
            Transform player = Player.CurrentObjectPlayerControl;
            Assert.Equal(new Vector3(0f, 275f, -30f), shop.position);
            Vector3 offset = (Scenes.ShopDoor.transform.position - player.position) * 2.5f;
            float yaw = FreeLookCam.I.camTrans.eulerAngles.y;
            // Worked example: with the shop door 4 units east of the player, offset is (10, 0, 0).
            // At a yaw of 90° the rotation turns it into (0, 10, 0) on the minimap.
            Vector3 expected = Quaternion.Euler(0f, 0f, yaw) * new Vector3(offset.x, offset.z, 0f);
            Assert.InRange((shopMini.localPosition - expected).magnitude, 0f, 0.01f);
            // Icons and the player's map arrow sit at a height of 275 above their objects' x and
            // z. The minimap arrow turns by the camera yaw minus the player's own yaw.
            Assert.Equal(new Vector3(player.position.x, 275f, player.position.z), Find("PlayerMapArrow").transform.position);
            Assert.Equal(yaw - player.eulerAngles.y, Find("PlayerArrow").transform.localEulerAngles.z, 2);
            Assert.NotEqual(markerScale, marker.localScale);

            // At 100 units away the house icon hides on both maps, and at 20 it shows again.
            // Disabling the mission marker removes its icons from both maps.
            Scenes.HouseDoor.transform.position = new Vector3(100f, 0f, 0f);
            Input.Frame();
            Assert.False(house.gameObject.activeSelf);
            Assert.False(minimap.GetChild(1).gameObject.activeSelf);
            Scenes.HouseDoor.transform.position = new Vector3(20f, 0f, 0f);
            Input.Frame();
            Assert.True(house.gameObject.activeSelf);
            Assert.Equal(new Vector3(20f, 275f, 0f), house.position);
            Find("MissionMarker").SetActive(false);
            Input.Frame();
            Assert.Equal(2, icons.childCount);
            Assert.Equal(2, minimap.childCount);

            var zone = Find("Zone").GetComponent<MapZoneOwner>();
            SpriteRenderer art = zone.zoneRenderer;
            // The first owner change shows the new art at once and fades it in, half-transparent
            // at 0.5 s and opaque by 1.1 s. A later change fades out the old art, keeping its
            // sprite at 0.5 s, then fades in the new one, arriving at 1.5 s and ending white by
            // 2.1 s.
            zone.owner = MapZoneOwner.Owner.Martinez;
            Assert.Equal("MartinezZone", art.sprite.name);
            Input.Wait(0.5f);
            Assert.InRange(art.color.a, 0.4f, 0.6f);
            Input.Wait(0.6f);
            Assert.Equal(Color.white, art.color);
            zone.owner = MapZoneOwner.Owner.Player;
            Input.Wait(0.5f);
            Assert.Equal("MartinezZone", art.sprite.name);
            Assert.InRange(art.color.a, 0.4f, 0.6f);
            Input.Wait(1f);
            Assert.Equal("PlayerZone", art.sprite.name);
            Assert.InRange(art.color.a, 0.4f, 0.6f);
            Input.Wait(0.6f);
            Assert.Equal(Color.white, art.color);
            // Set back while the fade runs: the last owner and its art stay.
            zone.owner = MapZoneOwner.Owner.Martinez;
            Input.Wait(0.5f);
            zone.owner = MapZoneOwner.Owner.Player;
            Input.Wait(2f);
            Assert.Equal(MapZoneOwner.Owner.Player, zone.owner);
            Assert.Equal("PlayerZone", art.sprite.name);
            Assert.Equal(Color.white, art.color);

            // ToPlayer centers the map camera above the player at a height of 300 with
            // orthographic size 100. That gives a scale factor of 0.2, and each icon is scaled to
            // its base scale times 0.2.
            Input.Run("tap ToPlayer");
            Transform view = Find("MapCamera").transform;
            Assert.Equal(new Vector3(player.position.x, 300f, player.position.z), view.position);
            Assert.Equal(100f, view.GetComponent<Camera>().orthographicSize);
            Assert.Equal(0.2f, NewMapController.I.mapScaleFactor, 4);
            Assert.Equal(shop.GetComponent<MapIcon>().baseScale * 0.2f, shop.localScale);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void WalkingIntoADoorOpensThePromptEnterOpensTheBuildingCancelCloses()
        {
            Level();
            // Walking backward for up to 150 frames reaches the house door first. Exit closes the
            // prompt, and walking on reaches the gun shop door.
            Input.Run("stick 0 -1");
            for (int i = 0; i < 150 && !Shown("EnterPanel"); i++) Input.Frame();
            Assert.Equal("House", TextOf("EnterPanel/Text"));
            Input.Run("tap Exit");
            Assert.False(Shown("EnterPanel"));
            for (int i = 0; i < 150 && !Shown("EnterPanel"); i++) Input.Frame();
            Input.Run("stick 0 0");
            Assert.Equal("Gun shop", TextOf("EnterPanel/Text"));
            Assert.False(Shown("StoreAndHome"));
            // Entering the gun shop opens the shop with Glock as its first item and logs both the
            // building and the Gunshop action. The house later logs as "Open Other".
            Input.Run("tap Enter");
            Assert.False(Shown("EnterPanel"));
            Assert.True(Shown("ShopHead"));
            Assert.Equal("Glock", TextOf("Item/Name"));
            Assert.Contains("OpenInteractiveBulding: Gunshop", UserAnalytics.Messages);
            Assert.Contains("USER_ACTION_EVENTS:{ Open Gunshop }", UserAnalytics.Messages);
            Assert.DoesNotContain("USER_ACTION_EVENTS:{ Open Other }", UserAnalytics.Messages);

            Input.Run("tap ShopClose");
            Input.Run("stick 0 1");
            for (int i = 0; i < 150 && !Shown("EnterPanel"); i++) Input.Frame();
            Input.Run("stick 0 0");
            Input.Run("tap Enter");
            Assert.True(Shown("HouseHead"));
            Assert.False(Shown("ShopHead"));
            Assert.Contains("USER_ACTION_EVENTS:{ Open Other }", UserAnalytics.Messages);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
