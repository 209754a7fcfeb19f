/*
 * Holds game-wide match state in static fields that every scene can reach. Coins, unlocks and
 * average skill are kept in PlayerPrefs. The other fields last only while the app runs.
 * lineUpMenuCalled chooses the manager's advice from the last result and opens the line-up menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ManagerConstants : MonoBehaviour
{
    public static Winner winner;
    public static int totalConsecutiveLoses;
    public static string managerAdvice;
    public static float enemyLife;
    public static float playerLife;
    public static float enemyStamina;
    public static float playerStamina;
   
    public static bool isTeamTired = false;
    /// <summary>
    /// Both arrays hold twelve entries.
    /// </summary>
    public static string[] getArrayOfPlayers = new string[] {
        "John", "Rudee", "Kurty", "Hert", "Hainnig", "Varior", "Nixen", "Mike","Style", "OverTaker", "Rhodee", "Breshty"
    };

    public static string[] getNumberOfPlayers = new string[] {
        "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11"
    };

    /// <summary>
    /// 22 slots, each starting at zero.
    /// </summary>
    public static int[] PlayerPrice = new int[22];
    public enum WinStatus { KO, POINTS, FORFIET, TIMEOUT, NONE };
    public static int MapLevelNo;
    public static int MapLevelStar;

    /// <summary>
    /// Rounds are counted from 1.
    /// </summary>
    public static int currentRound = 1;
    public static float totalPlayerPoints;
    public static float totalAIPoints;

    /// <summary>
    /// Points are recorded per round, one list for the player and one for the AI.
    /// </summary>
    public static List<float> plRoundPoints = new List<float>();
    public static List<float> aiRoundPoints = new List<float>();

    public enum Winner { PLAYER, AI, DRAW};

    public static WinStatus winStatus;

    public static ArrayList wcPlayingTeams = new ArrayList();
    public static ArrayList wcKOTeams = new ArrayList();
    public static ArrayList wcSFTeams = new ArrayList();
    public static ArrayList wcFinalTeams = new ArrayList();
    public static int neededCoins;
    public static string tournamentOppenentTeam;
    public static ArrayList teamPlayerList = new ArrayList();

    public static void updateCoins(int coins)
    {
        PlayerPrefs.SetInt("COINS_KEY",coins);
        // Save writes to disk at once instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    public static int getCoins()
    {
        // When the key has never been written, the player starts with 200 coins.
        return PlayerPrefs.GetInt("COINS_KEY",200);
    }

    public static void unlockItem(string key)
    {
        PlayerPrefs.SetInt(key,1);
        PlayerPrefs.Save();
    }
    
    public static bool isItemUnlocked(string key)
    {
        // An item counts as unlocked only if its stored value is exactly 1. A missing key reads as
        // 0, which means locked.
        return PlayerPrefs.GetInt(key,0)==1;
    }

    public static void unlockPlayers()
    {
        // Unlocks the keys "Players0" through "Players14".
        for(int i=0;i<15;i++)
        {
            unlockItem("Players"+i);
        }
    }

    public static void lineUpMenuCalled()
    { //When player won a round and menu has been called because of time up

        // Set on both the win and the loss path.
        isTeamTired = true;
        if (winner == Winner.PLAYER)
        { //If player won then menu is just called because of wrestlers were taking time to wrestle
            managerAdvice = "Your wrestlers look tired, lets substitute them";
            totalConsecutiveLoses = 0;

            // The header is created only when no object tagged Header exists, so there is never a
            // second one.
            if (GameObject.FindGameObjectWithTag("Header") == null)
            {
                Instantiate(PrefabsContainer.instance.HeaderManu);//Time to show header
            }
            Instantiate(PrefabsContainer.instance.PlayerLineUpMenu); //Time to show line up now
        }
        else
        { //Player Lose
            // Incremented on every loss call and reset by a win, so the advice picks the message
            // by the losses in a row.
            totalConsecutiveLoses += 1;
            // The count maps to advice as follows: 1 gives the first-defeat message, 2, 4 and 5
            // give the worry message, 3 and 6 give the three-defeats message, and 7 or more give
            // the training message.
            if (totalConsecutiveLoses == 1)
            {
                managerAdvice = "Its a first defeat, lets check out the line up";
            }
            else if (totalConsecutiveLoses == 2 || totalConsecutiveLoses == 4 || totalConsecutiveLoses == 5)
            {
                managerAdvice = "Its a worry time,Substitute wrestler by best skilled players";
            }
            else if (totalConsecutiveLoses == 3 || totalConsecutiveLoses == 6)
            {
                managerAdvice = "Its been 3 defeats in a row, We have to change our strategy now";
            }
            else
            {
                managerAdvice = "Train players to enhance their skills";
            }

            Instantiate(PrefabsContainer.instance.PlayerLineUpMenu); //Time to show line up now
        }
    }


    public static void setAverageSkill(float skill)
    {
        // There is no Save call, so the value reaches disk at the next save or when the app quits.
        PlayerPrefs.SetFloat("AverageSkills", skill);
    }

    public static float getAverageSkill()
    {
        // Defaults to 0.5 when the key is absent.
        return PlayerPrefs.GetFloat("AverageSkills", 0.5f);
    }

}
