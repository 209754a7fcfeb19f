/*
 * Gates a daily reward button on a one-day timer kept as date strings in PlayerPrefs. dayCheck
 * loads PlayDate and NextDate, and LateUpdate compares them with the current time every frame.
 * Once a day has passed since PlayDate, the button is enabled and white. Otherwise it is greyed
 * and shows a countdown to NextDate. Claiming stores the latest frame time as PlayDate and reloads
 * both dates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System;



public class DailyRewardsScript : MonoBehaviour
{

    public GameObject dailyChallengeButton;
    bool challengeAccepted;
    private string stringDate;
    private string stringNextDate;
    //1st Data
    private DateTime nextDate;
    //2nd Data
    private DateTime oldDate;
    //Current Time
    private DateTime newDate;

    public Text remainingTime;

    void Start()
    {
        // The button starts disabled until the first LateUpdate decides its state.
        dailyChallengeButton.GetComponent<Button>().enabled = false;
        dayCheck();
      
    }

    /// <summary>
    /// A missing PlayDate defaults to now and is stored, NextDate to PlayDate plus one day, so a
    /// first run starts locked for a full day. Dates are written and parsed in the current culture's format.
    /// </summary>
    public void dayCheck()
    {
        stringDate = PlayerPrefs.GetString("PlayDate", DateTime.Now.ToString());
        PlayerPrefs.SetString("PlayDate", stringDate);

        stringNextDate = PlayerPrefs.GetString("NextDate", DateTime.Parse(stringDate).AddDays(1).ToString());

        nextDate = DateTime.Parse(stringNextDate);

        oldDate = DateTime.Parse(stringDate);
    }


    public void LateUpdate()
    {
        newDate = DateTime.Now;

        // TimeSpan.Days counts whole days, so 23 h 59 m since PlayDate still gives 0.
        if (newDate.Subtract(oldDate).Days >= 1)
        {
            dailyChallengeButton.GetComponent<Button>().enabled = true;

            dailyChallengeButton.GetComponent<Image>().color = Color.white;

            remainingTime.text = "Reward Available";
        }
        else
        {
            // With no stored NextDate, this target is PlayDate plus one day, so it moves with
            // every claim.
            TimeSpan timeLeft = nextDate.Subtract(DateTime.Now);

            dailyChallengeButton.GetComponent<Button>().enabled = false;

            dailyChallengeButton.GetComponent<Image>().color = Color.grey;

            // Parts are not padded, so 3 h 5 m 9 s shows as "Time : 3 : 5 : 9".
            remainingTime.text = "Time : " + timeLeft.Hours.ToString("f0") + " : " + timeLeft.Minutes.ToString("f0") + " : " + timeLeft.Seconds.ToString("f0");

        }
    }

    public void playDailyChallengeButton()
    {
        Debug.Log("Challenge Accepted : " + challengeAccepted);
        Analytics.CustomEvent("DailyBonus", new Dictionary<string, object>
                {
                    {"DailyBonus_", " Given" }

                });

        challengeAccepted = true;
        if (challengeAccepted)
        {
            // newDate is the time taken in the most recent LateUpdate.
            PlayerPrefs.SetString("PlayDate", System.Convert.ToString(newDate));
        }
        dayCheck();
    }

    /// <summary>
    /// Removing both keys makes dayCheck store the current time, which starts a new full-day lock.
    /// </summary>
    public void clearAllRewardsData()
    {
        PlayerPrefs.DeleteKey("PlayDate");
        PlayerPrefs.DeleteKey("NextDate");
        dayCheck();
    }
}
