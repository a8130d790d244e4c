/*
 * Checks start-up and persistence. The scene 0 load menu picks the tutorial or the level from the
 * Tutorial key. The console program runs commands from standard input against the prefs file named
 * by GAME_PREFS. Player data is saved to PlayerPrefs and loaded back through GLOBAL_STATIC_INFO,
 * with value rules applied on load. Further tests cover named save records, the autosave
 * component, which counts unscaled time, and the string conversions in CombineAndParserData.
 * PrefsPath is the file the prefs are written to, so tests read it directly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary> Issue 2: the start, the player data, the autosave and the data conversions. </summary>
    public class StartTests : GameTest
    {
        LoadMenu StartMenu()
        {
            // One frame lets the menu's start-up run before it is looked up.
            EngineHost.LoadScene(0);
            Input.Frame();
            return Object.FindObjectOfType<LoadMenu>();
        }

        [Fact]
        public void FirstRunLoadsTheTutorialBehindTheLoadingPanel()
        {
            PlayerPrefs.SetString("Money", "500");
            LoadMenu menu = StartMenu();

            // With no Tutorial key, the menu keeps its own panel hidden, shows the loading panel,
            // stores Tutorial as 0 and loads scene 3. The preset Money string is read into the
            // player data along the way.
            Assert.False(menu.MenuPanel.activeSelf);
            Assert.True(menu.LoadingPanel.gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", -1));
            Assert.Equal(500, GLOBAL_STATIC_INFO.PD.Money);
            Input.Wait(0.1f);
            Assert.Equal(3, EngineHost.ActiveScene);
        }

        [Fact]
        public void FinishedTutorialLoadsTheLevel()
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            StartMenu();
            Input.Wait(0.1f);
            Assert.Equal(2, EngineHost.ActiveScene);
        }

        [Fact]
        public void StartProgramShowsTheChosenSceneAndKeepsTheTutorialKey()
        {
            // The program takes its prefs file from GAME_PREFS and its commands from standard
            // input: wait 0.5, then show, which prints the current scene.
            System.Environment.SetEnvironmentVariable("GAME_PREFS", PrefsPath);
            var stdout = new StringWriter();
            System.Console.SetIn(new StringReader("wait 0.5\nshow\n"));
            System.Console.SetOut(stdout);
            try { Assert.Equal(0, GameStart.Program.Main(new string[0])); }
            finally
            {
                // Restoring standard output and clearing the variable in finally keeps a failed
                // run from affecting later tests.
                System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
                System.Environment.SetEnvironmentVariable("GAME_PREFS", null);
            }
            Assert.Contains("scene 3", stdout.ToString());
            // The file holds key and value separated by a tab, here the Tutorial 0 stored on first
            // run.
            Assert.Contains("Tutorial\t0", File.ReadAllText(PrefsPath));
        }

        [Fact]
        public void PlayerDataSurvivesARestart()
        {
            var pd = GLOBAL_STATIC_INFO.PD;
            GLOBAL_STATIC_INFO.UseLocalData();
            pd.Money = 1234;
            pd.CountHealthPackage = 5;
            pd.Music = 0.25f;
            pd.CountAmmoWeapons[3] = 77;
            GLOBAL_STATIC_INFO.SavePlayerData();

            // Pointing PlayerPrefs at the saved file and zeroing the fields before loading means
            // the checked values can only come from what was saved.
            EngineHost.PlayerPrefsPath = PrefsPath;
            pd.Money = 0;
            pd.CountHealthPackage = 0;
            pd.CountAmmoWeapons[3] = 0;
            GLOBAL_STATIC_INFO.LoadPlayerData();

            Assert.Equal(1234, pd.Money);
            Assert.Equal(5, pd.CountHealthPackage);
            Assert.Equal(0.25f, pd.Music);
            Assert.Equal(77, pd.CountAmmoWeapons[3]);
            // Health packages are stored as int.MaxValue minus the count, so 5 is kept as
            // 2147483642.
            Assert.Equal((int.MaxValue - 5).ToString(), PlayerPrefs.GetString("HealthPackage"));
        }

        [Fact]
        public void LoadingAppliesTheDataRules()
        {
            PlayerPrefs.SetString("Money", "99999999");
            PlayerPrefs.SetString("PlayerHealth", "0");
            PlayerPrefs.SetString("Sound", "1.5");
            PlayerPrefs.SetString("ArmorPackage", "");
            PlayerPrefs.SetString("OpenWeapons", "1=1|9=1");
            // On load, money above the cap becomes MaxMoney and zero health becomes full health.
            // Sound 1.5 is capped to 1, and an empty armor value becomes 0. Weapon 9 in the open
            // list is dropped, and weapon 0 reads 0.
            GLOBAL_STATIC_INFO.PD.Load();

            var pd = GLOBAL_STATIC_INFO.PD;
            Assert.Equal(GLOBAL_STATIC_INFO.MaxMoney, pd.Money);
            Assert.Equal(GLOBAL_STATIC_INFO.MaxPlayerHealth, pd.CurrentHealth);
            Assert.Equal(1f, pd.Sound);
            Assert.Equal(0, pd.CountArmorPackage);
            Assert.Equal(1, pd.OpenWeapons[1]);
            Assert.Equal(0, pd.OpenWeapons[0]);
            Assert.False(pd.OpenWeapons.ContainsKey(9));
        }

        [Fact]
        public void RecordsAreAddedOnceSavedOneByOneAndRemoved()
        {
            string value = "a";
            // Keys match regardless of case. The lower-case duplicate does not replace the first
            // record, and saving by testRecord writes under the stored name TestRecord. Removing
            // by TESTRECORD then stops any later save from writing b.
            GLOBAL_STATIC_INFO.AddSaveRecord("TestRecord", s => value = s, () => value);
            GLOBAL_STATIC_INFO.AddSaveRecord("testrecord", s => { }, () => "second");
            GLOBAL_STATIC_INFO.AddSaveRecord("", s => { }, () => "empty");

            GLOBAL_STATIC_INFO.PD.SaveOneElement("TestRecord");
            Assert.Equal("a", PlayerPrefs.GetString("TestRecord"));
            Assert.Contains("TestRecord", File.ReadAllText(PrefsPath));
            value = "c";
            GLOBAL_STATIC_INFO.PD.SaveOneElement("testRecord");
            Assert.Equal("c", PlayerPrefs.GetString("TestRecord"));
            Assert.False(PlayerPrefs.HasKey("testRecord"));

            GLOBAL_STATIC_INFO.RemoveRecord("TESTRECORD");
            value = "b";
            GLOBAL_STATIC_INFO.PD.SaveOneElement("TestRecord");
            // Neither the single save nor the full save writes the removed record, so the stored
            // value stays c.
            GLOBAL_STATIC_INFO.PD.Save();
            Assert.Equal("c", PlayerPrefs.GetString("TestRecord"));
        }

        [Fact]
        public void AutosaveRunsEveryIntervalOfUnscaledTimeUnlessStopped()
        {
            int saves = 0;
            GLOBAL_STATIC_INFO.UseLocalData();
            GLOBAL_STATIC_INFO.PreSave += () => saves++;
            var saver = new GameObject("Saver").AddComponent<ControllerSavingInfo>();
            // With time scale 0, scaled time stands still, so saves can only come from unscaled
            // time. The 10 s interval fires between 9.9 and 10.1 s, and again between 19.6 and
            // 20.2 s.
            Time.timeScale = 0f;

            Input.Wait(9.9f);
            Assert.Equal(0, saves);
            Input.Wait(0.2f);
            Assert.Equal(1, saves);
            Input.Wait(9.5f);
            Assert.Equal(1, saves);
            Input.Wait(0.6f);
            Assert.Equal(2, saves);

            // Setting Stop halts autosave: 25 more seconds add no save.
            saver.Stop = true;
            Input.Wait(25f);
            Assert.Equal(2, saves);
            Time.timeScale = 1f;
        }

        [Fact]
        public void ConversionsRoundTripAndSkipBadPieces()
        {
            // Each pair writes a collection out and reads it back unchanged, including negative
            // values, a long beyond int range and the byte-array form.
            var ii = new Dictionary<int, int> { { 5, 7 }, { 8, -9 } };
            Assert.Equal(ii, CombineAndParserData.ConvertStringTo_iiDict(CombineAndParserData.Convert_iiDict_ToString(ii, '|'), '|'));
            var il = new Dictionary<int, long> { { 1, 5000000000L } };
            Assert.Equal(il, CombineAndParserData.ConvertStringTo_int_long_Dictionary(CombineAndParserData.Convert_ilDict_ToString(il, ';'), ';'));
            var ss = new Dictionary<string, string> { { "a", "b" }, { "c", "d" } };
            Assert.Equal(ss, CombineAndParserData.ConvertStringTo_ssDict(CombineAndParserData.Convert_ssDict_ToString(ss, ';'), ';'));
            Assert.Equal(ss, CombineAndParserData.Convert_bATo_ssDict(CombineAndParserData.Convert_ssDict_To_bA(ss, ';'), ';'));
            Assert.Equal("1;2;3", CombineAndParserData.Convert_IntA_ToString(new[] { 1, 2, 3 }, ';'));

            // Bad pieces are zeroed or skipped. A non-number in an int list becomes 0, and pairs
            // without = or with two = are left out. A string pair with an extra _ is dropped, and
            // null input gives an empty result.
            Assert.Equal(new[] { 1, 0, 2 }, CombineAndParserData.ConvertStringTo_IA("1;x;2", ';'));
            Assert.Equal(new Dictionary<int, int> { { 1, 2 } }, CombineAndParserData.ConvertStringTo_iiDict("1=2|5|6=7=8", '|'));
            Assert.Equal(new Dictionary<string, string> { { "k", "v" } }, CombineAndParserData.ConvertStringTo_ssDict("k_v;a_b_c", ';'));
            Assert.Empty(CombineAndParserData.Convert_bATo_ssDict(null, ';'));
            Assert.Equal(string.Empty, CombineAndParserData.Convert_iiDict_ToString(null, '|'));

            // Parsers return the given default for empty or null text and otherwise parse it, as
            // 12 against a default of 4 shows.
            Assert.Equal(4, CombineAndParserData.StrToInt("", 4));
            Assert.Equal(2.5f, CombineAndParserData.StrToFloat(null, 2.5f));
            Assert.Equal(6L, CombineAndParserData.StrToLong("", 6L));
            Assert.Equal(12, CombineAndParserData.StrToInt("12", 4));
        }
    }
}
