using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Weapons, tag-team substitution and the ladder title. Nothing walks the fighters: the tests move them where the walk would take them.</summary>
    public class WeaponsSubstitutionTests : GameTest
    {
        static GameObject Player => LevelManager.instance.player;
        static GameObject Enemy => LevelManager.instance.enemy;

        static void WhenBothIdle() => Assert.True(Within(10, () => ActionSwipeListener.instance.canAttack
            && AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle));

        /// <summary>A map episode with props (openMapWidget 3 or 4) leaves shouldEnableProps set and the mode MAP_MATCH.</summary>
        static void StartPropsFight()
        {
            GC.shouldEnableProps = true;
            StartFight();
        }

        [Fact]
        public void ATouchedChairIsThrownByTheNextAttackAndTheAiThrowsAPropToo()
        {
            StartPropsFight();
            GameObject chair = GameObject.Find("Chair");
            Commands.Touch("PlayerCollider", "Chair");
            Assert.True(GC.canAttackWithWeapon);
            Tap("Button_Jab_Cross");
            Assert.True(Within(1, () => chair.transform.parent == ChairController._instance.chairGrip.transform));
            Assert.True(Within(3, () => GC.enemyLife < 100));
            Assert.Null(chair.transform.parent);
            Assert.True(Within(3, () => !GC.weaponEnabled && ChairController._instance.isChairIdle));
            Assert.False(GC.canAttackWithWeapon || GC.attackingWithWeapon);

            // The AI's roll for a weapon run comes up; it reaches the prop and throws it at the player.
            AiScript.instance.shouldHitWithWeapon = true;
            Assert.True(Within(5, () => AiScript.currentState == AiScript.EnemyState.weapon));
            GameObject prop = AiScript.instance.pickedWeapon;
            Enemy.transform.position = prop.transform.position;
            Assert.True(Within(1, () => prop.transform.parent == AiWeaponController._instance.chairGrip.transform));
            float life = GC.playerLife;
            Assert.True(Within(3, () => GC.playerLife < life));
            Assert.Null(prop.transform.parent);
            Assert.False(GC.enemyCanAttackWithWeapon || GC.enemyWeaponEnabled || GC.enemyAttackingWithWeapon);
            NoExceptions();
        }

        [Fact]
        public void AChosenTeamMateComesInFromTheBenchAndTheEnemyTagsOutBelowHalfLife()
        {
            StartFight(2);
            ActionSwipeListener hud = ActionSwipeListener.instance;
            Button mate = hud.substituteButtons[1].GetComponent<Button>();
            Assert.False(mate.interactable);
            Assert.True(Within(11, () => mate.interactable));
            GC.Players_Life[0] = GC.playerLife = 40;
            WhenBothIdle();
            Tap("substituteButton/2");
            Player.transform.position = LevelManager.instance.Player_Substitutes[1].transform.position;
            Commands.Touch("Player", "P2");
            Assert.True(Within(3, () => GC.CurrentActivePlayer == 2));
            Assert.True(LevelManager.instance.Players[1].activeSelf && !LevelManager.instance.Players[0].activeSelf);
            Assert.Equal(PrefabsContainer.instance.playerAvatars[GC.GetSelectedPlayer(1) - 1], hud.subAvatar[0].sprite);
            Assert.Equal(GC.Players_Life[0] / 100f, hud.substituteButtons[1].transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount);
            Assert.Equal(100, GC.playerLife);
            // The newcomer's entry combo, once it has run in.
            Player.transform.position = Enemy.transform.position + new Vector3(0, 0, -1.2f);
            Assert.True(Within(3, () => GC.enemyLife < 100));
            Assert.False(GC.isSubsituted || GC.substitueInProgress);

            WhenBothIdle();
            GC.Enemies_Life[0] = 50;
            Tap("Button_Jab_Cross");
            Assert.True(Within(3, () => AiMovement._instance.canMove));
            Enemy.transform.position = LevelManager.instance.Enemy_Substitutes[1].transform.position;
            Assert.True(Within(3, () => GC.Enemy_CurrentActive == 2));
            Assert.True(LevelManager.instance.Enemies[1].activeSelf && !LevelManager.instance.Enemies[0].activeSelf);
            Assert.Equal(100, GC.enemyLife);
            Assert.Equal(PrefabsContainer.instance.playerAvatars[GC.GetSelectedEnemy(1)], hud.enemyAvatars[0].sprite);
            Assert.Equal(GC.Enemies_Life[0] / 100f, hud.enemySubProgress[1].fillAmount);
            Enemy.transform.position = Player.transform.position + new Vector3(0, 0, 1.5f);
            Assert.True(Within(1, () => !GC.enemyInSubstitute && hud.ActionButtons.activeSelf));
            NoExceptions();
        }

        [Fact]
        public void AfterAKnockoutThePlayerStandsTheLadderClimbsAndTakesTheBriefcase()
        {
            StartPropsFight();
            GC.Enemies_Life[0] = 1;
            WhenBothIdle();
            Tap("Button_Jab_Cross");
            Text message = HUDMenu.Share.messageText;
            Assert.True(Within(5, () => message.text == "Pick ladder and put it here to get money briefcase."));
            Assert.Equal("", HUDMenu.Share.pinCounter.text);
            GameObject ladder = GameObject.Find("Ladder");
            Player.transform.position = ladder.transform.position;
            Commands.Touch("PlayerCollider", "Ladder");
            Assert.True(GC.pickedLadder);
            Player.transform.position = GameObject.Find("Markers").transform.position;
            Commands.Touch("PlayerCollider", "Markers");
            Frames(1);
            Assert.Equal("Great.", message.text);
            Assert.True(LevelManager.instance.ladder.activeSelf && !ladder.activeSelf);
            Assert.True(Within(3, () => playerMovement._instance.moveUp));
            GameObject briefcase = GameObject.Find("Briefcase");
            Assert.True(briefcase.GetComponent<BoxCollider>().enabled);
            Seconds(1);
            Assert.True(Player.transform.position.y > 0.2f);
            Commands.Touch("Briefcase", "PlayerCollider");
            Assert.True(Within(2, () => playerMovement._instance.moveDown));
            Assert.Equal(GameObject.FindGameObjectWithTag("ChairGrip").transform, briefcase.transform.parent);
            Assert.True(Within(5, () => GameObject.Find("KoMatchSummary(Clone)") != null));
            Assert.Equal(ManagerConstants.Winner.PLAYER, GC.winner);
            Assert.Equal("", message.text);
            NoExceptions();
        }
    }
}
