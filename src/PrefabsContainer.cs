/*
 * Acts as a singleton that survives scene loads, holding prefab, menu, effect and sprite
 * references plus a GameConstants asset that other scripts reach through the static instance.
 * Awake keeps the first container and destroys any later copy, and it makes a GameConstants at
 * runtime when none is assigned. Start marks the object to survive scene loads.
 * instantiateMenuPlayers picks one of three main player prefabs from the current MenuManager state
 * and places it under a given target.
 */
using UnityEngine;
using System.Collections.Generic;
public class PrefabsContainer : MonoBehaviour 
{
    /// <summary>
    /// Set by the first container to wake. Other scripts, such as the player and substitute
    /// managers, read gameConstants and Wrestlers through it.
    /// </summary>
    public static PrefabsContainer instance;

    public GameConstants gameConstants;

    public  GameObject playerManager;
    public RuntimeAnimatorController[] entranceAnimators;
    public GameObject[] Wrestlers;
    public GameObject  MainMenuPrefab,EpisodeMenu, VersusMenuPrefab, PlayerSelectionMenuPrefab, TutorialMenuPrefab, WarmUpPlayersMenuPrefab,
        VictoryEffect,KoMatchSummary, RoundUpScoringMenu, PauseMenu, QuickMatchEndMenuManager , DualClashMenu, BuildTeamMenu, PlayerLineUpMenu , mapMenu,
        HeaderManu, removeAdsMenu, PlayerGymMenu, AlertDialogue, RateUsDialogue, clashModeMenu,
        InAppGenericDialogMenu, Player_MenuPrefab, Sec_Player_MenuPrefab,LoadingMenu,Splash,AdController,SettingsMenu,PlayerProfileMenu,
		InsufficientAmountDialogue, ParentBoxerPrefab, EntranceSelectionMenu,EntranceCar,EntranceBike , ComboSelectionMenu, InventoryComboItem, PopupVideoAd , cashEffect , substituteEffect;
       

    public GameObject[] HitEffects;

    public GameObject[] mainPlayerPrefab;

    public Sprite[] playerAvatars,playerFullBodyAvatars;

    public GameObject[] beltPrefabs;

    public GameObject[] allPrefabs; // For Editor References Only

    [HideInInspector]
    public GameObject joystick;

    [Header("All Prefabs - For Editor")]
    public List<string> usedTags = new List<string>();
    public List<string> removedTags = new List<string>();

    /// <summary>
    /// Only the first instance becomes the shared one; a later copy (the menu scene loaded again) is
    /// destroyed.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);

        // Runs whether or not this copy was just destroyed. It creates the asset by type name only
        // when none was assigned in the inspector.
        if (!gameConstants)
            gameConstants = ScriptableObject.CreateInstance("GameConstants") as GameConstants;
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Index 0 is used for the main menu, 1 for the versus menu and 2 for the manager screen; any
    /// other state creates nothing. The versus copy is parented when it is created, so its prefab
    /// position becomes local to target. The other two are created at their world placement and
    /// then reparented, which keeps that world position.
    /// </summary>
    public void instantiateMenuPlayers(GameObject target)
    {
        if (MenuManager.state == MenuManager.MenuState.MAIN_MENU)
        {
               
            GameObject mainPlayerPrefab_Object = Instantiate(mainPlayerPrefab[0]);
            mainPlayerPrefab_Object.transform.parent = target.transform;
               
        }
        else if (MenuManager.state == MenuManager.MenuState.VERSUS_MENU)
        {
               
            Instantiate(mainPlayerPrefab[1], target.transform);  
        }
        else if(MenuManager.state == MenuManager.MenuState.MANAGER)
        {
               
                 GameObject mainPlayerPrefab_Object = Instantiate(mainPlayerPrefab[2]);
            mainPlayerPrefab_Object.transform.parent = target.transform;
        }

    }
}
