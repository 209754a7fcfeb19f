/*
 * Holds clash tournament progress in static fields and mirrors it to PlayerPrefs so it survives an
 * app restart. Winning or losing a match reloads the saved counter and result, records the new
 * result, advances the match number and saves again. Reset empties the round lists, zeroes the
 * saved keys and stores the last result as a win.
 */
using System.Collections;
using UnityEngine;

/**This class stores the constant static variables for the clash mode. Their values are stored in PlayerPrefs, basically to persist their values on app shutdown
 * so that the player can continue his action from exactly where he paused.
 * */
public class ClashConstants : MonoBehaviour
{
    /// <summary>
    /// Set to 1 in PlayerPrefs on every save and back to 0 by reset, marking that saved progress
    /// exists.
    /// </summary>
    public static int clashTournamentSave = 0;
    public static int matchNumber = 0;
    public static int totalMatches = 4;

    public static bool lastMatchWinbyMe = true;

    /// <summary>
    /// One list per round; ClashGameStorage replaces these with deserialized lists when it loads.
    /// </summary>
    public static ArrayList clashPlayingTeams = new ArrayList();
    public static ArrayList clashQuarterFinalTeams = new ArrayList();
    public static ArrayList clashKOTeams = new ArrayList();
    public static ArrayList clashSFTeams = new ArrayList();    
    public static ArrayList clashFinalTeams = new ArrayList();    

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public static void clashSavetournamentStaticVariablesValue()
    {
        PlayerPrefs.SetInt("clashTournamentSave", 1);
        PlayerPrefs.SetInt("clashMatchNumber", matchNumber);        
        clashSaveWinningTeam();   
        // Flushes PlayerPrefs to disk now instead of waiting for the app to quit normally.
        PlayerPrefs.Save();
    }

    public static void clashLoadtournamentStaticVariablesValue()
    {
        clashTournamentSave = PlayerPrefs.GetInt("clashTournamentSave", 0);
        matchNumber = PlayerPrefs.GetInt("clashMatchNumber", 0);
        if (IsClashLoadWinningMyTeam())
        {
            lastMatchWinbyMe = true;
        }
        else
        {
            lastMatchWinbyMe = false;
        }

    }

    public static void clashResetTournament()
    {
        clashPlayingTeams.Clear();
        clashQuarterFinalTeams.Clear();
        clashKOTeams.Clear();
        clashSFTeams.Clear();
        clashFinalTeams.Clear();
        matchNumber = 0;
        clashTournamentSave = 0;
        PlayerPrefs.SetInt("clashTournamentSave", 0);
        PlayerPrefs.SetInt("clashMatchNumber", 0);        
        PlayerPrefs.SetInt("ClashModeStarted", 0);
        PlayerPrefs.SetInt("SelectedTop8", 0);
        PlayerPrefs.SetInt("SelectedTop4", 0);

        lastMatchWinbyMe = true;
        clashSaveWinningTeam();
    }

    public static void clashSaveWinningTeam()
    {
        if (lastMatchWinbyMe)
        {
            PlayerPrefs.SetInt("ClashWinner", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ClashWinner", 0);
        }
        PlayerPrefs.Save();
    }

    public static bool IsClashLoadWinningMyTeam()
    {
        // Defaults to 1, so with no saved value the player counts as having won the last match.
        if (PlayerPrefs.GetInt("ClashWinner", 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reads the saved counter, not matchNumber, so it reflects only the last save.
    /// </summary>
    public static int totalMatchesPlayed()
    {
        return PlayerPrefs.GetInt("clashMatchNumber", 0);
    }

    public static void getTop8Teams()
    {
        if (IsClashLoadWinningMyTeam())
        {
        }
    }

    public static void winClashMatch()
    {
        // Loading first makes the increment start from the saved count: a stored 2 becomes 3 and
        // is saved, whatever the static held before.
        clashLoadtournamentStaticVariablesValue();
        lastMatchWinbyMe = true;
        clashSaveWinningTeam();
        matchNumber++;
        clashSavetournamentStaticVariablesValue();

    }

    public static void looseClashMatch()
    {
        clashLoadtournamentStaticVariablesValue();
        lastMatchWinbyMe = false;
        clashSaveWinningTeam();
        matchNumber++;
        clashSavetournamentStaticVariablesValue();
    }
}
