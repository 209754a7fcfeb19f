/*
 * Builds a scene's root objects by name, then hands each newly created root to Blank.Fill, as
 * Prefab does for prefabs. Build snapshots the live objects, runs the named scene's builder, and
 * counts any parentless object missing from the snapshot as new. The main menu builder creates its
 * managers, audio, splash and UI roots through the Obj and Add helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Tables;

namespace Host
{
    /// <summary>The scene table: the root objects each scene holds, with their tags and the game's components.</summary>
    public static partial class Scenes
    {
        public static void Build(string name)
        {
            // The snapshot keeps roots that were alive before this call away from Blank.Fill. An
            // unknown name builds nothing, so no new roots are filled.
            var before = new HashSet<GameObject>(Engine.LiveObjects());
            switch (name)
            {
                case "MainMenuScene": MainMenu(); break;
                case "Wrestling_Match": Match(); break;
            }
            foreach (GameObject root in Engine.LiveObjects())
                if (root.transform.parent == null && !before.Contains(root)) Blank.Fill(root);
        }

        static void MainMenu()
        {
            Obj("All Prefabs").Add<PrefabsContainer>(Prefabs.Fill);
            GameObject music = Obj("BackgroundMusic", tag: "BGMController");
            music.Add<AudioSource>(s => s.playOnAwake = false);
            music.Add<BackgroundMusicController>(null);
            Obj("AudioManager").Add<AudioManager>(a => a.mySounds = Prefabs.Sounds());
            Obj("EventManager").Add<EventManager>(null);
            Obj("InitialiseValues").Add<InitialiseValues>(null);
            Obj("Fade", ui: true).Add<FadeInOutListener>(null);
            // Ads starts inactive, and the splash component holds the only reference to it.
            GameObject splash = Obj("Splash", ui: true), ads = Obj("Ads", ui: true, active: false);
            splash.Add<SplashScreenPlay>(s =>
            {
                s.ads = ads;
                s.videoPlayer = splash.AddComponent<VideoPlayer>();
                s.audioSource = splash.AddComponent<AudioSource>();
                s.audioSource.clip = new AudioClip { name = "SplashSound", length = 3 };
                s.audioSource.playOnAwake = false;
            });
            GameObject ui = Obj("UI", tag: "UI", ui: true);
            ui.Add<UIManager>(u => u.allMenusAsset = Prefabs.Menus);
            ui.Add<AdController>(null);
        }
    }
}
