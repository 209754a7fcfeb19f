/*
 * Stages a background demo fight among the rumble dummies that EnemyInstantiationScript spawned,
 * and does so only when a rumble game is playing. resetPositioningAndEnemiesFight first stops any
 * running look-at coroutines and the invoked fight loop. It then walks the dummy list: the first
 * adjacent pair of active dummies at or past rumbleEnemyFighterCount starts trading attack and
 * impact triggers, and each later active dummy idles and keeps turning to face the player. After
 * that, playAnimationStuff re-invokes itself every two seconds and steps through the two parallel
 * trigger arrays with one shared counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGEnemiesFightManager : MonoBehaviour
{
    public GameObject playerReference;
    public List<GameObject> dummyEnemiesForShow = new List<GameObject>();
    public List<Animator> dummyEnemiesAnimator = new List<Animator>();
    private bool previousActive;
    private bool twoPlayersSelected;
    private bool idleway;
    private int index1;
    private int index2;
    private int animationIndex;
    /// <summary>
    /// These are parallel arrays read with one index: the attacker's entry k plays together with
    /// entry k of animationDummyEnemies for the defender.
    /// </summary>
    private string[] animationDummyPlayers = { "dummyPlayerAttack1", "dummyIdle2", "dummyEnemyImpact2", "dummyIdle2", "dummyPlayerAttack3" };
    private string[] animationDummyEnemies = { "dummyEnemyImpact1", "dummyIdle2", "dummyPlayerAttack2", "dummyIdle2", "dummyEnemyImpact3" };
    private void Start()
    {
        playerReference = LevelManager.instance.player;
        dummyEnemiesForShow = GetComponent<EnemyInstantiationScript>().Enemies;
        resetPositioningAndEnemiesFight();
    }
    public void resetPositioningAndEnemiesFight()
    {
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame == true)
        {
            // Stopping coroutines and invoked calls first ends the earlier look-at loops and the
            // self-rescheduling playAnimationStuff chain, so calling this again restarts the show
            // instead of stacking a second one on top.
            StopAllCoroutines();
            CancelInvoke();
            previousActive = false;
            twoPlayersSelected = false;

            for (int i = 0; i < dummyEnemiesForShow.Count; i++)
            {
                if (PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount == 0)
                {
                    // With no fighters counted, if dummies 0 and 2 are both hidden, only dummy 1
                    // is set idle and turned toward the player, and the whole setup stops here.
                    if (dummyEnemiesForShow[0].activeSelf == false && dummyEnemiesForShow[2].activeSelf == false)
                    {
                        dummyEnemiesForShow[1].GetComponent<Animator>().SetTrigger("dummyIdle2");
                        StartCoroutine(lookAtPlayer(1));
                        return;
                    }
                }
                dummyEnemiesForShow[i].GetComponent<Animator>().ResetTrigger("dummyPlayerAttack1");
                dummyEnemiesForShow[i].GetComponent<Animator>().ResetTrigger("dummyEnemyImpact1");

                idleway = false;

                // previousActive records whether the previous index was an active dummy at or past
                // the fighter count. Example with rumbleEnemyFighterCount 1 and four active
                // dummies: index 0 is skipped, index 1 only sets previousActive, index 2 pairs
                // with index 1, and index 3 idles facing the player.
                if (dummyEnemiesForShow[i].activeSelf == true && i >= PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount)
                {
                    if (twoPlayersSelected == false)
                    {
                        if (previousActive == true)
                        {
                            StopCoroutine(lookAtPlayer(i));

                            if (dummyEnemiesForShow[i].GetComponent<DummyAnimationReceiver>() == null)
                            {
                                dummyEnemiesForShow[i].AddComponent<DummyAnimationReceiver>();
                            }
                            
                            dummyEnemiesForShow[i].GetComponent<Animator>().SetTrigger("dummyPlayerAttack1");
                            dummyEnemiesForShow[i].transform.LookAt(dummyEnemiesForShow[i - 1].transform);
                            dummyEnemiesForShow[i - 1].transform.LookAt(dummyEnemiesForShow[i].transform);
                            dummyEnemiesForShow[i - 1].GetComponent<Animator>().SetTrigger("dummyEnemyImpact1");

                            twoPlayersSelected = true;
                            // startDemoFight only schedules playAnimationStuff for two seconds
                            // later, so index1 and index2 are assigned below before anything reads
                            // them.
                            startDemoFight();
                            index1 = i;
                            index2 = i - 1;
                        }
                    }
                    else
                    {
                        dummyEnemiesForShow[i].GetComponent<Animator>().SetTrigger("dummyIdle2");
                        StartCoroutine(lookAtPlayer(i));


                    }
                    previousActive = true;
                }
                else
                {
                    previousActive = false;
                }
            }
            if (PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount == 0)
            {
                dummyEnemiesForShow[0].GetComponent<Animator>().SetTrigger("dummyIdle2");
                StartCoroutine(lookAtPlayer(0));
            }
        }

    }
     
    void startDemoFight()
    {
        Invoke("playAnimationStuff", 2f);
    }

    IEnumerator lookAtPlayer(int i)
    {
        while (true)
        {
            dummyEnemiesForShow[i].transform.LookAt(LevelManager.instance.player.transform);
            yield return new WaitForSeconds(.1f);
        }
    }
    void playAnimationStuff()
    {
        // The post-increment with modulo cycles through the five steps: the sixth call has
        // animateIndex 5, which maps back to step 0.
        int animateIndex = animationIndex++;
        dummyEnemiesForShow[index1].GetComponent<Animator>().SetTrigger(animationDummyPlayers[animateIndex % animationDummyPlayers.Length]);
        dummyEnemiesForShow[index1].transform.LookAt(dummyEnemiesForShow[index2].transform);
        dummyEnemiesForShow[index2].transform.LookAt(dummyEnemiesForShow[index1].transform);
        dummyEnemiesForShow[index2].GetComponent<Animator>().SetTrigger(animationDummyEnemies[animateIndex % animationDummyEnemies.Length]);
        Invoke("playAnimationStuff", 2f);
    }

}
