/*
 * Walks the career menus from the main screen by tapping named buttons and moving time on:
 * episodes and map levels, rumble levels, the clash tournament and belt matches. It then checks
 * the state and sprites they leave behind. Several tests call Launcher.Relaunch between steps to
 * show that what was stored survives a new launch. Two play a match through by knocking the enemy
 * out before checking what the win changed.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Host;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static GameConstants.GameMode;

namespace Game.Tests
{
    public class CareerTests : GameTest
    {
        /// <summary>
        /// Taps and then runs one frame, so whatever the tap opens is live before the next lookup
        /// by name.
        /// </summary>
        static void Open(string button)
        {
            Tap(button);
            Frames(1);
        }

        static Text Label(string name) => GameObject.Find(name).GetComponent<Text>();
        /// <summary>
        /// The sprite on the Image of the slot's child at index i; an index past the last child
        /// throws UnityException.
        /// </summary>
        static Sprite Shown(GameObject slot, int i) => slot.transform.GetChild(i).GetComponent<Image>().sprite;
        /// <summary>
        /// Avatar ids start at 1, so id 1 gives playerAvatars[0]. Where an index from
        /// GetSelectedEnemy is used, as further down, playerAvatars is indexed with it directly.
        /// </summary>
        static Sprite Avatar(int id) => PrefabsContainer.instance.playerAvatars[id - 1];

        [Fact]
        public void EpisodesFollowTheStoredProgressAndAMapEpisodeSetsModeTeamSizeAndProps()
        {
            Frames(2);
            GC.RumbleEpisodeNumber = 3;
            GC.rumbleEpisodeAndInRumbleLevel();
            Launcher.Relaunch();
            Frames(2);
            Open("CareerButton");
            EpisodeMenuListener episodes = Live<EpisodeMenuListener>();
            // With episode 3 stored, the bar reads 0.6 and only the last two of the five locks
            // show. The selection marker must sit under the third episode object, at index 2.
            Assert.Equal(0.6f, episodes.progressBar.fillAmount, 3);
            Assert.Equal(new[] { false, false, false, true, true }, episodes.gameObjectlocks.Select(l => l.activeSelf));
            Assert.Equal(episodes.episodesObjects[2].transform, episodes.SelectedNow.transform.parent);
            Tap("Episode4");
            // One tuple compare, so a failure prints all five values together.
            Assert.Equal((MAP_MATCH, 2, true, 4, 4), (GC.mode, GC.TotalPlayers, GC.shouldEnableProps, GC.EpisodeNumber, GC.selectedRumbleEpisode));
            Frames(1);
            Assert.Equal(UIManager.Menus.Level_Selection, UIManager.instance.currentMenu);
            NoExceptions();
        }

        [Fact]
        public void OnlyUnlockedLevelsCanBePickedAndThePickedLevelsOpponentsAreShown()
        {
            Frames(2);
            GC.unlockItem("2_Level_2");
            Open("CareerButton");
            Tap("Episode2");
            Frames(1);
            MapManager map = Live<MapManager>();
            Assert.Equal(new[] { true, true, false }, map.Levels.Take(3).Select(l => l.GetComponent<Button>().interactable));
            Assert.Equal(new[] { false, false, true }, map.Locks.Take(3).Select(l => l.activeSelf));
            // Commands.Tap gives back this message instead of tapping the locked level, so
            // MapLevelNo stays at 1 until Level2 is tapped.
            Assert.Equal("Level3 is not interactable", Commands.Tap("Level3"));
            Assert.Equal(1, GC.MapLevelNo);
            Tap("Level2");
            Assert.Equal(2, GC.MapLevelNo);
            // Picking level 2 of episode 2 must log a LevelNumber event whose MEDIUM value is 12.
            Assert.Contains(Analytics.Events, e => e.name == "LevelNumber" && e.data.TryGetValue("MEDIUM", out object l) && (int)l == 12);
            Frames(1);
            Assert.Equal((3, 7), (GC.GetSelectedEnemy(0), GC.GetSelectedEnemy(1))); // CanvasManager.Enemies[1] is { 4, 8 }
            Assert.NotNull(GameObject.Find("Wrestler3(Clone)"));
            Assert.NotNull(GameObject.Find("Wrestler7(Clone)"));
            NoExceptions();
        }

        [Fact]
        public void TheMapOpenedByNameWithAChangedNextMenuMovesOnToThatMenu()
        {
            Frames(2);
            Open("CareerButton");
            Open("Episode1");
            // changeNext is set before the map is opened by name, so Level1 then leads to the main
            // menu.
            Live<MapManager>().changeNext = "Main_Menu";
            Live<MapManager>().OpenMenu("Level_Selection");
            Frames(1);
            Open("Level1");
            Assert.Equal(UIManager.Menus.Main_Menu, UIManager.instance.currentMenu);
            NoExceptions();
        }

        [Fact]
        public void AWonMapLevelOpensTheEpisodesNextLevelAndRaisesTheWrestlersLevels()
        {
            GC.UserPlayed();
            Frames(2);
            foreach (string button in new[] { "CareerButton", "Episode2", "Level1", "StartMatch" })
                Open(button);
            SkipEntrance();
            Seconds(4);
            FightTests.KnockOutEnemy();
            Tap("ContinueButton");
            Frames(1);
            Tap("QuickMatchEndMenuManager/ResumeButtonClicked");
            Frames(3);
            // After the win on level 1, only level 2 opens: index 1 is interactable while index 2
            // stays locked.
            Assert.True(Live<MapManager>().Levels[1].GetComponent<Button>().interactable);
            Assert.False(Live<MapManager>().Levels[2].GetComponent<Button>().interactable);
            Assert.Equal(1, GC.GetLevels_ForSelectedPlayer());
            NoExceptions();
        }

        [Fact]
        public void ARumbleLevelSetsRumbleModeItsEnemiesFromTheTableAndSkipsTheVersusScreen()
        {
            Frames(2);
            GC.isPlayingRumbleGame = true;
            GC.inRumbleEpisodeLevel = 1;
            GC.rumbleEpisodeAndInRumbleLevel(); // the first rumble level won
            Open("CareerButton");
            Tap("RumbleButton");
            Frames(1);
            // The first two rumble levels are open, and the third still shows its lock.
            Assert.Equal(new[] { false, false, true }, Live<RumbleEpisodeMenuManager>().locks.Select(l => l.activeSelf));
            Tap("RumbleLevel3");
            Assert.True(GC.isPlayingRumbleGame);
            Assert.Equal((MAP_MATCH, 5, 3, 3), (GC.mode, GC.TotalPlayers, GC.inRumbleEpisodeLevel, GC.selectedInRumbleEpisode));
            // One enemy per slot for the five players, read from the table; index 8 fills two of
            // the slots.
            Assert.Equal(new[] { 3, 8, 9, 0, 8 }, Enumerable.Range(0, 5).Select(GC.GetSelectedEnemy));
            Frames(2);
            Assert.Equal("Wrestling_Match", Engine.ActiveSceneName);
            NoExceptions();
        }

        [Fact]
        public void TheClashBracketIsKeptAcrossLaunchesAndNextAfterAWinShowsTheNextRival()
        {
            Frames(2);
            GC.TotalPlayers = 5; // as a rumble leaves it
            Open("ClashButton");
            ClashModeMenuListener clash = Live<ClashModeMenuListener>();
            // A copy, so anything that changes myTeams in place afterwards cannot also change the
            // values the later checks expect.
            int[,] drawn = (int[,])clash.myTeams.Clone();
            // drawn[1, 1] is the second member of team 1, and its avatar must be on child 1 of the
            // second S16 slot.
            Assert.Equal(Avatar(drawn[1, 1]), Shown(clash.S16[1], 1));
            ClashConstants.winClashMatch();
            Launcher.Relaunch();
            Frames(2);
            Open("ClashButton");
            clash = Live<ClashModeMenuListener>();
            Assert.Equal(drawn, clash.myTeams);
            // One recorded win leaves matchNumber at 1 and clashTournamentSave at 1 after the
            // relaunch.
            Assert.Equal((1, 1), (ClashConstants.matchNumber, ClashConstants.clashTournamentSave));
            int rival = clash.randomTop8Array1[1];
            Assert.Equal(Avatar(drawn[rival, 0]), Shown(clash.qualifiers[1], 0));
            Tap("NextButton");
            Frames(1);
            // Enemy indices are one less than team ids, so a rival team with ids 5 and 9 must
            // select enemies 4 and 8.
            Assert.Equal(new[] { drawn[rival, 0] - 1, drawn[rival, 1] - 1 }, new[] { GC.GetSelectedEnemy(0), GC.GetSelectedEnemy(1) });
            Assert.Equal("76 %", Label("enemyStrengthPercentage").text);
            NoExceptions();
        }

        [Fact]
        public void LaterVisitsShowTheDrawnQuarterFinalsAndAfterALostFinalTheFinalistFought()
        {
            Frames(2);
            ClashConstants.winClashMatch();
            ClashConstants.winClashMatch();
            Open("ClashButton");
            ClashModeMenuListener clash = Live<ClashModeMenuListener>();
            // The quarter-final avatar names and the finalist are read before the final is lost,
            // so they can be compared after the relaunch.
            string[] quarterFinals = clash.qualifiers.Select(q => Shown(q, 0).name).ToArray();
            int finalist = GC.GetSelectedEnemy(0);
            Tap("NextButton");
            ClashConstants.looseClashMatch();
            Launcher.Relaunch();
            Frames(2);
            Open("ClashButton");
            clash = Live<ClashModeMenuListener>();
            Assert.Equal(quarterFinals, clash.qualifiers.Select(q => Shown(q, 0).name));
            // After the lost final, the player's avatar stays in the first finalist slot and the
            // label reads AI. The rival fills both the second finalist slot and the winner slot.
            Assert.Equal(PrefabsContainer.instance.playerAvatars[finalist], Shown(clash.Finalist[1], 0));
            Assert.Equal((Avatar(GC.GetSelectedPlayer(0)), "AI"), (Shown(clash.Finalist[0], 0), clash.WinnerLabel.text));
            Assert.Equal(PrefabsContainer.instance.playerAvatars[finalist], Shown(clash.Winner, 0));
            NoExceptions();
        }

        [Fact]
        public void AfterALossNextIsHiddenAndLeavingResetsTheTournamentWithTheKnockoutAlert()
        {
            Frames(2);
            Open("ClashButton");
            Tap("NextButton");
            ClashConstants.looseClashMatch();
            Launcher.Relaunch();
            Frames(2);
            Open("ClashButton");
            Assert.False(Live<ClashModeMenuListener>().nextBtn.activeSelf);
            // Leaving by Back after the loss must show the knockout alert and store
            // clashMatchNumber 0, ClashModeStarted 0 and ClashWinner 1.
            Tap("clashModeMenu/BackButton");
            Frames(1);
            Assert.StartsWith("You have been knockedout", Live<AlertDialogManager>().descriptionLabel.text);
            Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("clashMatchNumber"), PlayerPrefs.GetInt("ClashModeStarted"), PlayerPrefs.GetInt("ClashWinner")));
            NoExceptions();
        }

        [Fact]
        public void AfterTheFinalTheChampionShowsAndConfirmingStartsANewTournament()
        {
            Frames(2);
            // One extra team goes into each list before three wins. When the menu opens, exactly
            // one playing team must remain and the label must read YOU.
            ClashConstants.clashPlayingTeams.Add(new tournamentTeam());
            ClashConstants.clashKOTeams.Add(new tournamentTeam());
            for (int i = 0; i < 3; i++) ClashConstants.winClashMatch();
            Open("ClashButton");
            ClashModeMenuListener clash = Live<ClashModeMenuListener>();
            Assert.Single(ClashConstants.clashPlayingTeams);
            Assert.Equal("YOU", clash.WinnerLabel.text);
            Assert.Equal(Avatar(GC.GetSelectedPlayer(0)), Shown(clash.Winner, 0));
            Assert.False(clash.nextBtn.activeSelf);
            // Waits 3.1 s for the congratulations alert to show.
            Seconds(3.1f);
            Assert.StartsWith("Congatulations", Live<AlertDialogManager>().descriptionLabel.text);
            Tap("AlertDialogue/OkButton");
            // Confirming resets the match number and the knocked-out list, shows Next again and
            // puts the default avatar back in the winner slot.
            Assert.Equal((0, 0), (ClashConstants.matchNumber, ClashConstants.clashKOTeams.Count));
            Assert.True(clash.nextBtn.activeSelf);
            Assert.Equal(clash.defaultAvatar, Shown(clash.Winner, 0));
            NoExceptions();
        }

        [Fact]
        public void TheBeltMatchVersusScreenShowsTeamsStatsAndTheChampionsBeltThenStartsTheMatch()
        {
            Frames(2);
            Tap("BeltButton");
            Frames(1);
            // ChampionPlayer counts from 1, so the enemy index is one less.
            Assert.Equal(GC.ChampionPlayer() - 1, GC.GetSelectedEnemy(0));
            Assert.NotNull(GameObject.Find("Wrestler0(Clone)"));
            Assert.NotNull(GameObject.Find("Wrestler11(Clone)"));
            Assert.Equal(("Name", "50 %", "70 %"), (Label("playerName").text, Label("playerStrengthPercentage").text, Label("enemyStrengthPercentage").text));
            Assert.NotNull(GameObject.Find("enemyBelt"));
            // Before a win only the enemy carries a belt. After the won belt match below it is the
            // other way round, and the enemy is no longer index 0.
            Assert.Null(GameObject.Find("playerBelt"));
            Tap("StartMatch");
            // Tapping StartMatch sets the ad state at once; the scene changes only after the next
            // frame.
            Assert.Equal((AdConstants.States.OnBecomeActive, false), (AdConstants.currentState, AdConstants.isfirstTime));
            Frames(1);
            Assert.Equal("Wrestling_Match", Engine.ActiveSceneName);
            NoExceptions();
        }

        [Fact]
        public void AWonBeltMatchMakesThePlayerChampionAndTheNextIsADefenceWithThePlayersBelt()
        {
            Frames(2);
            Open("BeltButton");
            Open("StartMatch");
            SkipEntrance();
            Seconds(4);
            FightTests.KnockOutEnemy();
            Tap("ContinueButton");
            Frames(1);
            // This path ends the match through EndMatchButtonClicked, while the map test above
            // taps ResumeButtonClicked.
            Tap("QuickMatchEndMenuManager/EndMatchButtonClicked");
            Frames(3);
            Open("BeltButton");
            Assert.NotNull(GameObject.Find("playerBelt"));
            Assert.Null(GameObject.Find("enemyBelt"));
            Assert.NotEqual(0, GC.GetSelectedEnemy(0));
            NoExceptions();
        }
    }
}
