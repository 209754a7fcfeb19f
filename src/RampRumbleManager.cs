using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rumble's ramp: the enemies come into the ring one after another down the entrance ramp. On
/// the match's player manager (LevelManager.playerManager, tagged "MainPlayer"), which is the parent
/// of the enemy spawners and what "ForRumbleReferences" points to. The first enemy comes during the
/// warm-up; each knockout brings the next (AiSubstituteManager), until AiScript ends the rumble at the
/// level's count.
/// </summary>
public class RampRumbleManager : MonoBehaviour
{
    public List<GameObject> rumbleEnemiesReal = new List<GameObject>();    // the fighting models (PlayerEnemyIA)
    public List<GameObject> rumbleEnemiesDummies = new List<GameObject>(); // their ring-side copies (SecondaryEnemy)
    public int nextEnemyIndex; // the enemy the ramp shows; EntranceMover's rumble copy reads it when enabled

    // The ramp cut scene: the EntranceMover marked isRumbleEnemyObject and the
    // RumbleCutSceneObjectCamera, enabled once for each enemy that comes.
    public GameObject rampCutScene;

    /// <summary>
    /// Invoke rather than a coroutine, because this object is hidden during the warm-up.
    /// </summary>
    public void waitAndStartRumbleEnemiesCome()
    {
        Invoke("rumbleEnemyComes", 1f);
    }

    void rumbleEnemyComes()
    {
        // rumbleEnemyFighterCount counts the enemies already beaten, so it is the index of the one
        // coming now.
        nextEnemyIndex = PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount;
        rampCutScene.SetActive(true);
        // The walk starts 2 s in (EntranceMover); the cut scene ends after 6 s, or when the warm-up
        // starts the fight, whichever comes first.
        Invoke("cutSceneRampToRing", 6f);
    }

    public void cutSceneRampToRing()
    {
        rampCutScene.SetActive(false);
    }

    /// <summary>
    /// The HUD's opponent slot shows the enemy now in the ring and its life.
    /// </summary>
    public void assignHudItem()
    {
        int current = PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1;
        ActionSwipeListener.instance.enemyAvatars[0].sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(current)];
        ActionSwipeListener.instance.enemySubProgress[0].fillAmount = PrefabsContainer.instance.gameConstants.Enemies_Life[current] / 100f;
    }
}
