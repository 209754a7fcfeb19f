/*
 * Drives a knockout bracket screen for a sixteen-team tournament. Each time the screen is enabled
 * it reloads state from ClashConstants, fills the bracket Images from the myTeams table and sets
 * the next opponent through gameConstants. Row 0 of the table is always the local player's current
 * selection. Rows 1 to 15 are drawn at random once, and the later-round draws are also made once;
 * all of these are kept in PlayerPrefs behind flags set to 2. ClashConstants.matchNumber decides
 * how many rounds are drawn, and lastMatchWinbyMe decides the next button and whether the local
 * team or a rival fills advancing slots. Disabling the screen after a loss, or once the final is
 * over, resets the tournament.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Networking;

using UnityEngine.Analytics;



public class ClashModeMenuListener: MonoBehaviour
{
	/// <summary>
	/// Opening-round slots; each needs at least TotalPlayers child Images, and slot i shows team
	/// row i.
	/// </summary>
	public GameObject[] S16;
	public GameObject[] qualifiers;
	public GameObject[] semiFinalist;
	public GameObject[] Finalist;
	public GameObject Winner;
	public Text WinnerLabel;

	/// <summary>
	/// Row in myTeams of the AI team in the final, set by finalContender and used to draw the AI as
	/// winner.
	/// </summary>
	public int finalist;
	private string opponentTeam;
	
	public GameObject nextBtn;
	private int[] primaryPlayers;
	private int[] secondaryPlayers;

	[Serializable]
	public class MySelectedTeams
	{
		/// <summary>
		/// Avatar numbers, 1-based, so every lookup into playerAvatars subtracts one.
		/// </summary>
		public int[] player = new int[2];
	}

	/// <summary>
	/// Inspector mirror of myTeams; the code never creates its elements, so it relies on each one
	/// being non-null.
	/// </summary>
	public MySelectedTeams[] myselectedTeams = new MySelectedTeams[16];
	/// <summary>
	/// Row 0 is the local team and rows 1 to 15 are AI teams; column j is the j-th avatar number (1
	/// to 12).
	/// </summary>
	public int[,] myTeams = new int[16 , 2];
	/// <summary>
	/// myTeams rows that reach the quarter slots. Entry 0 stays 0 (the local team), and super8
	/// redraws entry i as row 2i or 2i+1, so entry 7 becomes 14 or 15.
	/// </summary>
	public int[] randomTop8Array1 = { 0,2,5,6,9,10,11,4 };
    /// <summary>
    /// myTeams rows in the last four. Entry 0 stays 0, and entries 1 to 3 are copied from
    /// randomTop8Array1 slots 2-3, 4-5 and 6-7.
    /// </summary>
    public int[] randomTop4Array1 = { 0, 6, 9, 4 };
	private GameObject headerMenu;
	
	[Header("Restart Button to show & hide when needed")]
	public GameObject restartButton;

	[Header("Menu To open after This one")]
	public Menu menuToOpen;

	public Sprite defaultAvatar;
	public Color defaultColor;

	private ZUIManager zuiManager;
	
	/// <summary>
	/// Any way the screen closes goes through OnHide, so a loss or a finished final resets the
	/// stored tournament.
	/// </summary>
	private void OnDisable()
	{
		OnHide();
	}

	public void OnHide()
	{
		// After a loss, the stored tournament is reset first and the knockout message is then
		// shown.
		if(ClashConstants.lastMatchWinbyMe == false)
		{
			// Alert Dialog
			ClashConstants.clashResetTournament();
			AlertDialogManager.descriptionText = "You have been knockedout of tournament.Reset tournament and play again.";
			AlertDialogManager.shouldShowCoinWidget = false;
			AlertDialogManager.enableCloseButton = true;
			Instantiate(PrefabsContainer.instance.AlertDialogue);
		}

		// matchNumber 3 or more means the final has been played, so the next entry starts over.
		if(ClashConstants.matchNumber >= 3)
		{
			ClashConstants.clashResetTournament();
		}
	}

	public void RestartTournament()
	{
		ClashConstants.clashResetTournament();
		OnShow();
	}

	private void OnEnable()
	{
		OnShow();
	}

	public void OnShow()
	{
		zuiManager = FindObjectOfType<ZUIManager>();
		// The last result is read back first: after a relaunch the static still holds its default.
		ClashConstants.clashLoadtournamentStaticVariablesValue();
		
		// Progress is only offered after a win; a loss leaves the bracket view-only.
		if(ClashConstants.lastMatchWinbyMe == true)
		{
			nextBtn.SetActive(true);
		}
		else
		{
			nextBtn.SetActive(false);
		}

      
        // Every loop below, InitializeAvatars' too, depends on teams holding two avatars.
        PrefabsContainer.instance.gameConstants.TotalPlayers = 2;
        // Clearing runs before the rounds are redrawn, so a fresh tournament shows no leftover
        // avatars in later-round slots.
        InitializeAvatars();
		CustomStartMethod();
	}

	private void InitializeAvatars()
	{
		// Only a new tournament (match 0) resets the later rounds. Those rounds are not redrawn at
		// match 0, so they would otherwise keep images from the previous run.
		if(ClashConstants.matchNumber == 0)
		{
			for(int i = 0 ; i < 8 ; i++)
			{
				for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
				{
					S16[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = defaultAvatar;
					S16[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = defaultColor;
				}
			}

			for(int i = 0 ; i < 4 ; i++)
			{
				for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
				{
					qualifiers[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = defaultAvatar;
					qualifiers[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = defaultColor;
				}
			}

			for(int i = 0 ; i < 2 ; i++)
			{
				for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
				{
					Finalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = defaultAvatar;
					Finalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = defaultColor;
				}
			}

			for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
			{
				Winner.transform.GetChild(j).gameObject.GetComponent<Image>().sprite = defaultAvatar;
				Winner.transform.GetChild(j).gameObject.GetComponent<Image>().color = defaultColor;
			}
		}

		
    }
	

    
        #region simulation

    /// <summary>
    /// Builds the table, then draws the rounds cumulatively. Each round method calls
    /// SetSelectedEnemy, so the last one run sets the opponent: row 1 at match 0,
    /// randomTop8Array1[1] at match 1, and finalist from match 2.
    /// </summary>
    private void CustomStartMethod()
    {
        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.CLASHMODE;
        ClashConstants.clashLoadtournamentStaticVariablesValue();

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            
            // Row 0 is refreshed on every show, so a changed team selection updates the local team
            // without a redraw.
            myTeams[0, i] = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i);
            myselectedTeams[0].player[i] = myTeams[0, i];
        }
        // Any value other than 2, including an absent key (0), triggers a fresh draw of rows 1 to
        // 15.
        if (PlayerPrefs.GetInt("ClashModeStarted") != 2)
        {
           
            SelectEnemyPlayers();
            PlayerPrefs.SetInt("ClashModeStarted", 2);
            PlayerPrefs.Save();
        }
        else
        {
           
            // Reads back the keys written by SelectEnemyPlayers, in the same ClashPlayers_i_j
            // form.
            for (int i = 1; i < 16; i++)
            {
                for (int j = 0; j < PrefabsContainer.instance.gameConstants.TotalPlayers; j++)
                {
                    myTeams[i, j] = PlayerPrefs.GetInt("ClashPlayers_" + i + "_" + j);
                    myselectedTeams[i].player[j] = myTeams[i, j];
                }
            }
        }

        super16();
        if(ClashConstants.matchNumber >= 1)
        {
            super8();
        }
        if (ClashConstants.matchNumber >= 2)
        {

            finalContender();
        }

        // Reports the current match number as a "Knockout" analytics event on every show.
        Dictionary<string, object> eventparam = new Dictionary<string, object>();
        eventparam.Add("MatchNo", ClashConstants.matchNumber);


        Analytics.CustomEvent("Knockout", eventparam);


        PrefabsContainer.instance.gameConstants.wcLoadWinningTeam();

        if (PrefabsContainer.instance.gameConstants.wcknockoutMatch == 0) //if playing the first match,data will be empty so choose the first player as playerTeam
        {
            ClashConstants.lastMatchWinbyMe = true;
            PrefabsContainer.instance.gameConstants.wcSaveWinningTeam();
        }
        ControllerScript.team1 = PrefabsContainer.instance.gameConstants.mySelectedTeam;

        ClashConstants.clashLoadtournamentStaticVariablesValue();
        // Once the tournament is over, the winner slot shows the local selection if the last match
        // was won, and otherwise the finalist row's team.
        if (ClashConstants.matchNumber >= 3)
        {
            if (ClashConstants.lastMatchWinbyMe)
            {
                for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                {
                    Winner.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i) - 1];
                    Winner.transform.GetChild(i).gameObject.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                {
                    Winner.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[finalist, i] - 1];
                    Winner.transform.GetChild(i).gameObject.GetComponent<Image>().color = Color.white;

                }
            }

            if (ClashConstants.lastMatchWinbyMe == true)
            {
                WinnerLabel.text = "YOU";
            }
            else
            {
                WinnerLabel.text = "AI";
            }

            nextBtn.SetActive(false);

            // Invoked by name after three seconds, so renaming OpenAlertBox would silently stop
            // the dialog.
            Invoke("OpenAlertBox", 3.0f);
        }

    }

    #endregion



    private void Start()
	{
		
	}

	/// <summary>
	/// Open next page after alert box will get
	/// </summary>
	private void OpenAlertBox()
	{
		// Register Handler event
		AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;

		// The confirm handler subscribed above resets and redraws. The dialog is opened without a
		// close button, so confirming is the way out.
		if(ClashConstants.lastMatchWinbyMe == true)
		{
			AlertDialogManager.descriptionText = "Congatulations !! You have Won the competition. Would you like to play again ?";
		}
		else
		{
			AlertDialogManager.descriptionText = "That was close !! Try Again.";
		}
		AlertDialogManager.shouldShowCoinWidget = false;
		AlertDialogManager.enableCloseButton = false;
		Instantiate(PrefabsContainer.instance.AlertDialogue);
	}

	/// <summary>
	/// Returns false when p equals any avatar in the local selection. For example, with local picks
	/// 3 and 7, p = 3 gives false and p = 4 gives true.
	/// </summary>
	private bool IsPlayerValid(int p)
	{	
		for(int i = 0; i<PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
		{
			if(p == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i))
			return false;
		}
		return true;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so p is 1 to 12. The loop repeats until p
	/// misses the local picks, which can exclude at most TotalPlayers of the 12 values.
	/// </summary>
	private int GenerateNewPlayerNumber()
	{
		int p = UnityEngine.Random.Range(1,13);
		while(!IsPlayerValid(p))
		{
			p = UnityEngine.Random.Range(1,13);
		}
		return p;
	}

	/// <summary>
	/// Each AI avatar is first drawn from 1 to 8 and redrawn from 1 to 12 if it clashes with the
	/// local selection. AI teams may repeat avatars among themselves, and both slots of a team may
	/// match. Every value is stored under ClashPlayers_i_j, and each row is saved.
	/// </summary>
	private void SelectEnemyPlayers()
	{
		for(int i = 1; i < 16; i++)
		{
			for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
			{
				int value = UnityEngine.Random.Range(1,9);
				if(!IsPlayerValid(value))
				{
					myTeams[i,j] = GenerateNewPlayerNumber();
				}
				else
				{
					myTeams[i , j] = value;
				}
				PlayerPrefs.SetInt("ClashPlayers_"+ i + "_" + j, myTeams[i,j]);
			}
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Test-only members, not used by the tournament flow.
	/// </summary>
	[Header("Just For Testing purpose")]
	public System.Random customRandom = new System.Random();

 	public List<int> indices = new List<int>();
	
	// TestRandom 
	public void TestRandom()
	{
        // Draws from 0 to 15 and rejects repeats until 16 values are held, giving a permutation
        // when the list starts empty; a list already holding 16 is left unchanged.
        while (indices.Count < 16)
        {
            int candidate = customRandom.Next(0, 16);
            if (indices.Count == 0 || !indices.Contains(candidate))
            {
                indices.Add(candidate);
            }
        }
	}

	private void Update()
	{

	}


	/// <summary>
	///Flow of first match
	/// </summary>
	private void super16()
	{
		// Reloads state, creates clashPlayingTeams if it is missing, shows rows 0 to 7, sets row 1
		// as the opponent (converted to a 0-based index), then saves.
		ClashConstants.clashLoadtournamentStaticVariablesValue();

        if (ClashConstants.clashPlayingTeams == null)
			ClashConstants.clashPlayingTeams = new ArrayList();

        for (int i = 0; i < 8; i++)
        {
            for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
          {
                S16[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[i, j] - 1];
                S16[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = Color.white;
           }
        }
		
		for(int i = 0 ; i < PrefabsContainer.instance.gameConstants.TotalPlayers ; i++)
		{
			PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i , myTeams[1 , i] - 1);
		}

      ClashConstants.clashSavetournamentStaticVariablesValue();
    }

    private void super8()
	{
		ClashConstants.clashLoadtournamentStaticVariablesValue();

		// The quarter draw happens once, under the SelectedTop8 flag; later shows reload
		// ClashTop8_i.
		if(PlayerPrefs.GetInt("SelectedTop8") != 2)
		{
			int counter = 2;
			for(int i = 1 ; i < randomTop8Array1.Length ; i++)
			{
      			// counter steps by 2, so i = 1 picks row 2 or 3, i = 2 picks 4 or 5, and so on.
      			int row = UnityEngine.Random.Range(counter , counter + 2);
				randomTop8Array1[i] =  row;
				PlayerPrefs.SetInt("ClashTop8_" + i , row);
				counter += 2;
			}
			PlayerPrefs.SetInt("SelectedTop8" , 2);
		}
		else
		{
			for(int i = 1 ; i < randomTop8Array1.Length ; i++)
				randomTop8Array1[i] = PlayerPrefs.GetInt("ClashTop8_" + i);
		}

		for (int i = 0; i < 4; i++)
        {
            for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
          {
                qualifiers[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[randomTop8Array1[i] , j] - 1];
                qualifiers[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = Color.white;
           }

			// Slot 0 is overwritten on every pass with the local team after a win or from match 2,
			// and otherwise with row 1. Its colour comes from the first loop.
			if(ClashConstants.lastMatchWinbyMe  || ClashConstants.matchNumber >= 2)
			{
				for(int k = 0 ; k < PrefabsContainer.instance.gameConstants.TotalPlayers ; k++)
				{
                    qualifiers[0].transform.GetChild(k).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(k) - 1];
                } 
			}
			else
			{
				for(int l = 0 ; l < PrefabsContainer.instance.gameConstants.TotalPlayers ; l++)
				{
					qualifiers[0].transform.GetChild(l).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[1 , l] - 1]	;
				}
			}
        }

		for(int i = 0 ; i < PrefabsContainer.instance.gameConstants.TotalPlayers ; i++)
		{
			// The second-round opponent is the team in quarter slot 1.
			PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i , myTeams[randomTop8Array1[1] , i] - 1);
		}

        ClashConstants.clashSavetournamentStaticVariablesValue();
		

    }

    private void super4()
	{
		ClashConstants.clashLoadtournamentStaticVariablesValue();

		// Uses the same SelectedTop4 and ClashTop4_i keys as finalContender, so whichever runs
		// first fixes the draw for both.
		if(PlayerPrefs.GetInt("SelectedTop4") != 2)
		{
			int counter = 2;
			for(int i = 1 ; i < randomTop4Array1.Length ; i++)
			{
      			// i = 1 picks randomTop8Array1[2] or [3], i = 2 picks [4] or [5], and i = 3 picks
      			// [6] or [7].
      			int slot = UnityEngine.Random.Range(counter , counter + 2);
				randomTop4Array1[i] =  randomTop8Array1[slot];
				PlayerPrefs.SetInt("ClashTop4_" + i , randomTop4Array1[i]);
				counter += 2;
			}
			PlayerPrefs.SetInt("SelectedTop4" , 2);
		}
		else
		{
			for(int i = 1 ; i < randomTop4Array1.Length ; i++)
				randomTop4Array1[i] = PlayerPrefs.GetInt("ClashTop4_" + i);
		}

		for (int i = 0; i < 4; i++)
        {
            for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
          {
                semiFinalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[randomTop4Array1[i] , j] - 1];
                semiFinalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = Color.white;
           }

			if(ClashConstants.lastMatchWinbyMe)
			{
				for(int k = 0 ; k < PrefabsContainer.instance.gameConstants.TotalPlayers ; k++)
				{
					semiFinalist[0].transform.GetChild(k).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(k) - 1];
				}
			}
			else
			{
				for(int k = 0 ; k < PrefabsContainer.instance.gameConstants.TotalPlayers ; k++)
				{
					semiFinalist[0].transform.GetChild(k).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[1 , k] - 1];
				}
			}
			
        }

		for(int i = 0 ; i < PrefabsContainer.instance.gameConstants.TotalPlayers ; i++)
		{
			// The opponent here is the team in last-four slot 2.
			PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i , myTeams[randomTop4Array1[2] , i] - 1);
		}
		
		ClashConstants.clashSavetournamentStaticVariablesValue();
		
    }

	private void finalContender()
	{
		ClashConstants.clashLoadtournamentStaticVariablesValue();


		// Same one-time last-four draw as super4, stored under the same keys.
		if(PlayerPrefs.GetInt("SelectedTop4") != 2)
		{
			int counter = 2;
			for(int i = 1 ; i < randomTop4Array1.Length ; i++)
			{
      			int slot = UnityEngine.Random.Range(counter , counter + 2);
				randomTop4Array1[i] =  randomTop8Array1[slot];
				PlayerPrefs.SetInt("ClashTop4_" + i , randomTop4Array1[i]);
				counter += 2;
			}
			PlayerPrefs.SetInt("SelectedTop4" , 2);
		}
		else
		{
			for(int i = 1 ; i < randomTop4Array1.Length ; i++)
				randomTop4Array1[i] = PlayerPrefs.GetInt("ClashTop4_" + i);
		}

		// Both branches take randomTop4Array1[1], so the finalist comes from the reloaded array;
		// the Finalist key is only written.
		if(PlayerPrefs.GetInt("SelectedTop1") != 2)
		{
			// Runs exactly once.
			for (int i = 1; i < 2; i++)
			{

				finalist = randomTop4Array1[1];
			}
			PlayerPrefs.SetInt("Finalist" , finalist);
			PlayerPrefs.SetInt("SelectedTop1" , 2);
		}
		else
		{
			finalist = randomTop4Array1[1];
		}

	   	// Both final slots first get the finalist's team, and slot 0 is then replaced below.
	   	for (int i = 0; i < 2; i++)
        {
            for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
          {
                Finalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[finalist , j] - 1];
                Finalist[i].transform.GetChild(j).gameObject.GetComponent<Image>().color = Color.white;
           }

			// Slot 0 shows the local team after a win or a lost final. Otherwise it shows the
			// quarter-final rival that beat it.
			if(ClashConstants.lastMatchWinbyMe || ClashConstants.matchNumber >= 3)
			{
				for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
				{
					Finalist[0].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(j) - 1];
				}
			}
			else
			{
				for(int j = 0 ; j < PrefabsContainer.instance.gameConstants.TotalPlayers ; j++)
				{
					Finalist[0].transform.GetChild(j).gameObject.GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[myTeams[randomTop8Array1[1] , j] - 1];
				}
			}
			
            
        }

		// From match 2 on, the opponent is the finalist row.
		for(int i = 0 ; i < PrefabsContainer.instance.gameConstants.TotalPlayers ; i++ )
		{
			PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i ,myTeams[ finalist , i] - 1);
		}

		ClashConstants.clashSavetournamentStaticVariablesValue();
    }

    /// <summary>
    /// Returns to the versus menu by spawning the main menu and destroying this whole hierarchy,
    /// and resets first if the final has been played.
    /// </summary>
    public void backBtn()
	{
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		Instantiate(PrefabsContainer.instance.MainMenuPrefab);
		
		if(ClashConstants.matchNumber >= 3)
		{
			// When backbutton is clicked. It will reset the tournament
			ClashConstants.clashResetTournament();
		}
		Destroy(this.transform.root.gameObject);
	}

	/// <summary>
	/// Only opens menuToOpen after a win; after a loss the button does nothing.
	/// </summary>
	public void nextButtonClicked()
	{
		ZUIManager zuiManager = FindObjectOfType<ZUIManager>();

		if(ClashConstants.lastMatchWinbyMe == true)
		{
			MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
			zuiManager.OpenMenu(menuToOpen);
		}
		else
		{
			
		}
	}
	
	public void WinMatch()
	{
		ClashConstants.winClashMatch();
	}

	public void clashResetButton()
	{
		ClashConstants.clashResetTournament();
	}

	/// <summary>
	/// Starts a new tournament and redraws it, then unsubscribes so the next dialog does not run
	/// this handler twice.
	/// </summary>
	private void AlertDialogConfirmButtonClicked()
	{		
		ClashConstants.clashResetTournament();
		OnShow();
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}
	
	// Testing methods here
	public string changeNext{private get; set;}
	public bool changePrevios {private get;  set;}

	/// <summary>
	/// A non-empty changeNext makes that menu the next one. changePrevios makes the current menu
	/// the back target. An unknown name only logs.
	/// </summary>
	public void OpenMenu(string menu)
	{
		MenuItems menuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
		if(menuItem != null){
			Debug.Log("Opening menu : " + menuItem.menu);
			// A null changeNext also passes this check, and the lookup then only matches a menu
			// whose name is null.
			if(changeNext!= string.Empty)
			{
				MenuItems menuItem1 = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
				if(menuItem1 != null)
				{
					menuItem.nextMenu = menuItem1.menu;
				}
			}	
			if(changePrevios)
			{
				menuItem.previosMenu = UIManager.instance.currentMenu;				
			}
			UIManager.instance.OpenMenu(menuItem.menu, menuItem.MenuPrefab, true);
		}
		else
			Debug.Log("Could not find the Menu");
		
	}

	/// <summary>
	/// menu indexes the Menus list directly, so an out-of-range value throws. No prefab is passed.
	/// </summary>
	public void OpenMenu(int menu)
	{
		UIManager.instance.OpenMenu(UIManager.instance.allMenusAsset.Menus[menu].menu, null, true);
	}

	public void BackButton()
	{
		UIManager.instance.PreviosMenu();
	}

	public void NextButton()
	{
		UIManager.instance.NextMenu();
	}
	
}
