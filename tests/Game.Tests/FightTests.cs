/*
 * Plays whole matches through the host as a player would, from the first hit to the end screens.
 * Each test starts a fight with the shared helpers and sets life values directly in the game
 * constants to reach knockouts quickly. It then advances frames and reads HUD widgets, coins,
 * match records, the scene name and the host log. Punch and the two knockout helpers wait on game
 * state before tapping, so a tap is never sent while the move would be refused. The end-screen
 * tests depend on the knockout summary's continue button appearing first. Every test finishes with
 * NoExceptions, so any engine exception logged during the match fails it.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The fight to its end: attacks, the AI, knockout and pin, pause and the end screens.</summary>
    public class FightTests : GameTest
    {
        /// <summary>Taps the jab button once both fighters are idle and the cooldown allows it.</summary>
        static void Punch()
        {
            // Waits up to 10 s for the attack cooldown and for both fighters to be idle; if that
            // never happens the test fails here rather than sending a tap the game would ignore.
            Assert.True(Within(10, () => ActionSwipeListener.instance.canAttack && AiScript.currentState == AiScript.EnemyState.idle
                && playerCombat.currentState == playerCombat.myPlayerState.idle));
            Tap("Button_Jab_Cross");
        }

        /// <summary>
        /// The base KnockOut leaves the active enemy one life point and jabs until it is down; the
        /// summary is then given up to 20 s because the pin count plays before it appears.
        /// </summary>
        internal static void KnockOutEnemy()
        {
            KnockOut();
            Assert.True(Within(20, () => GameObject.Find("KoMatchSummary(Clone)/ContinueButton") != null));
        }

        static void KnockOutPlayer()
        {
            // The test makes no attack of its own; only the stored life is lowered, and the
            // knockout comes from the enemy AI's next hit, so the wait allows up to 30 s.
            GC.Players_Life[0] = 1;
            Assert.True(Within(30, () => GameObject.Find("KoMatchSummary(Clone)/ContinueButton") != null));
        }

        [Fact]
        public void AnAttackButtonHitsTheEnemyForTheMovesDamageAndCostsStamina()
        {
            StartFight();
            Tap("Button_Jab_Cross");
            Seconds(0.6f);
            // A jab (move 1) or a swipe (move 4): the stamina left after the move's cost, times the
            // move's damage, times strength, times 1.5.
            float stamina = 100 - 5 * (100 - GC.PLAYER_STAMINA_VALUE) / 100;
            // A worked case: a stamina value of 60 gives 100 - 5*40/100 = 98; with a move damage
            // of 10 and a strength of 50, the enemy is left at 100 - 98*0.1*0.5*1.5 = 92.65. Both
            // moves are accepted because the tap may register as either.
            float[] expected = new[] { 1, 4 }.Select(m => 100 - stamina * GC.Damage_Simple[m] / 100 * GC.PLAYER_STRENGTH_VALUE / 100 * 1.5f).ToArray();
            // The 0.01 tolerance absorbs float rounding between the test's formula and the game's.
            Assert.Contains(expected, e => Mathf.Abs(e - GC.enemyLife) < 0.01f);
            // The life bar shows life out of 100 as a 0 to 1 fill, compared to three decimals.
            Assert.Equal(GC.enemyLife / 100f, HUDMenu.Share.enemyLifeBar.fillAmount, 3);
            Assert.True(playerStatus.instance.stamina < 100);
            NoExceptions();
        }

        [Fact]
        public void AComboPlaysRestsAllComboButtonsAndTheyLockAtLowEnemyLife()
        {
            StartFight();
            ActionSwipeListener hud = ActionSwipeListener.instance;
            Tap("Combo0");
            float used = Time.time;
            // The camera shake written to the log marks the moment the combo's hit has landed.
            Assert.True(Within(2, () => Log.ToString().Contains("ShakeOnce")));
            Assert.True(GC.enemyLife < 100);
            Assert.Contains("Vibrate 20 ms", Log.ToString());
            // Using any one combo locks all three buttons at once.
            Assert.All(hud.comboBtns, b => Assert.False(b.interactable));
            // The others come back after 6 s; the used one stays locked until its refill (0 to 1.1 over 15 s) passes .99.
            Seconds(7);
            Assert.Equal(new[] { false, true, true }, hud.comboBtns.Select(b => b.interactable));
            Assert.True(Within(10, () => hud.comboBtns[0].interactable));
            // The refill reaches .99 at 0.99 / 1.1 * 15 = 13.5 s after use, which falls inside
            // this window.
            Assert.InRange(Time.time - used, 13, 14);
            // A second use checks that the other buttons come back again after their rest.
            Tap("Combo0");
            Assert.True(Within(8, () => hud.comboBtns[1].interactable));
            // With the first enemy at 19 life, one more hit brings it into the low-life range,
            // where every combo button stays locked even though button 1 had already come back.
            GC.Enemies_Life[0] = 19;
            Punch();
            Seconds(1);
            Assert.All(hud.comboBtns, b => Assert.False(b.interactable));
            NoExceptions();
        }

        [Fact]
        public void AKnockoutIsPinnedAndAWinPaysTheWinCoinsAndRecordsTheMatch()
        {
            StartFight();
            // One life point means a single jab knocks the enemy down and the pin count starts.
            GC.Enemies_Life[0] = 1;
            Punch();
            Assert.True(Within(5, () => HUDMenu.Share.pinCounter.text == "1"));
            Assert.Equal(ManagerConstants.Winner.PLAYER, GC.winner);
            // The reply shows that movement input is refused while the death camera is on.
            Assert.Equal("the joystick is hidden", Commands.Axis(1, 0)); // the death camera
            Assert.True(Within(3, () => HUDMenu.Share.pinCounter.text == "3"));
            Assert.True(Within(5, () => GameObject.Find("KoMatchSummary(Clone)/ContinueButton") != null));
            Tap("ContinueButton");
            Frames(2);
            // The 200 starting coins plus the win's coins; the summary's continue button applies
            // them.
            Assert.Equal(250, GC.getCoins());
            Assert.Equal(1, GC.totalNumberOfMatchesPlayed());
            Assert.Equal(1, GC.totalNumberOfMatchesWon());
            NoExceptions();
        }

        [Fact]
        public void ALostMatchAddsNothingAndADailyChallengeWinAddsItsCash()
        {
            StartFight();
            KnockOutPlayer();
            Assert.Equal(ManagerConstants.Winner.AI, GC.winner);
            Tap("ContinueButton");
            Frames(2);
            // A loss leaves the starting 200 coins and adds no win to the records.
            Assert.Equal(200, GC.getCoins());
            Assert.Equal(0, GC.totalNumberOfMatchesWon());
            Assert.False(GC.isItemUnlocked("1_Level_2")); // a lost map level opens nothing

            // Relaunch keeps the same data folder, so the coins and records carry over into the
            // daily challenge.
            Launcher.Relaunch();
            StartFight(1, GameConstants.GameMode.DAILY_CHALLENGE);
            Punch();
            Seconds(1);
            // In the daily challenge each landed hit pays cash, and the first punch gives 10.
            Assert.Equal(10, CashScript.instance.cashValue);
            KnockOutEnemy();
            Tap("ContinueButton");
            Frames(2);
            // The first punch's cash; the knockout punch sounds after the enemy is down and pays none.
            Assert.Equal(200 + GC.CoinsEarnQuickMatchWin + 10, GC.getCoins());
            NoExceptions();
        }

        [Fact]
        public void AfterThePlayersKnockoutThePlayerStaysDownAndTheEnemyAttacksNoMore()
        {
            StartFight();
            UnityEngine.Random.InitState(0); // draws for which the enemy's first attack is a get-up move
            GC.Players_Life[0] = GC.playerLife = 24; // under a quarter of life the enemy may pick one
            Assert.True(Within(30, () => AiScript.currentState == AiScript.EnemyState.attack));
            // The move's damage lands halfway through it, while the player's impact already plays.
            GC.Players_Life[0] = 1;
            Assert.True(Within(5, () => playerStatus.instance.isDead));
            // Stops waiting as soon as the player leaves the death state or the summary appears;
            // the next line then fails if the player got up.
            Assert.True(Within(30, () => playerCombat.currentState != playerCombat.myPlayerState.death || GameObject.Find("KoMatchSummary(Clone)") != null));
            Assert.Equal(playerCombat.myPlayerState.death, playerCombat.currentState);
            NoExceptions();
        }

        [Fact]
        public void AKnockdownThatLandsWhileAnEarlierHitWaitsToShowEndsTheReaction()
        {
            StartFight();
            Animator player = LevelManager.instance.player.GetComponent<Animator>();
            LevelManager.instance.player.SendMessage("Impact", 1); // a jab's reaction shows after 0.25 s
            Frames(6);
            // Sent six frames later, while the jab's reaction is still waiting to show; the blend
            // must end on the knockdown, not fall back to the jab.
            LevelManager.instance.player.SendMessage("Impact", GC.Table_Attack);
            Seconds(1);
            Assert.Equal(GC.Table_Attack, player.GetFloat("ImpactBlend"));
            NoExceptions();
        }

        [Fact]
        public void PauseStopsTimeAndItsResumeRestartRemoveAdsVideoAndQuitWork()
        {
            StartFight();
            Tap("pauseButtonClicked");
            Frames(1);
            // Pausing sets the time scale to 0; Within keeps stepping frames while the scale is 0,
            // so waits cannot end during a pause.
            Assert.Equal(0, Time.timeScale);
            Tap("PauseMenu/ResumeButtonClicked");
            Assert.Equal(1, Time.timeScale);
            Frames(1);
            Tap("pauseButtonClicked");
            Frames(1);
            // Restart resets the time scale and reloads the match, so the entrance must be skipped
            // again.
            Tap("PauseMenu/RestartButtonClicked");
            Frames(2);
            Assert.Equal(1, Time.timeScale);
            SkipEntrance();
            Seconds(4);
            Tap("pauseButtonClicked");
            Frames(1);
            Tap("PauseMenu/RemoveAds");
            // In the host the remove-ads button does not complete a purchase, so ads stay on.
            Assert.True(AdConstants.shouldDisplayAds());
            Tap("PauseMenu/WatchVideo");
            Frames(1);
            // With no video ready, the alert opens and no coins are paid.
            Assert.Equal("No Video Available at this moment", AlertDialogManager.descriptionText);
            Assert.Equal(200, GC.getCoins());
            Tap("AlertDialogue/CloseButton");
            Tap("PauseMenu/EndMatchButtonClicked");
            Frames(1);
            // Ending the match through the confirm dialog counts as a loss and opens the
            // quick-match end menu.
            Tap("AlertDialogue/OkButton");
            Frames(1);
            Assert.Equal(ManagerConstants.Winner.AI, GC.winner);
            Assert.NotNull(GameObject.Find("QuickMatchEndMenuManager(Clone)"));
            NoExceptions();
        }

        [Fact]
        public void EndScreensReturnToTheMapOrMainMenuOrReplayAndOfferRateUsEverySecondMatch()
        {
            GC.UserPlayed();
            StartFight();
            KnockOutEnemy();
            Tap("ContinueButton");
            Frames(1);
            // After a map match, this button returns to the main menu's level selection.
            Tap("QuickMatchEndMenuManager/ResumeButtonClicked");
            Frames(3);
            Assert.Equal("MainMenuScene", Engine.ActiveSceneName);
            Assert.NotNull(GameObject.Find("LevelSelectionMenu"));

            StartFight();
            KnockOutPlayer();
            Tap("ContinueButton");
            Frames(1);
            // The second finished match offers the rating dialog.
            Assert.NotNull(GameObject.Find("RateUsDialogue(Clone)"));
            Tap("RateNowButton");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + AdConstants.packageName, Log.ToString());
            // Restart reloads the match scene at its warm-up, so only the entrance needs skipping,
            // with no new LoadMatch.
            Tap("QuickMatchEndMenuManager/RestartButtonClicked");
            Frames(2);
            Assert.Equal("Wrestling_Match", Engine.ActiveSceneName);
            Assert.NotNull(GameObject.Find("WarmUpPlayersMenu"));

            SkipEntrance();
            Seconds(4);
            KnockOutPlayer();
            Tap("ContinueButton");
            Frames(1);
            // The third match offers no rating dialog, since it comes only every second match.
            Assert.Null(GameObject.Find("RateUsDialogue(Clone)"));
            Tap("QuickMatchEndMenuManager/EndMatchButtonClicked");
            Frames(2);
            Assert.Equal("MainMenuScene", Engine.ActiveSceneName);
            NoExceptions();
        }

        [Fact]
        public void HitsShowTheBloodOverlaysAndLowLifeTheLowPowerOne()
        {
            StartFight();
            InGameEffectsMenuManager fx = InGameEffectsMenuManager.instance;
            Assert.False(fx.opponentPlayerBlood.activeSelf || fx.ownPlayerBlood.activeSelf || fx.ownPlayerLowPowerBlood.activeSelf);
            // The flash shows, fades over 0.7 s and hides again.
            Image blood = fx.opponentPlayerBlood.GetComponent<Image>();
            Punch();
            Assert.True(Within(2, () => fx.opponentPlayerBlood.activeSelf));
            float shown = Time.time;
            Assert.True(Within(1, () => !fx.opponentPlayerBlood.activeSelf));
            // The overlay stays up for about 0.7 s, and its alpha has faded to zero when it hides.
            Assert.InRange(Time.time - shown, 0.6f, 0.8f);
            Assert.Equal(0, blood.color.a);
            // The low-power overlay checks life only over time, so the test waits 8 s after
            // lowering it.
            GC.Players_Life[0] = 26;
            Seconds(8);
            Assert.True(fx.ownPlayerLowPowerBlood.activeSelf);
            NoExceptions();
        }
    }
}
