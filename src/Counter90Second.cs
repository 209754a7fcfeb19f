/*
 * Shows a countdown from 119 in this Text during rumble level 2. When it reaches zero, it starts
 * the match: it enables the AI script and animator, notifies the AI and player status, and sets
 * isGameStarted. The parent object is hidden outside rumble mode and whenever the selected rumble
 * episode is not 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counter90Second : MonoBehaviour
{
    public delegate void nintySecTimer();
    public static event nintySecTimer nintySecTimerEvent;


    Text textTimer;

    public float timerRinger = 119f;
    public int timerInt = 119;

    bool oneTimePing = true;

    void OnEnable()
    {


        textTimer = GetComponent<Text>();


        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame == false)
        {
            transform.parent.gameObject.SetActive(false);
        }
        else
        {
            transform.parent.gameObject.SetActive(true);
        }
    }


    private void Start()
    {

        if (PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode != 2)
        {
            transform.parent.gameObject.SetActive(false);
        }
        timerRinger = 119f;
        timerInt = 119;
    }



    // Update is called once per frame
    void Update()
    {
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            if (PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel == 2)
            {
                if (timerInt >= 0)
                {
                    timerRinger -= Time.deltaTime;
                    // The cast truncates toward zero, so timerInt stays 0 while timerRinger runs
                    // from about 0.99 down to -0.99. Only when timerInt reaches -1 does the outer
                    // check stop the countdown.
                    timerInt = (int)timerRinger;
                    textTimer.text = "" + timerInt;
                    if (timerInt <= 0)
                    {
                        textTimer.text = "0";

                        // oneTimePing makes the start-of-match calls run only once, even though
                        // several frames read a timerInt of 0.
                        if (oneTimePing)
                        {
                            oneTimePing = false;
                            AiScript.instance.callBack90SecondTimer();
                            playerStatus.instance.callBack90SecTimer();
                            AiAnimation.Share.animator.enabled = true;
                            PrefabsContainer.instance.gameConstants.isGameStarted = true;
                            LevelManager.instance.enemy.GetComponent<AiScript>().enabled = true;

                        }
                    }
                }
            }
        }


    }
}
