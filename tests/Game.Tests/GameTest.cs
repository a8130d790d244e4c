using System;
using System.IO;
using GameStart;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary> Each test starts with a clear stand-in and analytics, the start's scenes and its own PlayerPrefs file. </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".playerprefs");
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Commands Input;

        protected GameTest()
        {
            EngineHost.Clear();
            EngineHost.PlayerPrefsPath = PrefsPath;
            UserAnalytics.Messages.Clear();
            Scenes.Register();
            Input = new Commands(Output);
        }

        public virtual void Dispose()
        {
            EngineHost.Clear();
            EngineHost.PlayerPrefsPath = null;
            if (File.Exists(PrefsPath)) File.Delete(PrefsPath);
        }
    }
}
