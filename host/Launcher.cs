using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
    /// <summary>What Unity does when the game is launched: a fresh player, the build's scenes, the first scene loaded.</summary>
    public static class Launcher
    {
        public static readonly string[] SceneOrder = { "MainMenuScene", "MapScene", "Wrestling_Match", "Victory Scene" };
        static Dictionary<FieldInfo, object> initialStatics;

        /// <summary>Starts the game as a new launch: the engine, the game's static state and the prefabs are fresh.</summary>
        public static void Boot()
        {
            Engine.Reset();
            RestoreStatics();
            UnityEngine.Analytics.Analytics.Events.Clear();
            Engine.BuildScenes = SceneOrder;
            Engine.SceneBuilder = Scenes.Build;
            Engine.Build(() => { Prefabs.Create(); return 0; });
            Engine.LoadSceneNow(SceneOrder[0]);
        }

        /// <summary>Quits the running game (saving what Unity saves on quit) and launches it again.</summary>
        public static void Relaunch()
        {
            if (!Engine.QuitRequested) Application.Quit();
            Boot();
        }

        // The game keeps state in static fields, as Unity scripts do; a new launch starts them from
        // their initial values.
        static void RestoreStatics()
        {
            IEnumerable<FieldInfo> fields = typeof(PrefabsContainer).Assembly.GetTypes()
                .Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                foreach (FieldInfo f in fields)
                {
                    try { RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle); initialStatics[f] = Copy(f.GetValue(null)); }
                    catch (TypeInitializationException) { }
                }
                return;
            }
            foreach (var kv in initialStatics) kv.Key.SetValue(null, Copy(kv.Value));
        }

        static object Copy(object v)
        {
            switch (v)
            {
                case Array a: return a.Clone();
                case ArrayList l: return l.Clone();
                case IList list when v.GetType().IsGenericType: return Activator.CreateInstance(v.GetType(), list);
                case IDictionary d when v.GetType().IsGenericType: return Activator.CreateInstance(v.GetType(), d);
                case UnityEngine.Object o: return null;
                default: return v;
            }
        }
    }
}
