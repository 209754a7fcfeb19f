using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test launches the game through the host, in its own data folder, and drives it as a player would.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            Engine.Out = Log;
            Launcher.Boot();
        }

        protected static GameConstants GC => PrefabsContainer.instance.gameConstants;
        protected static void Frames(int n) => Engine.Step(n);
        protected static void Seconds(float s) => Engine.StepSeconds(s);
        protected static void Tap(string obj, string method, string arg = null) =>
            Assert.StartsWith("tapped", Commands.Tap(obj, method, arg));
        protected static T Live<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
        protected static void NoExceptions() => Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));

        public void Dispose()
        {
            Engine.Out = Console.Out;
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
