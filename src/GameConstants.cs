using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared game state and settings. PrefabsContainer creates the one instance, which lives for the
/// whole run; values that must outlive the app are kept in PlayerPrefs.
/// </summary>
public class GameConstants : ScriptableObject
{
    public enum GameMode { TUTORIAL, MAP_MATCH, BELT_MATCH, CLASHMODE, QUICK_MATCH, SUDDEN_DEATH, WORLDCUP, SUPERSTAR, DAILY_CHALLENGE, TOURNAMENT, ONEVSONE, TAGVSTAG, ONEVSONEPROPS, TAGVSTAGPROPS };
    // Dance, Car and Bike must stay first: callers pick one with (EntranceModes)Random.Range(0, 3).
    public enum EntranceModes { Dance, Car, Bike, Skateboard, None };
    public enum LEVELMODE { EPISODE };
    public enum AdRewardStates { Insufficient, MatchEnd, Pause };
    public enum WinStatus { NONE };

    public GameMode mode;
    public EntranceModes entranceMode;
    public AdRewardStates rewardCurrentState;
    public ManagerConstants.Winner winner;
    public WinStatus winStatus;

    // Match setup
    public int TotalPlayers = 2; // fighters per team, 1 to 5
    public int MapLevelNo = 1, EpisodeNumber = 1, SelectedEpisode = 1;
    public int[] LevelPlayers = { 1, 1, 1, 1, 2, 1, 1, 2, 1, 2, 2, 1, 2, 2, 1 }; // team size per map level
    public bool[] levelChair = { false, false, true, false, false, false, false, true, false, false, false, false, true, false, false };
    public bool[] levelTable = { false, false, false, false, true, false, false, false, false, true, false, false, false, false, false };
    public bool[] levelLadder = { false, false, false, false, false, false, false, false, false, false, false, false, false, true, false };
    public bool shouldEnableProps, shouldCheckBetweenMenus, shouldShowLoadTexture;
    public int mySelectedTeam, primEnemyNum, hairsIndex, wcknockoutMatch;
    int[] selectedEnemies = new int[5];

    // Fight state
    public bool isGameStarted;
    public List<GameObject> Players, Enemies;
    public GameObject priEnemy, subEnemy, subPlayer;
    public float playerLife = 100, enemyLife = 100, priEnemyLife = 100, subEnemyLife = 100, enemyStamina = 100;
    public float[] Players_Life = { 100, 100, 100, 100, 100 };
    public float[] Enemies_Life = { 100, 100, 100, 100, 100 };
    public int CurrentActivePlayer, SelectedSubstitute;
    public int Enemy_CurrentActive = 1, Enemy_SelectedSubstitute, enemyTotalSubstitute; // 1-based
    public bool isSubsituted, substitueInProgress, enemyInSubstitute, isEnemyGoingOut, enemyGoingBack;
    public bool isPlayerIdle, isEnemyIdle, enemyCalledTheAttack;
    public bool ComboCheck, ComboButtonClicked, EnemyComboStatus;
    public float playerComboStamina;
    public bool weaponEnabled, canAttackWithWeapon, attackingWithWeapon, isWeaponTable, pickedLadder;
    public bool enemyWeaponEnabled, enemyCanAttackWithWeapon, enemyAttackingWithWeapon, enemyIsWeaponTable;
    public bool inTutotialSubstitute, inTutorialAttackWithWeapon;
    public float PLAYER_STRENGTH_VALUE = 50, PLAYER_STAMINA_VALUE = 50, PLAYER_DEFENCE_VALUE = 50;
    public float ENEMY_STRENGTH_VALUE = 30, ENEMY_STAMINA_VALUE = 30, ENEMY_DEFENCE_VALUE = 30, ENEMY_QUICKNESS_VALUE = 60;

    // Rumble
    public bool isPlayingRumbleGame;
    public int RumbleEpisodeNumber = 1, TotalRumbleEpisodeNumber = 5, selectedRumbleEpisode;
    public int TotalInRumbleEpisodeNumber = 3, inRumbleEpisodeLevel, selectedInRumbleEpisode;
    public int TotalKilledInRumble, rumbleEnemyFighterCount;
    public int MaximumLevelPlayed, initialMaximumLevelPlayed;

