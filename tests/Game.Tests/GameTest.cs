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
            UnityEngine.Random.InitState(7); // the same draws every run
            Launcher.Boot();
        }

        protected static GameConstants GC => PrefabsContainer.instance.gameConstants;
        protected static void Frames(int n) => Engine.Step(n);
        protected static void Seconds(float s) => Engine.Step(Math.Max(1, (int)Math.Ceiling(s / Engine.FrameStep)));
        /// <summary>Presses the named button (a name or a path's last parts), as the typed tap does.</summary>
        protected static void Tap(string button) => Assert.StartsWith("pressed", Commands.Tap(button));
        /// <summary>Runs frames until the condition holds, for at most the given seconds of scaled time; says whether it held.</summary>
        protected static bool Within(float seconds, System.Func<bool> condition)
        {
            for (float end = Time.time + seconds; Time.time < end || Time.timeScale == 0; Frames(1))
                if (condition()) return true;
            return condition();
        }
        /// <summary>Holds the joystick towards the target until the player stands within reach of it, then lets go (the match camera looks along z).</summary>
        protected static void WalkTo(Transform target, float reach = 1)
        {
            Transform player = LevelManager.instance.player.transform;
            Assert.True(Within(10, () =>
            {
                Vector3 d = target.position - player.position;
                d.y = 0;
                Assert.StartsWith("axis", Commands.Axis(d.x / d.magnitude, d.z / d.magnitude));
                return d.magnitude < reach;
            }));
            Commands.Axis(0, 0);
        }
        /// <summary>Leaves the enemy in the ring one life point, walks within a jab's reach and jabs whenever both fighters are idle until it is down.</summary>
        protected static void KnockOut()
        {
            GC.Enemies_Life[GC.Enemy_CurrentActive - 1] = 1;
            WalkTo(LevelManager.instance.enemy.transform, 1.6f);
            Assert.True(Within(5, () =>
            {
                if (AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle)
                    Tap("Button_Jab_Cross");
                return GC.enemyLife <= 0;
            }));
        }
        protected static T Live<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
        protected static void NoExceptions() => Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));

        /// <summary>Loads the match as the versus screen does, for a team of the given size.</summary>
        protected static void LoadMatch(int teamSize = 1, GameConstants.GameMode mode = GameConstants.GameMode.MAP_MATCH)
        {
            Frames(2);
            GC.mode = mode;
            GC.TotalPlayers = teamSize;
            for (int i = 0; i < teamSize; i++) GC.SetSelectedEnemy(i, 6 + i);
            ControllerScript.LoadGamePlayScene();
            Frames(2);
        }

        /// <summary>Loads the match and skips the entrance with the warm-up's start button (twice, as a player taps it).</summary>
        protected static void StartFight(int teamSize = 1, GameConstants.GameMode mode = GameConstants.GameMode.MAP_MATCH)
        {
            LoadMatch(teamSize, mode);
            SkipEntrance();
            Seconds(4);
        }

        /// <summary>Taps the warm-up's start button each time it shows (4 s into the entrance, then 4 s after the enemy's).</summary>
        protected static void SkipEntrance(int taps = 2)
        {
            for (int i = 0; i < taps; i++)
            {
                Assert.True(Within(5, () => GameObject.Find("StartButton") != null));
                Tap("StartButton");
            }
        }

        public void Dispose()
        {
            Engine.Out = Console.Out;
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
