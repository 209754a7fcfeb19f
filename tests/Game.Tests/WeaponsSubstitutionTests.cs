/*
 * Plays fights through the shared helpers and the Commands input channel to check thrown props,
 * the AI's prop and ladder runs, the briefcase ending and tag-team substitutions. Within waits for
 * a condition under a time bound, so checks follow animations and AI decisions instead of fixed
 * delays. Tests force outcomes by writing life values straight into GC. Commands.Touch makes two
 * named objects touch, and its reply reports when a collider is off.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Weapons, tag-team substitution and the ladder title.</summary>
    public class WeaponsSubstitutionTests : GameTest
    {
        /// <summary>
        /// These properties read LevelManager each time, so after a tag they give the fighter now
        /// active.
        /// </summary>
        static GameObject Player => LevelManager.instance.player;
        static GameObject Enemy => LevelManager.instance.enemy;

        /// <summary>
        /// Waits until attacks are allowed and both fighters are idle, so the next tap starts from
        /// rest.
        /// </summary>
        static void WhenBothIdle() => Assert.True(Within(10, () => ActionSwipeListener.instance.canAttack
            && AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle));

        /// <summary>A map episode with props (openMapWidget 3 or 4) leaves shouldEnableProps set and the mode MAP_MATCH.</summary>
        static void StartPropsFight()
        {
            // Set before StartFight, so the match that is built includes the props looked up by
            // name.
            GC.shouldEnableProps = true;
            StartFight();
        }

        [Fact]
        public void ATouchedChairIsThrownByTheNextAttack()
        {
            StartPropsFight();
            GameObject chair = GameObject.Find("Chair");
            WalkTo(chair.transform);
            Commands.Touch("PlayerCollider", "Chair");
            // Touching the chair arms the weapon before any attack button is pressed.
            Assert.True(GC.canAttackWithWeapon);
            Tap("Button_Jab_Cross");
            // Within a second of the attack, the chair hangs from the player's grip.
            Assert.True(Within(1, () => chair.transform.parent == ChairController._instance.chairGrip.transform));
            Assert.True(Within(3, () => GC.enemyLife < 100));
            // Once the enemy is hit the chair has no parent: it has been thrown.
            Assert.Null(chair.transform.parent);
            Assert.True(Within(3, () => !GC.weaponEnabled && ChairController._instance.isChairIdle));
            // Both weapon flags are cleared once the chair is back at rest.
            Assert.False(GC.canAttackWithWeapon || GC.attackingWithWeapon);
            NoExceptions();
        }

        [Fact]
        public void InAPropsMapLevelTheAiRunsToAPropPicksItUpHitsWithItAndTheFightGoesOnToAKnockout()
        {
            Frames(2);
            foreach (string button in new[] { "CareerButton", "Episode3", "Level1", "StartMatch" })
            {
                Tap(button);
                // Two frames after each tap give each menu time to open.
                Frames(2);
            }
            SkipEntrance();
            Assert.True(Within(60, () => AiScript.currentState == AiScript.EnemyState.weapon)); // its roll for a weapon run comes up
            GameObject prop = AiScript.instance.pickedWeapon;
            // The picked prop moves into the AI's grip.
            Assert.True(Within(5, () => prop.transform.parent == AiWeaponController._instance.chairGrip.transform));
            // Life is read after the pickup, so any drop comes from the prop's hit.
            float life = GC.playerLife;
            Assert.True(Within(3, () => GC.playerLife < life));
            Assert.Null(prop.transform.parent);
            Assert.False(GC.enemyCanAttackWithWeapon || GC.enemyWeaponEnabled || GC.enemyAttackingWithWeapon);
            KnockOut(); // before the prop's late focus reset: the death camera still ends at full speed
            Assert.True(Within(5, () => HUDMenu.Share.messageText.text == "Pick ladder and put it here to get money briefcase."));
            Assert.True(Within(5, () => HUDMenu.Share.joystick.activeSelf));
            // The time scale is back to normal after the knockout's slow motion.
            Assert.Equal(1, Time.timeScale);
            NoExceptions();
        }

        [Fact]
        public void WhenThePlayerLosesALadderMatchTheAiFetchesTheLadderClimbsItAndTakesTheBriefcase()
        {
            StartPropsFight();
            // One life point left means the player's loss is near, and the AI goes to fetch the
            // ladder.
            GC.Players_Life[0] = 1;
            GameObject ladder = GameObject.Find("Ladder");
            Vector3 lying = ladder.transform.position;
            Assert.True(Within(30, () => ladder.transform.parent == AiWeaponController._instance.chairGrip.transform));
            // Within 1.5 m of where the ladder lay.
            Assert.True(Vector3.Distance(Enemy.transform.position, lying) < 1.5f); // it walked over to pick it up
            Assert.True(Within(10, () => LevelManager.instance.ladder.activeSelf)); // stood at the ring's origin
            Assert.True(Vector3.Distance(Enemy.transform.position, LevelManager.instance.ringOrigin.transform.position) < 1);
            Assert.True(Within(10, () => Enemy.transform.position.y > 1)); // climbing
            // The briefcase is given to the enemy by touch to end the match.
            Commands.Touch("Briefcase", "PlayerEnemyIA");
            Assert.True(Within(10, () => GameObject.Find("KoMatchSummary(Clone)/ContinueButton") != null));
            Assert.Equal(ManagerConstants.Winner.AI, GC.winner);
            Assert.StartsWith("Result: lost", Live<KOMatchEndMenuListener>().results.text);
            // The log must have no message containing "Is Kinematic".
            Assert.DoesNotContain("Is Kinematic", Log.ToString());
            NoExceptions();
        }

        [Fact]
        public void AChosenTeamMateComesInFromTheBenchAndTheEnemyTagsOutBelowHalfLife()
        {
            StartFight(2);
            ActionSwipeListener hud = ActionSwipeListener.instance;
            Button mate = hud.substituteButtons[1].GetComponent<Button>();
            // At the start the team mate's button cannot be pressed.
            Assert.False(mate.interactable);
            Commands.Axis(-0.7f, -0.7f); // pushed back half a metre towards the bench, which is beside the ring
            Seconds(0.4f);
            Commands.Axis(0, 0);
            Assert.True(Within(11, () => mate.interactable));
            // Both the stored and the current life are set to 40.
            GC.Players_Life[0] = GC.playerLife = 40;
            WhenBothIdle();
            Tap("substituteButton/2");
            // The player walks to within a metre of bench mate P2, and touching P2 completes the
            // tag.
            Assert.True(Within(5, () => Vector3.Distance(Player.transform.position, LevelManager.instance.Player_Substitutes[1].transform.position) < 1));
            Commands.Touch("Player", "P2");
            Assert.True(Within(3, () => GC.CurrentActivePlayer == 2));
            Assert.True(LevelManager.instance.Players[1].activeSelf && !LevelManager.instance.Players[0].activeSelf);
            // The player's avatar index is one below the pick, while the enemy's below uses the
            // pick as it stands.
            Assert.Equal(PrefabsContainer.instance.playerAvatars[GC.GetSelectedPlayer(1) - 1], hud.subAvatar[0].sprite);
            // The outgoing wrestler's bar shows its kept life: 40 becomes 0.4.
            Assert.Equal(GC.Players_Life[0] / 100f, hud.substituteButtons[1].transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount);
            // The newcomer comes in at full life.
            Assert.Equal(100, GC.playerLife);
            // The newcomer runs in and opens with its entry combo.
            Assert.True(Within(5, () => GC.enemyLife < 100));
            Assert.False(GC.isSubsituted || GC.substitueInProgress);

            WhenBothIdle();
            // 50 life puts the enemy at half, so a hit takes it below half and makes it tag out.
            GC.Enemies_Life[0] = 50;
            Tap("Button_Jab_Cross");
            Assert.True(Within(8, () => GC.Enemy_CurrentActive == 2));
            Assert.True(LevelManager.instance.Enemies[1].activeSelf && !LevelManager.instance.Enemies[0].activeSelf);
            Assert.Equal(100, GC.enemyLife);
            Assert.Equal(PrefabsContainer.instance.playerAvatars[GC.GetSelectedEnemy(1)], hud.enemyAvatars[0].sprite);
            // The benched enemy's bar shows its kept life over 100.
            Assert.Equal(GC.Enemies_Life[0] / 100f, hud.enemySubProgress[1].fillAmount);
            Assert.True(Within(5, () => !GC.enemyInSubstitute && hud.ActionButtons.activeSelf));
            // The newcomer opens with a get-up move (and its combo lift), whichever code from 36 to
            // 45 it draws: 42 with these draws.
            UnityEngine.Random.InitState(2);
            // Within ten seconds the new enemy attacks with a combo.
            Assert.True(Within(10, () => AiScript.currentState == AiScript.EnemyState.attack));
            Assert.True(AiWeaponController._instance.inComboAttack);
            NoExceptions();
        }

        [Fact]
        public void AfterAKnockoutThePlayerStandsTheLadderClimbsAndTakesTheBriefcase()
        {
            StartPropsFight();
            // One life point, so a single jab knocks the enemy out.
            GC.Enemies_Life[0] = 1;
            WalkTo(Enemy.transform, 1.6f);
            WhenBothIdle();
            Tap("Button_Jab_Cross");
            Commands.Axis(0, 1); // held through the knockout: the finger lifts when the joystick hides
            Assert.True(Within(5, () => GC.enemyLife <= 0 && !HUDMenu.Share.joystick.activeSelf));
            Vector3 at = Player.transform.position;
            Seconds(1);
            // The player does not move after the knockout, though the joystick is still held.
            Assert.Equal(at, Player.transform.position);
            Text message = HUDMenu.Share.messageText;
            Assert.True(Within(5, () => message.text == "Pick ladder and put it here to get money briefcase."));
            // The pin counter stays empty in this ending.
            Assert.Equal("", HUDMenu.Share.pinCounter.text);
            GameObject ladder = GameObject.Find("Ladder");
            Assert.True(Within(5, () => HUDMenu.Share.joystick.activeSelf)); // after the slow motion
            WalkTo(ladder.transform);
            // Normal speed again before the ladder is touched.
            Assert.Equal(1, Time.timeScale);
            Commands.Touch("PlayerCollider", "Ladder");
            Assert.True(GC.pickedLadder);
            WalkTo(GameObject.Find("Markers").transform, 0.5f);
            Commands.Touch("PlayerCollider", "Markers");
            Frames(1);
            Assert.Equal("Great.", message.text);
            Assert.Equal("the collider of Briefcase is off: no trigger", Commands.Touch("Briefcase", "PlayerCollider")); // before the climb
            // The standing ladder is shown and the carried one is hidden.
            Assert.True(LevelManager.instance.ladder.activeSelf && !ladder.activeSelf);
            Assert.True(Within(3, () => playerMovement._instance.moveUp));
            GameObject briefcase = GameObject.Find("Briefcase");
            Assert.True(briefcase.GetComponent<BoxCollider>().enabled);
            Seconds(1);
            // After a second of climbing the player is above 0.2 m.
            Assert.True(Player.transform.position.y > 0.2f);
            Commands.Touch("Briefcase", "PlayerCollider");
            Assert.True(Within(2, () => playerMovement._instance.moveDown));
            // The briefcase now hangs from the object tagged ChairGrip.
            Assert.Equal(GameObject.FindGameObjectWithTag("ChairGrip").transform, briefcase.transform.parent);
            Assert.True(Within(5, () => GameObject.Find("KoMatchSummary(Clone)") != null));
            Assert.Equal(ManagerConstants.Winner.PLAYER, GC.winner);
            // The message is cleared once the summary shows.
            Assert.Equal("", message.text);
            NoExceptions();
        }
    }
}