    // Attack codes: 0-9 simple, 20-29 combo, 30-39 get-up; the chair hit is 10 and the table hit 40.
    // Simple tables are indexed by code, combo tables by code - 20, get-up tables by code - 30.
    public int Chair_Attack = 10, Table_Attack = 40;
    public int[] Attack_Simple = { 0, 1, 2, 3, 4, 5, 6 };
    public int[] Attack_Combo = { 20, 21, 22, 23, 24, 25, 26, 27, 28, 29 };
    public int[] Attack_GetUp = { 20, 21, 22, 23, 24, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39 }; // one per combo in ComboNames
    // A hit leaves the fighters between 1.25 and 1.6 apart: inside the AI's 1.2 to 2.1 attack range.
    public float[] AttackAllowed_Distance_Simple = { 1.8f, 1.8f, 1.8f, 1.8f, 1.9f, 1.9f, 1.9f, 1.9f, 2f, 2f, 2f };
    public float[] Attacking_Distance_Simple = { 1.3f, 1.3f, 1.3f, 1.35f, 1.35f, 1.4f, 1.4f, 1.4f, 1.45f, 1.45f, 1.5f };
    public float[] Attacking_Distance_Combo = { 1.3f, 1.3f, 1.35f, 1.35f, 1.4f, 1.4f, 1.45f, 1.45f, 1.5f, 1.5f };
    // Also read by combo number (combo menu) and by the AI's draw of 0-8.
    public float[] Attacking_Distance_ComboGetup = { 1.3f, 1.3f, 1.35f, 1.35f, 1.4f, 1.4f, 1.4f, 1.45f, 1.45f, 1.45f, 1.5f, 1.5f, 1.5f, 1.6f, 1.6f };
    public int[] Damage_Simple = { 5, 6, 6, 7, 7, 8, 8, 9, 9, 10 };
    public int[] Damage_Combo = { 15, 15, 16, 16, 17, 17, 18, 18, 20, 20 };
    public int[] Damage_GetUp = { 20, 20, 21, 21, 22, 22, 23, 23, 25, 25 };
    public int[] Damage_Simple_CausedByEnemy = { 4, 5, 5, 6, 6, 7, 7, 8, 8, 9 };
    public int[] Damage_Combo_CausedByEnemy = { 12, 12, 13, 13, 14, 14, 15, 15, 16, 16 };
    public int[] Damage_GetUp_CausedByEnemy = { 16, 16, 17, 17, 18, 18, 19, 19, 20, 20 };
    public float playerAttackRatio = 0.5f; // seconds between the player's attacks

    // Combos
    public string[] ComboNames = { "Body Slam", "Suplex", "DDT", "Clothesline", "Neckbreaker", "Backbreaker", "Spinebuster", "Piledriver", "Powerbomb", "Chokeslam", "Superkick", "Stunner", "Leg Drop", "Elbow Drop", "Moonsault" };
    public string[] ComboNamesAbreviations = { "BSL", "SPX", "DDT", "CLN", "NKB", "BKB", "SPB", "PLD", "PWB", "CHS", "SPK", "STN", "LGD", "ELD", "MNS" };
    public string[] Combos { get { return ComboNames; } }
    public int[] CombosUnlock_AtLevel = { 0, 0, 0, 1, 1, 2, 2, 3, 4, 5, 6, 7, 8, 9, 9 };
    public int CombosPrice = 100, TotalAllowedCombos = 3;
    public List<int> SelectedCombos = new List<int>();
    public List<ComboData> MyCombosData = new List<ComboData>();
    // Rows are 1-based wrestler ids (row 0 unused): the three combos each wrestler fights with.
    public int[,] playerCombos = { { 0, 1, 2 }, { 0, 1, 2 }, { 1, 2, 3 }, { 2, 3, 4 }, { 0, 2, 4 }, { 1, 3, 4 }, { 0, 1, 3 },
        { 0, 2, 3 }, { 1, 2, 4 }, { 0, 3, 4 }, { 2, 3, 4 }, { 0, 1, 4 }, { 1, 2, 3 } };

