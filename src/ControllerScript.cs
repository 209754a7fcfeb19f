using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class ControllerScript : MonoBehaviour
{
    public static int team1 = 0;
    public static int team2 = 0;
    public static int secTeam2 = 0;
    public static string myPlayerName = string.Empty;
    public static string tournamentPlaayingTeam = string.Empty;

    public static string winningTeam;
    public static bool matchDraw = false;

    public static bool isTorunament = false;

    public static bool isRatesUS;
    public static bool isGameEnd;

    public static bool sprintEnabled = false;
    public static int rateCount =1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void loadMapScene()
    {
        Instantiate(PrefabsContainer.instance.LoadingMenu);
        Application.LoadLevelAsync("MapScene");
    }

    public static void LoadGamePlayScene()
    {
        Time.timeScale = 1f;
        Instantiate(PrefabsContainer.instance.LoadingMenu);
        Application.LoadLevelAsync("Wrestling_Match");
    }

    void nowChangeScene()
    {
        Application.LoadLevelAsync("Wrestling_Match");
    }

    static void SaveRandomEntranceMode()
    {
        int selRandomEntranceMode = UnityEngine.Random.Range(0, 4);

        if (selRandomEntranceMode == 0)
            PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Dance;
        else if (selRandomEntranceMode == 1)
            PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
        else
            PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Bike;
    }

    public static void LoadMainMenuScene()
    {
        Time.timeScale = 1f;
        Instantiate(PrefabsContainer.instance.LoadingMenu);
        Application.LoadLevelAsync("MainMenuScene");
    }

    public static void LoadMainMenuSceneWithEpisode()
    {
        Time.timeScale = 1f;
        AudioManager.instance.PlaySound("MainMenu");
        Instantiate(PrefabsContainer.instance.LoadingMenu);
        Application.LoadLevelAsync("MainMenuScene");
    }

    public static void LoadVictoryMenuScene()
    {
        Time.timeScale = 1f;
        Instantiate(PrefabsContainer.instance.LoadingMenu);
        Application.LoadLevelAsync("Victory Scene");
    }

    public static void displayTutorial()
    {
        ControllerScript.team2 = 1;
        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.TUTORIAL;
        LoadGamePlayScene();
    }

    public static void displayRateUsDialog()
    {
        if (ControllerScript.totalNumberOfMatchesPlayed() == 0 || ControllerScript.totalNumberOfMatchesPlayed() % 2 != 0) return;
        if (!ControllerScript.hasUserRatedApp())
        {
            Instantiate(PrefabsContainer.instance.RateUsDialogue);
        }
    }

    public static string[] getArrayOfTeams()
    {
        return new string[] { "USA", "Mexico", "Japan", "Russia", "Kazakistan", "Cuba", "Argentina", "Germany", "Ukraine", "Philippines", "China", "England", "South Africa", "Azerbaijan", "Poland", "Thailand", "Italy", "Panama", "Venezuela", "Ireland", "Dominican", "South Korea", "Uruguay", "North Korea", "Pakistan", "India", "France", "Indonesia", "Spain", "Nicaragua" };
    }

    public static string[] getArrayOfPlayingTeams()
    {
        return new string[] { "France", "USA", "Mexico", "Japan", "Russia", "Kazakistan", "Cuba", "Argentina", "Germany" };
    }

    public static string[] getArrayOfPlayerNames()
    {
        return new string[] { "Francious", "Ali", "Jack", "Shang", "George", "Ahmed", "Angelo", "Bruce", "Craig" };
    }

    public static bool isFacebookSharingEnabled()
    {
        return (1 == PlayerPrefs.GetInt("FacebookSharing", 1)) ? true : false;
    }

    public static void toggleFacebookSharingOnOff(int flag)
    {
        PlayerPrefs.SetInt("FacebookSharing", flag);
        PlayerPrefs.Save();
    }

    public static bool isSoundOn()
    {
        return (1 == PlayerPrefs.GetInt("soundEnabled", 1)) ? true : false;
    }

    public static void setVolume(float vol)
    {
        PlayerPrefs.SetFloat("Volume",vol);
    }

    public static float getVolume()
    {
        return PlayerPrefs.GetFloat("Volume", 0.45f);
    }

    public static BackgroundMusicController getBGMController()
    {
        GameObject bgmController = GameObject.FindGameObjectWithTag("BGMController");
        return bgmController.GetComponent<BackgroundMusicController>();
    }

    public static void userHasRatedApp()
    {
        PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.Save();
    }

    public static bool hasUserRatedApp()
    {
        return (1 == PlayerPrefs.GetInt("rateus", 0)) ? true : false;
    }

    public static void submitScoreToLeaderBoard(int score, string leaderboard_key)
    {

    }

    public static void displayLeaderBoard(string leaderboard_key)
    {
    }


    public static int totalNumberOfMatchesPlayed() { return (PlayerPrefs.GetInt("MatchedPlayed", 0)); }

    public static void recordAMatchComplete()
    {
        int matchesCount = ControllerScript.totalNumberOfMatchesPlayed();
        matchesCount++;
        PlayerPrefs.SetInt("MatchedPlayed", matchesCount);
        PlayerPrefs.Save();
    }

    public static string getSocialSharingMessage()
    {
        return "wow";
    }

    public static string getTeamNameInt(int TeamNumber)
    {
        string TheTeamName = string.Empty;

        switch (TeamNumber)
        {
            case 1: TheTeamName = "USA"; break;
            case 2: TheTeamName = "Mexico"; break;
            case 3: TheTeamName = "Japan"; break;
            case 4: TheTeamName = "Russia"; break;
            case 5: TheTeamName = "Kazakistan"; break;
            case 6: TheTeamName = "Cuba"; break;
            case 7: TheTeamName = "Argentina"; break;
            case 8: TheTeamName = "Germany"; break;
            case 9: TheTeamName = "Ukraine"; break;
            case 10: TheTeamName = "Philippines"; break;
            case 11: TheTeamName = "China"; break;
            case 12: TheTeamName = "England"; break;
            case 13: TheTeamName = "South Africa"; break;
            case 14: TheTeamName = "Azerbaijan"; break;
            case 15: TheTeamName = "Poland"; break;
            case 16: TheTeamName = "Thailand"; break;
            case 17: TheTeamName = "Italy"; break;
            case 18: TheTeamName = "Panama"; break;
            case 19: TheTeamName = "Venezuela"; break;
            case 20: TheTeamName = "Ireland"; break;
            case 21: TheTeamName = "Dominican"; break;
            case 22: TheTeamName = "South Korea"; break;
            case 23: TheTeamName = "Uruguay"; break;
            case 24: TheTeamName = "North Korea"; break;
            case 25: TheTeamName = "Pakistan"; break;
            case 26: TheTeamName = "India"; break;
            case 27: TheTeamName = "France"; break;
            case 28: TheTeamName = "Indonesia"; break;
            case 29: TheTeamName = "Spain"; break;
            case 30: TheTeamName = "Nicaragua"; break;
        }

        return TheTeamName;
    }

    public static string getPlayerNameInt(int PlayerNumber)
    {
        return "OPPONENT";
    }

    public static string getPlayerName()
    {
       return PlayerPrefs.GetString("playerName", "Name");
    }
}
