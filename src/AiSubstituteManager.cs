using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the enemy's tag-out. AiScript.Substitute picks Enemy_SelectedSubstitute (1-based) and sets
/// substitute; clearing it calls the tag-out off. Outside the rumble the outgoing enemy runs to its
/// partner's bench copy (AiMovement.MoveForSubstitute turns and sprints it while canMove is set); in
/// the rumble the next enemy comes down the ramp instead. The models are then swapped as
/// ActionSwipeListener.switchPlayers does for the player, the incoming enemy is put on its entry spot,
/// and AiMovement runs it at the player and ends the tag-out (enemyInSubstitute = false).
/// </summary>
public class AiSubstituteManager : MonoBehaviour
{
    public static AiSubstituteManager _instance;
    public bool substitute;
    Coroutine tagOut;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (substitute && tagOut == null)
        {
            tagOut = StartCoroutine(TagOut());
        }
        else if (!substitute && tagOut != null)
        {
            StopCoroutine(tagOut);
            tagOut = null;
            AiMovement._instance.canMove = false;
            PrefabsContainer.instance.gameConstants.enemyInSubstitute = PrefabsContainer.instance.gameConstants.isEnemyGoingOut = false;
        }
    }

    IEnumerator TagOut()
    {
        GameConstants gc = PrefabsContainer.instance.gameConstants;
        GameObject enemy = LevelManager.instance.enemy;
        gc.enemyInSubstitute = true;

        if (!gc.isPlayingRumbleGame)
        {
            // Within 1 unit of the partner's copy, where AiMovement stops sprinting, the enemy is out.
            Transform partner = LevelManager.instance.Enemy_Substitutes[gc.Enemy_SelectedSubstitute - 1].transform;
            AiMovement._instance.canMove = true;
            while (Vector3.Distance(enemy.transform.position, partner.position) > 1f)
            {
                yield return null;
            }
            AiMovement._instance.canMove = false;
        }
        else
        {
            GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().waitAndStartRumbleEnemiesCome();
        }

        // The outgoing enemy stands while the partner climbs in: 2 s, as for the player.
        gc.isEnemyGoingOut = true;
        SubstituteEnemyManager.instance.SetPositionForSub();
        yield return new WaitForSeconds(2f);

        // The HUD reads both counters before the swap.
        ActionSwipeListener.instance.UpdateEnemySubs();
        for (int i = 0; i < gc.TotalPlayers; i++)
        {
            LevelManager.instance.Enemies[i].SetActive(i == gc.Enemy_SelectedSubstitute - 1);
        }
        AiAnimation.Share.AssignAvatar();
        SubstituteEnemyManager.instance.SubstitutePlayer();
        SubstituteEnemyManager.instance.GetComponent<BGEnemiesFightManager>().resetPositioningAndEnemiesFight();
        CameraScript.instance.ChangedPlayer();

        gc.Enemy_CurrentActive = gc.Enemy_SelectedSubstitute;
        gc.enemyTotalSubstitute++;
        gc.enemyLife = gc.Enemies_Life[gc.Enemy_CurrentActive - 1];
        // The tag check in AiScript.Update runs once per enemy, up to TotalPlayers tags.
        AiScript.instance.totalSubs++;
        AiScript.instance.subChecked = false;

        SubstituteEnemyManager.instance.SetPositionForIncoming();
        enemy.transform.localPosition = SubstituteEnemyManager.instance.enemySubPositioner.transform.localPosition;
        enemy.transform.eulerAngles = SubstituteEnemyManager.instance.enemySubPositioner.transform.eulerAngles;

        AiMovement._instance.RotateTowards(LevelManager.instance.currentPlayer.transform.position);
        gc.isEnemyGoingOut = false;
        tagOut = null;
        substitute = false;
    }
}
