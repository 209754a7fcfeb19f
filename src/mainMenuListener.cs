using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class MainMenuListener : MonoBehaviour
{
    private GameConstants gameConstants;

    //GameObjects
    public GameObject careerButton;
    public GameObject playButton;
    public GameObject rateUsButton;
    public GameObject moreButton;
    public GameObject playerButtons;
    public GameConstants.EntranceModes eMode;

    [Header("Sound")]
    public Image soundButton;
    public Sprite sp_soundon;
    public Sprite sp_soundoff;

    [Header("Vibration")]
    public Image vibrationIcon;
    public Sprite sp_VibrationOn;
    public Sprite sp_VibrationOff;
    [Header("Champions Button")]
    public GameObject beltButton;
    [Header("Place To instantiate Players")]
    public GameObject MenuPlayers;
    [Header("ZUI Menus References")]

    public Menu ClashModeMenu;
    public Menu EpisodeMenu;
    public Menu levelSelectionMenu;



    public static MainMenuListener instance = null;

    public static bool isNextOnGameOver;



    public void SaveTestMode()
    {
        PrefabsContainer.instance.gameConstants.entranceMode = eMode;
    }


    void Awake()
    {
     
        if (instance == null)
            instance = this;

        if (PrefabsContainer.instance)
            gameConstants = PrefabsContainer.instance.gameConstants;

        if (isNextOnGameOver)
        {
            playButton.GetComponent<Button>().onClick.Invoke();
            isNextOnGameOver = false;
        }

        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
    }

    void Start()
    {
    }


    public void gameSoundOnOff()
    {
        if (soundButton.sprite == sp_soundon)
        {
            soundButton.sprite = sp_soundoff;
            gameConstants.ToggleSound(false);
            AudioManager.instance.StopAllSounds();
            AudioManager.instance.StopAllMusic();
        }
        else
        {
            soundButton.sprite = sp_soundon;
            gameConstants.ToggleSound(true);
            AudioManager.instance.PlaySound("MainMenu");
        }
    }

    public void VibrateOnOff(bool shouldChange=true)
    {
        if (shouldChange)
        {
            if (PrefabsContainer.instance.gameConstants.isVibrationOn())
            {
                vibrationIcon.sprite = sp_VibrationOff;
                PrefabsContainer.instance.gameConstants.Vibration_Disable();
            }
            else
            {
                vibrationIcon.sprite = sp_VibrationOn;
                PrefabsContainer.instance.gameConstants.Vibration_Enable();
                Vibration.Vibrate(50);
            }
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.isVibrationOn())
            {
                vibrationIcon.sprite = sp_VibrationOn;
                PrefabsContainer.instance.gameConstants.Vibration_Enable();
            }
            else
            {
                vibrationIcon.sprite = sp_VibrationOff;
                PrefabsContainer.instance.gameConstants.Vibration_Disable();
            }
        }
    }

    public void ShowPlayers()
    {
        MenuPlayers.SetActive(true);
    }

    void OnEnable()
    {

        Invoke("OnShow", 0f);
    }
    public void OnShow()
    {
        Time.timeScale = 1;
        MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
        if (PrefabsContainer.instance && MenuPlayers)
        {
            if (MenuPlayers.transform.childCount <= 0)
                PrefabsContainer.instance.instantiateMenuPlayers(MenuPlayers);
        }
        if (!gameConstants)
        {
            gameConstants = PrefabsContainer.instance.gameConstants;
        }

        if (gameConstants.isSoundOn())
        {
            soundButton.GetComponent<Image>().sprite = sp_soundon;
            AudioManager.instance.PlaySound("MainMenu");
        }
        else
            soundButton.GetComponent<Image>().sprite = sp_soundoff;

        VibrateOnOff(false);

		PrefabsContainer.instance.gameConstants.loadMySelectedTeam ();
		ControllerScript.team1 = PrefabsContainer.instance.gameConstants.mySelectedTeam;
        GameObject uiObject = GameObject.FindGameObjectWithTag("UI");

        if (uiObject != null)
        {
            if (AdConstants.isfirstTime)
            {
                return;
            }
            AdConstants.currentState = AdConstants.States.OnMainMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }

    public void CheckAndOpenMenu()
    {
        if (PrefabsContainer.instance.gameConstants.shouldCheckBetweenMenus)
        {
            Debug.Log("Checking for Menu");

            ZUIManager uimanager = FindObjectOfType<ZUIManager>();
            if (MenuManager.state == MenuManager.MenuState.CLASH_MENU)
            {
                uimanager.OpenMenu(ClashModeMenu);
            }
            else if (MenuManager.state == MenuManager.MenuState.MAP_MENU)
            {
                uimanager.OpenMenu(levelSelectionMenu);
                Debug.LogError("in the code for episode");

            }
            else
            {
                MenuManager.state = MenuManager.MenuState.MAIN_MENU;
                MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
            }
            PrefabsContainer.instance.gameConstants.shouldCheckBetweenMenus = false;
        }
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
    }
    public void CheckTutorial()
    {
        if (PrefabsContainer.instance.gameConstants.isUserPlayingFirstTime() == 0)
        {
            PrefabsContainer.instance.gameConstants.UserPlayed();
            ControllerScript.displayTutorial();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void AdsCoins()
    {
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 100);
    }


    public void moreGamesButtonClicked()
    {
        GameObject uiObject = GameObject.FindGameObjectWithTag("UI");
        if (uiObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            uiObject.GetComponent<AdController>().ChangeState();

        }
		GenericSingletonClass<AnalyticsManager>.Instance.moregames ();
    }

    public void openYoutubeChannel()
    {
        AudioManager.instance.PlaySound("ButtonClick");
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void showRewardedVideo()
    {

        GameObject uiObject = GameObject.FindGameObjectWithTag("UI");

        AdController.gaveRewardMethod += GaveReward;
        AdController.noRewardedVideoMethod += NoRewardedVideo;
        if (uiObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }


    public void onClickPlayerSelection()
    {       
        Instantiate(PrefabsContainer.instance.InAppGenericDialogMenu);           
    }


    public void GaveReward()
    {
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 20);
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= NoRewardedVideo;
    }

    void NoRewardedVideo()
    {
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= NoRewardedVideo;
    }

    public void RateUsButtonClicked()
    {
        AudioManager.instance.PlaySound("ButtonClick");
    }

    public void RestorePurchase()
    {
        Purchaser.Instance.RestorePurchases();
    }




    public void BeltMode()
    {
        if (!PrefabsContainer.instance.gameConstants.IsPlayerChampion())
        {
            CanvasManager.Enemies[14, 0] = PrefabsContainer.instance.gameConstants.ChampionPlayer();
        }
        else if (PrefabsContainer.instance.gameConstants.ChampionPlayer() == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0))
        {
            int indexPlayer = UnityEngine.Random.Range(1, 12);

            while (indexPlayer == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0))
            {
                indexPlayer = UnityEngine.Random.Range(1, 12);
            }
            CanvasManager.Enemies[14, 0] = indexPlayer;

        }
        else
        {
            CanvasManager.Enemies[14, 0] = PrefabsContainer.instance.gameConstants.ChampionPlayer();
        }

        List<MainMenuListener> lsPlayers = new List<MainMenuListener>();
        beltButton.transform.GetComponentsInChildren<MainMenuListener>(lsPlayers);

        PrefabsContainer.instance.gameConstants.MapLevelNo = 15;
        PrefabsContainer.instance.gameConstants.TotalPlayers = PrefabsContainer.instance.gameConstants.LevelPlayers[PrefabsContainer.instance.gameConstants.MapLevelNo - 1];

        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.BELT_MATCH;
     

    }

	#region Package app
	static bool check = true;
	static bool checkPackageAppIsPresent(string package) {
		#if UNITY_ANDROID
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

		var installed = packageManager.Call<AndroidJavaObject>("getInstalledPackages",0);

		int count = installed.Call<int>("size");
		for(int i = 0; i < count; i++)
		{
			var applicationInfo = installed.Call<AndroidJavaObject>("get", i);
			string packageNew = applicationInfo.Get<string>("packageName");
			applicationInfo.Dispose();
			if (packageNew.CompareTo(package) == 0) {
				return true;
			}
		}

		#endif
		return false;
	}

	public static void OpenFacebookPage()
	{
		if (checkPackageAppIsPresent("com.facebook.katana")) {

			Application.OpenURL("fb://profile/000000000000000");
		} else {
			Application.OpenURL ("https://www.facebook.com/examplestudio/?hc_ref=SEARCH&fref=nf");
		}
	}
	#endregion
	public string changeNext { private get; set; }
	public bool changePrevios { private get; set; }

	public void OpenMenu(string menu)
	{
		MenuItems menuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
		if (menuItem != null)
		{

			Debug.Log("Opening menu : " + menuItem.menu);
			if(changeNext!=string.Empty)
			{
				MenuItems nextMenuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
				if(nextMenuItem!=null)
				{
					menuItem.nextMenu = nextMenuItem.menu;
				}

			}
			if (changePrevios) {
				menuItem.previosMenu = UIManager.instance.currentMenu;
			}
			UIManager.instance.OpenMenu (menuItem.menu, menuItem.MenuPrefab, true);
		}
		else
		{
			Debug.Log("Could not find the Menu");
		}
	}

	public void OpenMenu(int menu)
	{

		UIManager.instance.OpenMenu (UIManager.instance.allMenusAsset.Menus [menu].menu, null, true);
	}
	public void BackButton()
	{
		UIManager.instance.PreviosMenu ();
	}

  

}
