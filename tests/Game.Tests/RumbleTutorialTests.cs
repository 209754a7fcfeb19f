using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rumble (enemies one after another down the ramp) and the tutorial match.</summary>
    public class RumbleTutorialTests : GameTest
    {
        /// <summary>Picks the first rumble episode's level on the rumble menu (in the given entrance mode) and starts it when the start button shows, or after the given wait.</summary>
        static void Rumble(int level, GameConstants.EntranceModes? mode = null, float wait = 0)
        {
            Frames(2);
            foreach (string button in new[] { "CareerButton", "RumbleButton", "RumbleEpisode1", "RumbleLevel" + level })
            {
                if (mode != null) GC.entranceMode = mode.Value;
                Tap(button);
                Frames(1);
            }
            Frames(1);
            Seconds(wait);
            SkipEntrance(1);
            Seconds(3);
        }

        static bool In(GameObject g, string state) => new[] { 1, 2, 3 }.Any(i => g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state + i));

        /// <summary>Once the ramp's cut scene is over, knocks the enemy in the ring out.</summary>
        static void KnockOutAfterTheRamp()
        {
            Assert.True(Within(6, () => !Live<RampRumbleManager>().rampCutScene.activeSelf));
            KnockOut();
        }

        [Fact]
        public void RumbleEnemiesComeDownTheRampOneAfterAnotherAndTheThirdKnockoutEndsTheMatch()
        {
            Rumble(1);
            RampRumbleManager ramp = Live<RampRumbleManager>();
            List<GameObject> dummies = ramp.rumbleEnemiesDummies;
            // The first enemy is in the ring; the two waiting fight beside it. A rumble takes the
            // barrier away and parks the enemies' car; level 1 has no timer.
            Assert.False(dummies[0].activeSelf);
            Assert.True(Within(6, () => In(dummies[2], "dummyPlayerAttack") && In(dummies[1], "dummyEnemyImpact")));
            Assert.True(GameObject.Find("RumbleCar") != null && GameObject.Find("RampBarrier") == null && GameObject.Find("TimerPanel") == null);
            for (int k = 1; k <= 2; k++)
            {
                KnockOutAfterTheRamp();
                // Its copy rides down the ramp in the cut scene.
                GameObject Rider() => ramp.rampCutScene.activeSelf ? ramp.rampCutScene.GetComponentInChildren<EntranceEnemyInstantiate>().Enemies.SingleOrDefault(e => e.activeSelf) : null;
                Assert.True(Within(2, () => Rider() != null));
                Assert.Equal("Avatar" + GC.GetSelectedEnemy(k), Rider().GetComponent<Animator>().avatar.name);
                Assert.True(Within(2, () => GC.Enemy_CurrentActive == k + 1));
                Assert.True(LevelManager.instance.Enemies[k].activeSelf && !LevelManager.instance.Enemies[k - 1].activeSelf);
                Assert.True(Within(3, () => dummies[k - 1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DummyFall")));
                // The new enemy runs at the player.
                Assert.True(Within(4, () => !GC.enemyInSubstitute && AiScript.currentState == AiScript.EnemyState.idle));
                Assert.Equal(100, GC.enemyLife);
            }
            KnockOutAfterTheRamp();
            Assert.True(Within(30, () => Live<KOMatchEndMenuListener>() != null));
            Assert.Equal(ManagerConstants.Winner.PLAYER, GC.winner);
            Assert.Equal(3, GC.Enemy_CurrentActive);
            Frames(1);
            Assert.Equal(2, GC.InRumbleEpisodeNumber); // the episode's next level opens
            NoExceptions();
        }

        [Fact]
        public void RumbleLevelTwoCountsDownTwoMinutesAndEndsTheMatchAtZero()
        {
            PlayerPrefs.SetInt("InRumbleEpisode", 2); // level 1 won
            Rumble(2);
            Text timer = Live<Counter90Second>().GetComponent<Text>();
            Assert.InRange(int.Parse(timer.text), 110, 113);
            GC.Players_Life[0] = 10000; // the enemy must not win first
            Assert.True(Within(120, () => timer.text == "0"));
            Assert.True(Within(30, () => Live<KOMatchEndMenuListener>() != null));
            Assert.Equal(ManagerConstants.Winner.PLAYER, GC.winner);
            NoExceptions();
        }

        [Fact]
        public void EachKnockoutPairsTheNextTwoWaitingEnemiesForTheBackgroundFight()
        {
            PlayerPrefs.SetInt("InRumbleEpisode", 3); // levels 1 and 2 won
            Rumble(3);
            List<GameObject> dummies = Live<RampRumbleManager>().rumbleEnemiesDummies;
            KnockOut();
            // The second enemy is in the ring: the third and fourth waiting ones fight.
            Assert.True(Within(6, () => GC.Enemy_CurrentActive == 2));
            Assert.True(!dummies[1].activeSelf && In(dummies[3], "dummyPlayerAttack") && In(dummies[2], "dummyEnemyImpact"));
            NoExceptions();
        }

        [Fact]
        public void ASkateboardEntranceRidesTheNextRumbleEnemyDownTheRamp()
        {
            Rumble(1, GameConstants.EntranceModes.Skateboard);
            RampRumbleManager ramp = Live<RampRumbleManager>();
            KnockOutAfterTheRamp();
            Assert.True(Within(2, () => ramp.rampCutScene.activeSelf && ramp.rampCutScene.GetComponentInChildren<EntranceEnemyInstantiate>().Enemies.Any(e => e.activeSelf)));
            NoExceptions();
        }

        [Fact]
        public void AStartPressJustBeforeTheEnemyFocusTimerStartsTheRumbleAtOnce()
        {
            Rumble(1, wait: 11.9f); // the timer's focus comes at 13 s
            Assert.Equal("axis 0 0", Commands.Axis(0, 0));
            NoExceptions();
        }

        static TutorialMenuManager Tutorial => Live<TutorialMenuManager>();

        /// <summary>The tutorial match up to the fight, skipping the warm-up with its start button.</summary>
        static void StartTutorial(bool fromMenu)
        {
            Frames(2);
            if (fromMenu) Tap("PlayButton"); else ControllerScript.displayTutorial();
            Frames(2);
            Assert.Equal(GameConstants.GameMode.TUTORIAL, GC.mode);
            Seconds(4);
            Assert.Equal(" Tap button to Perform a Jab or Hook", Tutorial.instructionLabel.text);
            SkipEntrance();
            Seconds(3);
        }

        static void Click(GameObject button) => button.GetComponent<Button>().Press();

        /// <summary>Presses the step's button as often as asked, each time both fighters are ready; then waits for the next step.</summary>
        static void Step(GameObject button, int presses, string next)
        {
            Assert.True(button.activeInHierarchy);
            for (int i = 0; i < presses; i++)
            {
                Assert.True(Within(3, () => AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle));
                Click(button);
            }
            Assert.True(Within(3, () => Tutorial.instructionLabel.text == "Great!!!"));
            Assert.True(Within(4, () => Tutorial.instructionLabel.text == next));
        }

        [Fact]
        public void FirstPlayRunsTheTutorialStepByStepThenUnlocksItAndReturnsToTheMainMenuForGood()
        {
            StartTutorial(fromMenu: true);
            TutorialMenuManager t = Tutorial;
            Assert.False(t.cutPunchesButton.activeSelf || t.doublePunchButton.activeSelf || t.closeButton.activeSelf); // shown at their steps only
            Step(t.punchesButton, 4, "Tap this button to Perform Kick");
            Step(t.kicksButton, 2, "Tap, To Perform a Cross Punch!");
            Step(t.cutPunchesButton, 1, "Tap, To Perform Combo!");
            Step(t.comboButton, 1, "Use Joystick to Move towards any weapon to attack with");
            WalkTo(GameObject.Find("Chair").transform);
            Commands.Touch("PlayerCollider", "Chair");
            Assert.Equal("Tap Button to attack with this Weapon", t.instructionLabel.text);
            Assert.True(t.arrow.activeSelf && GC.inTutorialAttackWithWeapon);
            Assert.True(Within(3, () => AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle));
            GC.Enemies_Life[0] = 50; // the weapon's hit takes the enemy under half its life: it has no partner to tag
            Click(t.punchesButton); // the weapon goes with any attack button
            Assert.True(Within(6, () => t.instructionLabel.text == "Tap button To Substitute!"));
            Assert.Equal(AiScript.EnemyState.idle, AiScript.currentState);
            Click(t.switchButton.transform.Find("2").gameObject);
            Assert.Equal("Great! You called to Substitute the player", t.instructionLabel.text);
            Assert.True(GC.inTutotialSubstitute);
            Assert.True(Within(9, () => t.tutorialEnded));
            Assert.Equal(new[] { true, true, true, false, true, true, true }, t.attacks);
            Assert.True(Within(5, () => Engine.ActiveSceneName == "MainMenuScene"));
            Assert.True(GC.isItemUnlocked("Tutorial"));
            Launcher.Relaunch();
            Frames(2);
            Tap("PlayButton");
            Frames(2);
            Assert.Equal("MainMenuScene", Engine.ActiveSceneName);
            Assert.True(GC.isItemUnlocked("Tutorial"));
        }
    }
}
