/*
 * Drives the match scene through the shared test helpers. Each test runs frames or seconds, sets
 * picks or the entrance mode on GC before the match loads, and then checks spawned objects, camera
 * state, sounds and HUD values. Commands returns a text reply that the tests compare, so a refused
 * input shows up as a message and does not throw. Settings are written before LoadMatch or
 * StartFight because the spawned match is what gets checked.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The match scene: spawning, the ring entrance, the camera and the start of the fight.</summary>
    public class MatchTests : GameTest
    {
        [Fact]
        public void LoadingTheMatchSpawnsBothTeamsAndTheirBenchesFromTheSelection()
        {
            // The picks are written only after two frames have run, so they follow the first
            // scene's start-up.
            Frames(2);
            GC.SetSelectedPlayer(0, 3);
            GC.SetSelectedPlayer(1, 5);
            LoadMatch(2);
            LevelManager lm = LevelManager.instance;
            // The stored picks 3 and 5 come back as Wrestler2 and Wrestler4, one below the stored
            // number. Unity names instantiated copies with the "(Clone)" suffix.
            Assert.Equal(new[] { "Wrestler2(Clone)", "Wrestler4(Clone)" }, lm.Players.Select(p => p.name));
            Assert.Equal(new[] { "Wrestler6(Clone)", "Wrestler7(Clone)" }, lm.Enemies.Select(p => p.name));
            // Only the first team member fights at the start. The second stays inactive until a
            // tag.
            Assert.True(lm.Players[0].activeSelf && !lm.Players[1].activeSelf);
            Assert.Equal(new[] { "P1", "P2" }, lm.Player_Substitutes.Select(p => p.name));
            Assert.Equal(2, lm.Enemy_Substitutes.Count);
            // The enemy's active index counts from one, not zero.
            Assert.Equal(1, GC.Enemy_CurrentActive);
            NoExceptions();
        }

        [Fact]
        public void TheEntranceShowsTheModeFollowsBothFightersAndThenTheFightStarts()
        {
            Frames(2);
            // Set before LoadMatch, so the bike prop is built and the car and dance props are
            // absent.
            GC.entranceMode = GameConstants.EntranceModes.Bike;
            LoadMatch();
            Assert.True(GameObject.Find("Bike") != null && GameObject.Find("Car") == null && GameObject.Find("Dance") == null);
            // source[0] is the first audio source of the sound entry named "EntranceMusic".
            Assert.True(AudioManager.instance.mySounds.First(s => s.soundName == "EntranceMusic").source[0].isPlaying);
            Assert.False(GC.isGameStarted);
            // During the entrance both inputs are refused, and the reply text gives the reason
            // instead of acting.
            Assert.Equal("no active button pauseButtonClicked", Commands.Tap("pauseButtonClicked")); // the HUD's canvas is off
            Assert.Equal("the joystick is hidden", Commands.Axis(0, 1));
            // About 13.2 s in, the camera is on the enemy. Another 14 s brings the fight's start.
            Seconds(13.2f);
            Assert.Equal(LevelManager.GameCameraState.ENEMY_FOCUS, LevelManager.cameraState);
            Seconds(14);
            Assert.True(GC.isGameStarted);
            Assert.Null(GameObject.FindGameObjectWithTag("EntrancePlayers"));
            HUDMenu hud = HUDMenu.Share;
            Assert.Equal(new[] { "Name", "OPPONENT" }, new[] { hud.playerNameLabel.text, hud.enemyNameLabel.text });
            Assert.Equal(new[] { 1f, 1f }, new[] { hud.playerLifeBar.fillAmount, hud.enemyLifeBar.fillAmount });
            Assert.Equal(100, GC.playerLife);
            // After nine more seconds with no input, the enemy has already hurt the player.
            Seconds(9);
            Assert.True(GC.playerLife < 100);
            NoExceptions();
        }

        [Fact]
        public void TheStartButtonAfterTheTimedEnemyFocusStartsTheFightWithTheBell()
        {
            LoadMatch();
            Seconds(13.2f);
            Assert.Equal(LevelManager.GameCameraState.ENEMY_FOCUS, LevelManager.cameraState);
            SkipEntrance(1);
            Assert.True(GC.isGameStarted);
            Assert.True(AudioManager.instance.mySounds.First(s => s.soundName == "BellSound").source[0].isPlaying);
        }

        [Fact]
        public void TheJoystickTurnsAndWalksThePlayerAndReleasingItStopsAndFacesTheEnemyAgain()
        {
            StartFight();
            Transform player = LevelManager.instance.player.transform;
            Commands.Run("axis 1 0");
            Frames(2);
            Assert.Equal(LevelManager.GameCameraState.Movement_Focus, LevelManager.cameraState);
            Assert.True(Vector3.Angle(player.forward, Vector3.right) < 1);
            Vector3 from = player.position;
            Seconds(1);
            // The precision 1 rounds both values to one decimal, so 1.46 and 1.54 both pass as
            // 1.5.
            Assert.Equal(1.5f, player.position.x - from.x, 1); // the walk's speed, 1.5 m a second
            Commands.Run("axis 0 0");
            Frames(2);
            from = player.position;
            Seconds(1);
            // Only x and z are compared, so a change in height does not count as walking.
            Assert.Equal((from.x, from.z), (player.position.x, player.position.z));
            Seconds(2);
            Assert.Equal(LevelManager.GameCameraState.OWN_FOCUS, LevelManager.cameraState);
            Vector3 toEnemy = LevelManager.instance.enemy.transform.position - player.position;
            // The height is dropped from the direction so a height difference does not add to the
            // angle.
            Assert.True(Vector3.Angle(player.forward, new Vector3(toEnemy.x, 0, toEnemy.z)) < 5);
        }

        [Fact]
        public void TheChangeCameraButtonSwitchesToTheNextMatchCamera()
        {
            StartFight();
            // GameObject.Find returns only active objects, so this tells which virtual camera is
            // switched on.
            Assert.True(GameObject.Find("VirtualCamera1") != null && GameObject.Find("VirtualCamera2") == null);
            Tap("CameraButton");
            Assert.True(GameObject.Find("VirtualCamera1") == null && GameObject.Find("VirtualCamera2") != null);
        }
    }
}
