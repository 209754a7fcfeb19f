/*
 * Checks the main menu after a fresh boot: the splash, first-launch unlocks and coins, menu
 * navigation, sound and vibration settings, the player name, rewarded-video coins, outside links
 * and the one-time tutorial. Each test boots in its own empty data folder, so every starting value
 * is a first launch's. Launcher.Relaunch boots again over the same folder, which is how tests
 * prove that a setting was stored rather than only held in memory. Results are read from the game
 * constants, PlayerPrefs, live components and the host log, where the engine writes lines for
 * opened URLs and vibrations.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests : GameTest
    {
        /// <summary>
        /// Returns the first source of the sound with this name; First throws if no sound has that
        /// name.
        /// </summary>
        static AudioSource Music(string name) =>
            AudioManager.instance.mySounds.First(s => s.soundName == name).source[0];

        [Fact]
        public void FirstLaunchPlaysTheSplashThenShowsMenuAndHeaderWithTheStartingValues()
        {
            Frames(1);
            Assert.NotNull(GameObject.Find("Splash"));
            // The splash is gone by 3.5 s and the main menu has taken its place.
            Seconds(3.5f);
            Assert.Null(GameObject.Find("Splash"));
            Assert.NotNull(GameObject.Find("Main_Menu(Clone)"));
            // A first launch unlocks players 0 and 1 only and selects 1 and 2 for the two slots.
            Assert.True(GC.IsPlayerUnlocked(0) && GC.IsPlayerUnlocked(1) && !GC.IsPlayerUnlocked(2));
            Assert.Equal(new[] { 1, 2 }, new[] { GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1) });
            Assert.True(GC.isSoundOn());
            Assert.True(Music("MainMenu").isPlaying);
            HeaderMenuListener header = Live<HeaderMenuListener>();
            Assert.Equal("200", header.coinsLabel.text);
            Assert.Equal("Name", header.playerName.text);
            NoExceptions();
        }

        [Fact]
        public void MenusOpenByNameIndexNextAndBackAndTheMenuLeftIsDestroyed()
        {
            Frames(2);
            Tap("PlayerSelectionButton");
            Frames(1);
            // Opening another menu destroys the main menu unless it is asked to stay.
            Assert.Null(GameObject.Find("Main_Menu(Clone)"));
            Assert.NotNull(GameObject.Find("PlayerSelectionMenuPrefab(Clone)"));
            Tap("NextButton");
            Frames(1);
            Assert.NotNull(GameObject.Find("Main_Menu(Clone)"));
            Assert.Null(GameObject.Find("PlayerSelectionMenuPrefab(Clone)"));
            Tap("CareerButton");
            Frames(1);
            Assert.Equal(UIManager.Menus.Episode_Menu, UIManager.instance.currentMenu);
            Tap("EpisodeMenu/BackButton");
            Frames(1);
            Assert.Equal(UIManager.Menus.Main_Menu, UIManager.instance.currentMenu);
            Tap("ClashButton");
            Frames(1);
            Assert.Equal(UIManager.Menus.Clashmode_Menu, UIManager.instance.currentMenu);
            Assert.NotNull(GameObject.Find("clashModeMenu(Clone)"));
            Assert.Null(GameObject.Find("Main_Menu(Clone)"));
            // a menu kept alive under the next one: back, next or open to it makes it current again
            UIManager ui = UIManager.instance;
            ui.OpenMenu(UIManager.Menus.Main_Menu);
            // The false argument keeps the main menu alive underneath; each case then comes back
            // to it in a different way, by a back button, by a next button, or by opening it
            // directly.
            foreach (var (menu, back) in new[] { (UIManager.Menus.Episode_Menu, "EpisodeMenu/BackButton"), (UIManager.Menus.Player_Selection, "NextButton"), (UIManager.Menus.Player_Selection, null) })
            {
                ui.OpenMenu(menu, null, false);
                Frames(1);
                if (back == null) ui.OpenMenu(UIManager.Menus.Main_Menu); else Tap(back);
                Frames(1);
                Assert.Equal(UIManager.Menus.Main_Menu, ui.currentMenu);
            }
            ui.OpenMenu(UIManager.Menus.Episode_Menu, null, false);
            ui.OpenMenu(UIManager.Menus.Player_Selection);
            Frames(1);
            Assert.Null(GameObject.Find("Main_Menu(Clone)")); // the kept menu goes with the next open
            // changeNext sets where the player-selection Next button leads, so Next goes to the
            // episode menu instead of the main menu.
            Live<MenuEvents>().changeNext = "Episode_Menu";
            Live<MenuEvents>().OpenMenu("Player_Selection");
            Frames(1);
            Tap("NextButton");
            Assert.Equal(UIManager.Menus.Episode_Menu, ui.currentMenu);
            NoExceptions();
        }

        [Fact]
        public void WhereScreensAreLeftUnderANewMainMenuTheNewestTakesTheTouch()
        {
            Frames(2);
            Tap("CombosButton"); // its Back builds a new main menu over the old one
            Frames(1);
            Tap("BackButton");
            // Several main menus now lie stacked, and the tap must reach the newest one's Career
            // button for the episode menu to open.
            Tap("CareerButton");
            Frames(1);
            Tap("EpisodeMenu/BackButton"); // and so does the episode menu's
            Frames(1);
            Tap("CareerButton");
            Frames(1);
            Assert.Equal(UIManager.Menus.Episode_Menu, UIManager.instance.currentMenu);
            NoExceptions();
        }

        [Fact]
        public void SoundOffAndOnFromMenuAndHeaderIsStoredAndKeptOnTheNextLaunch()
        {
            Frames(2);
            // The header and main-menu buttons flip the same stored setting, and the main-menu one
            // also stops and starts the menu music.
            Tap("Header/SoundButton");
            Assert.False(GC.isSoundOn());
            Tap("Header/SoundButton");
            Assert.True(GC.isSoundOn());
            Tap("Main_Menu/SoundButton");
            Assert.False(GC.isSoundOn());
            Assert.False(Music("MainMenu").isPlaying);
            Tap("Main_Menu/SoundButton");
            Assert.True(GC.isSoundOn());
            Assert.True(Music("MainMenu").isPlaying);
            // Leaves sound off before relaunching, so the stored value must be read back as off.
            Tap("Main_Menu/SoundButton");
            Launcher.Relaunch();
            Frames(2);
            Assert.False(GC.isSoundOn());
            Assert.False(Music("MainMenu").isPlaying);
            NoExceptions();
        }

        [Fact]
        public void SoundsAfterOneWithoutAClipStillPlayAndLoopsStopPastSoundsWithoutSources()
        {
            Frames(2);
            var sounds = Prefabs.Sounds();
            sounds[1].sounds[0].clip = null; // EntranceMusic's clip is missing
            sounds[10].shouldGenerateSource = false; // Pin is not played by the manager
            // Clearing the instance lets the manager built next become the one the buttons use.
            AudioManager.instance = null; // a launch whose manager holds this list
            Engine.Build(() => new GameObject("AudioManager").AddComponent<AudioManager>().mySounds = sounds);
            Tap("YoutubeButton");
            // A later sound still plays even though an earlier one has no clip.
            Assert.True(sounds[5].source[0].isPlaying);
            // Stopping loops must not throw on a sound that was given no source.
            AudioManager.instance.StopAllLoopSounds();
            NoExceptions();
        }

        [Fact]
        public void VibrationOffAndOnIsStoredAndTurningItOnVibrates()
        {
            Frames(2);
            Tap("VibrationButton");
            Assert.False(GC.isVibrationOn());
            // Turning vibration off does not vibrate; turning it back on gives one 50 ms pulse.
            Assert.DoesNotContain("Vibrate", Log.ToString());
            Tap("VibrationButton");
            Assert.True(GC.isVibrationOn());
            Assert.Contains("Vibrate 50 ms", Log.ToString());
        }

        [Fact]
        public void ASubmittedNameIsSavedAndShownOnTheNextLaunch()
        {
            Frames(2);
            // Type enters the text and submits it, and the submitted name is saved at once.
            Commands.Type("NameField", "Hulk");
            Assert.Equal("Hulk", PlayerPrefs.GetString("playerName"));
            Launcher.Relaunch();
            Frames(2);
            Assert.Equal("Hulk", Live<HeaderMenuListener>().playerName.text);
            Commands.Run("type NameField \"\""); // cleared and submitted: the game saves it as it is
            // The "none" default tells a stored empty name apart from a missing key.
            Assert.Equal(("", ""), (PlayerPrefs.GetString("playerName", "none"), Live<HeaderMenuListener>().playerName.text));
        }

        [Fact]
        public void RewardedVideoCreditsTwentyCoinsOnceAndNothingWithoutAVideo()
        {
            Frames(2);
            Tap("FreeCoinsButton");
            Tap("FreeCoinsButton");
            // Without a ready video, neither tap pays anything.
            Assert.Equal(200, GC.getCoins());
            try
            {
                // The flag is static, so the finally resets it and later tests do not see a ready
                // video.
                Monetization.TestVideoReady = true;
                Tap("FreeCoinsButton");
            }
            finally { Monetization.TestVideoReady = false; }
            // Only the tap with a video ready credits 20 coins.
            Assert.Equal(220, GC.getCoins());
            NoExceptions();
        }

        [Fact]
        public void MoreGamesAndYoutubeOpenTheirPages()
        {
            Frames(2);
            Tap("MoreGamesButton");
            Tap("YoutubeButton");
            string log = Log.ToString();
            Assert.Contains("OpenURL: https://play.google.com/store/apps/developer", log);
            Assert.Contains("OpenURL: https://www.youtube.com/channel/", log);
            // The more-games tap also records an analytics event.
            Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.name == "moregames");
        }

        [Fact]
        public void FirstPlayStartsTheTutorialMatchOnlyOnce()
        {
            Frames(2);
            Tap("PlayButton");
            Assert.Equal(GameConstants.GameMode.TUTORIAL, GC.mode);
            // The first Play sets tutorial mode and marks the user as playing for the first time.
            Assert.Equal(1, GC.isUserPlayingFirstTime());
            Frames(1);
            Assert.Equal("Wrestling_Match", Engine.ActiveSceneName);
            ControllerScript.LoadMainMenuScene();
            Frames(2);
            // Once the tutorial has been started, Play no longer loads the match scene.
            Tap("PlayButton");
            Frames(1);
            Assert.Equal("MainMenuScene", Engine.ActiveSceneName);
        }
    }
}