    // Wrestlers, by 0-based index
    public int[] PlayerPrice = { 0, 0, 0, 0, 500, 600, 700, 800, 1000, 1200, 1500, 2000 };
    public int[] Player_StrengthValues = { 60, 65, 55, 70, 72, 68, 75, 78, 80, 82, 85, 90 };
    public int[] Player_StaminaValues = { 65, 55, 70, 60, 70, 75, 72, 70, 78, 80, 82, 88 };
    public int CoinsEarnQuickMatchWin = 50, neededCoins;

    public int getCoins() { return ManagerConstants.getCoins(); }
    /// <summary>Stores the new balance and shows it on the live header, if one is open.</summary>
    public void updateCoins(int coins)
    {
        ManagerConstants.updateCoins(coins);
        HeaderMenuListener header = FindObjectOfType<HeaderMenuListener>();
        if (header != null) header.updateCoins();
    }
    public bool isItemUnlocked(string key) { return ManagerConstants.isItemUnlocked(key); }
    public void unlockItem(string key) { ManagerConstants.unlockItem(key); }
    public bool IsPlayerUnlocked(int index) { return isItemUnlocked("Players" + index); }
    public void UnlockPlayer(int index) { unlockItem("Players" + index); }

    // Team slot i holds a 1-based wrestler id; slot 0 is the "SelectedPlayer" key SetupMyPlayerScript reads.
    public int GetSelectedPlayer(int slot)
    {
        return PlayerPrefs.GetInt("SelectedPlayer" + (slot > 0 ? "" + slot : ""), slot + 1);
    }

    public void SetSelectedPlayer(int slot, int id)
    {
        PlayerPrefs.SetInt("SelectedPlayer" + (slot > 0 ? "" + slot : ""), id);
        PlayerPrefs.Save();
    }

    public int GetSelectedEnemy(int slot) { return selectedEnemies[slot]; }
    public void SetSelectedEnemy(int slot, int index)
    {
        selectedEnemies[slot] = index;
        // The second enemy as SecondaryEnemyInstantiationScript reads it: a 1-based id.
        if (slot == 1) ControllerScript.secTeam2 = index + 1;
    }

    // ControllerScript.team1 is a 0-based wrestler index (playerAvatars[team1]).
    public void loadMySelectedTeam() { mySelectedTeam = GetSelectedPlayer(0) - 1; }

    public int ChampionPlayer() { return PlayerPrefs.GetInt("ChampionPlayer", 12); }
    public void SetChampionPlayer(int id) { PlayerPrefs.SetInt("ChampionPlayer", id); }
    public bool IsPlayerChampion() { return ChampionPlayer() == GetSelectedPlayer(0); }

    public bool isSoundOn() { return ControllerScript.isSoundOn(); }

