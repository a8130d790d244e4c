// The start: does the Unity player's part for the game's scripts. It registers the scenes, loads
// scene 0 (the menu) and runs frames of 1/30 s, taking the player's input from stdin, one command
// a line (README lists them), until stdin ends; then it quits as the player would.
using System;
using System.IO;
using UnityEngine;

namespace GameStart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            EngineHost.PlayerPrefsPath = Environment.GetEnvironmentVariable("GAME_PREFS")
                ?? Path.Combine(Environment.CurrentDirectory, "game.playerprefs");
            Scenes.Register();
            EngineHost.LoadScene(0);
            var commands = new Commands(Console.Out);
            commands.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!commands.Run(line)) return 1;
            EngineHost.Quit();
            return 0;
        }
    }
}