    public void ToggleSound(bool on)
    {
        PlayerPrefs.SetInt("soundEnabled", on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool isVibrationOn() { return PlayerPrefs.GetInt("vibrationEnabled", 1) == 1; }

    public void Vibration_Enable()
    {
        PlayerPrefs.SetInt("vibrationEnabled", 1);
        PlayerPrefs.Save();
    }

    public void Vibration_Disable()
    {
        PlayerPrefs.SetInt("vibrationEnabled", 0);
        PlayerPrefs.Save();
    }

    public string getPlayerName() { return ControllerScript.getPlayerName(); }

    // 0 until UserPlayed is called.
    public int isUserPlayingFirstTime() { return PlayerPrefs.GetInt("UserPlayed", 0); }

    public void UserPlayed()
    {
        PlayerPrefs.SetInt("UserPlayed", 1);
        PlayerPrefs.Save();
    }

    public void recordAMatchComplete() { ControllerScript.recordAMatchComplete(); }
    public int totalNumberOfMatchesPlayed() { return ControllerScript.totalNumberOfMatchesPlayed(); }
    public int totalNumberOfMatchesWon() { return PlayerPrefs.GetInt("MatchesWon", 0); }

    public void recordAMatchWon()
    {
        PlayerPrefs.SetInt("MatchesWon", totalNumberOfMatchesWon() + 1);
        PlayerPrefs.Save();
    }

    public int getMaximumLevelPlayed() { return AnalyticConstants.getMaximumLevelPlayed(); }
    public void saveMaximumLevelPlayed(int level) { AnalyticConstants.saveMaximumLevelPlayed(level); }
    public int getinitialMaximumLevelPlayed() { return AnalyticConstants.getinitialMaximumLevelPlayed(); }
    public void saveinitialMaximumLevelPlayed(int level) { AnalyticConstants.saveinitialMaximumLevelPlayed(level); }

    public int GetLevels_ForSelectedPlayer() { return PlayerPrefs.GetInt("Levels_" + GetSelectedPlayer(0), 0); }
    public void SetLevels_ForSelectedPlayer(int level) { if (level > GetLevels_ForSelectedPlayer()) PlayerPrefs.SetInt("Levels_" + GetSelectedPlayer(0), level); }
    public int GetStarsOfLevel_ForSelectedPlayer(int level) { return PlayerPrefs.GetInt("Stars_" + GetSelectedPlayer(0) + "_" + level, 0); }

    // The player's gym values; the first run stores the starting values above.
    public void Initialise_PlayersValues()
    {
        PlayerPrefs.SetFloat("PLAYER_STRENGTH_VALUE", PLAYER_STRENGTH_VALUE);
        PlayerPrefs.SetFloat("PLAYER_STAMINA_VALUE", PLAYER_STAMINA_VALUE);
        PlayerPrefs.SetFloat("PLAYER_DEFENCE_VALUE", PLAYER_DEFENCE_VALUE);
        PlayerPrefs.Save();
    }

    public void LoadAllGymValues()
    {
        PLAYER_STRENGTH_VALUE = PlayerPrefs.GetFloat("PLAYER_STRENGTH_VALUE", PLAYER_STRENGTH_VALUE);
        PLAYER_STAMINA_VALUE = PlayerPrefs.GetFloat("PLAYER_STAMINA_VALUE", PLAYER_STAMINA_VALUE);
        PLAYER_DEFENCE_VALUE = PlayerPrefs.GetFloat("PLAYER_DEFENCE_VALUE", PLAYER_DEFENCE_VALUE);
    }

    public int getRumbleEpisode() { return PlayerPrefs.GetInt("RumbleEpisode", 1); }

    // How many of the rumble's in-episode levels are open.
    public int InRumbleEpisodeNumber { get { return PlayerPrefs.GetInt("InRumbleEpisode", 1); } }

    /// <summary>
    /// Saves the episode progress callers have just advanced; a won rumble at the newest open
    /// in-episode level opens the next one.
    /// </summary>
    public void rumbleEpisodeAndInRumbleLevel()
    {
        PlayerPrefs.SetInt("RumbleEpisode", RumbleEpisodeNumber);
        if (isPlayingRumbleGame && inRumbleEpisodeLevel == InRumbleEpisodeNumber && inRumbleEpisodeLevel < TotalInRumbleEpisodeNumber)
            PlayerPrefs.SetInt("InRumbleEpisode", inRumbleEpisodeLevel + 1);
        PlayerPrefs.Save();
    }

    // Ten saved combo slots, each a ComboData as JSON; an empty slot is string.Empty.
    public string GetCombo(int slot) { return PlayerPrefs.GetString("Combo" + slot, string.Empty); }

    public void SelectCombo(int slot, string json)
    {
        PlayerPrefs.SetString("Combo" + slot, json);
        PlayerPrefs.Save();
    }

    // Bought combos last one match.
    public void RemoveAllCombos()
    {
        for (int i = 0; i < 10; i++)
            SelectCombo(i, string.Empty);
        SelectedCombos.Clear();
        MyCombosData.Clear();
    }

    // Clears substitution and attack-in-progress flags between tutorial steps.
    public void ResetNecessaryValues()
    {
        isSubsituted = substitueInProgress = inTutotialSubstitute = false;
        attackingWithWeapon = enemyAttackingWithWeapon = false;
        ComboButtonClicked = EnemyComboStatus = false;
    }

    // Clash knockout: the match number ClashConstants saves, and the team carried through it.
    public void wcLoadWinningTeam()
    {
        wcknockoutMatch = PlayerPrefs.GetInt("clashMatchNumber", 0);
        mySelectedTeam = PlayerPrefs.GetInt("wcWinningTeam", mySelectedTeam);
    }

    public void wcSaveWinningTeam()
    {
        loadMySelectedTeam();
        PlayerPrefs.SetInt("wcWinningTeam", mySelectedTeam);
        PlayerPrefs.Save();
    }
}
