/*
 * Drives a player-selection screen whose slot buttons hold the wrestlers chosen for each of
 * TotalPlayers slots. Start hides surplus slot buttons and fills each slot from the saved
 * selection. SelectPlayer fills the slot under the cursor, advances the cursor, and remembers the
 * click so PurchaseItem can buy that player. Player numbers are 1-based throughout, so avatars,
 * prices and unlock flags are read at number - 1, while slot positions are 0-based.
 */
using UnityEngine;
using UnityEngine.UI;
using MalbersAnimations.Selector;

public class PlayerSelectionListener : MonoBehaviour
{
    public GameObject[] players;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;

    [Header("Primary or Secondary Player")]
    public int playerNumber;

    [Header("Player Number, That is selected")]
    public int selectedPlayer;
    public GameObject player;

    [Header("UI Player Buttons")]
    public GameObject[] PlayersButton;
    public GameObject SelectionSprite;
    public int[] playerIndex;

    [Header("UI Player Skills")]
    public Slider staminaSlider;
    public Slider strengthSlider;

    public Text playerPrice;

    [Header("Just For Testing")]
    public int TotalPlayers;
    public Sprite playerAvatarTest;

    private int clickedPlayer;


    // Start is called before the first frame update
    void Start()
    {
        
        SnapTo(players[0].GetComponent<RectTransform>());
        
        // Holds one entry per slot: the 1-based player number chosen for it, loaded from
        // GetSelectedPlayer so that duplicates can be refused.
        playerIndex = new int[PrefabsContainer.instance.gameConstants.TotalPlayers];

        for (int i = 0; i < PlayersButton.Length; i++)
        {
            PlayersButton[i].SetActive(true);
        
            // Buttons past the configured slot count stay hidden; with four buttons and
            // TotalPlayers 2, for example, buttons 2 and 3 are switched off.
            if (i >= PrefabsContainer.instance.gameConstants.TotalPlayers)
            {
                PlayersButton[i].SetActive(false);
            }
        }

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {

            Sprite playerAvatarTest = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i) - 1];
            PlayersButton[i].transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = playerAvatarTest;
            playerIndex[i] = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i);
        }
        
    }

    public void SnapTo(RectTransform target)
    {
        // Canvases are updated first so the positions read below match the current layout. The
        // content is then moved by the offset between its own position and the target's, with both
        // measured in the scroll rect's local space.
        Canvas.ForceUpdateCanvases();

        contentPanel.anchoredPosition =
                (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.position)
                - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
    }


    public void ScrollRectUpdate()
    {
        Debug.Log("Horizontal normalised position = " + scrollRect.horizontalNormalizedPosition);
    }
  

    /// <summary>
    /// Child 1 of each player entry is its lock icon; entry i asks IsPlayerUnlocked(i).
    /// </summary>
    public void ShowLocks_OnLockedItems()
    {
        for (int i = 0; i < players.Length; i++)
        {
            if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(i) == false)
            {
                players[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                players[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

   /// <summary>
   /// player is a 1-based number; it is the one PurchaseItem buys. A player already in any slot is
   /// ignored, and so is a locked one.
   /// </summary>
   public void SelectPlayer(int player)
    {
        
        int number = player;
        // This is recorded before the checks below, so a locked player that is refused selection
        // is still the one PurchaseItem will buy.
        clickedPlayer = player;
        Debug.Log("Player number = " + number);

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            if (playerIndex[i] == number)
            {
                return;
            }
        }

        if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(number - 1) == false)
        {
            return;
        }

        // Example with TotalPlayers 2 and playerNumber 0: selecting player 5 stores 5 in slot 0,
        // shows its avatar, and moves the cursor to slot 1. The next accepted selection fills slot
        // 1 and wraps the cursor back to 0.
        playerIndex[playerNumber] = number;
        PrefabsContainer.instance.gameConstants.SetSelectedPlayer(playerNumber, number);

        AssignAvatar();
        ChangePlayerNumber();

        if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(player - 1) == true)
        {
            Debug.Log("Player Number " +player +"  is Unlocked and it is selected");
        }
        else
        {
            Debug.Log("Player Number " + player + "  is Locked" );
        }

    } 

    void AssignAvatar()
    {
        // Avatars are stored 0-based, so player number n uses playerAvatars[n - 1].
        playerAvatarTest = PrefabsContainer.instance.playerAvatars[playerIndex[playerNumber] - 1];
        PlayersButton[playerNumber].transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = playerAvatarTest;
    }

    public void ChangePlayerNumber()
    {
        // Advances the cursor by one slot and wraps from the last slot back to 0.
        if (playerNumber < PrefabsContainer.instance.gameConstants.TotalPlayers - 1)
        {
            playerNumber += 1;
        }
        else
        {
            playerNumber = 0;
        }

        MoveSelection();
    }

    void MoveSelection()
    {
        SelectionSprite.transform.position = PlayersButton[playerNumber].transform.position;
    }

    /// <summary>
    /// player is a 0-based slot index and must be a valid index into PlayersButton.
    /// </summary>
    public void ChangePlayer(int player)
    {
        playerNumber = player;
        MoveSelection();
    }



    /// <summary>
    /// Buys the player last clicked in the list (clickedPlayer, 1-based).
    /// </summary>
    public void PurchaseItem()
    {
        int itemNumber = clickedPlayer;

        // Example: with 500 coins and a price of 300, the balance is saved as 200 and the player
        // is unlocked. With 120 coins instead, neededCoins becomes 180 before the
        // insufficient-funds dialogue is spawned.
        if (PrefabsContainer.instance.gameConstants.getCoins() >= PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1])
        {
            int coins = PrefabsContainer.instance.gameConstants.getCoins();
            int Price = PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1];
            coins -= Price;
            PrefabsContainer.instance.gameConstants.updateCoins(coins);
            PrefabsContainer.instance.gameConstants.UnlockPlayer(itemNumber - 1);
            players[itemNumber - 1].transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            PrefabsContainer.instance.gameConstants.neededCoins = PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1] - PrefabsContainer.instance.gameConstants.getCoins();
            GameObject.Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
        }
    }

   

    public void BackButtonClicked()
    {      
        AudioManager.instance.PlaySound("ButtonClick");
        // When isUserPlayingFirstTime returns 0, UserPlayed is recorded and the tutorial is shown
        // in place of a menu.
        if (PrefabsContainer.instance.gameConstants.isUserPlayingFirstTime() == 0)
        {
            PrefabsContainer.instance.gameConstants.UserPlayed();
            ControllerScript.displayTutorial();
        }
        else
        {
            // Otherwise the menu to reopen follows MenuManager's state: the main or clash menu,
            // the versus menu for an episode sub-state, and the main menu in any other case.
            if (MenuManager.state == MenuManager.MenuState.MAIN_MENU)
            {
                Instantiate(PrefabsContainer.instance.MainMenuPrefab);
            }
            else if (MenuManager.state == MenuManager.MenuState.CLASH_MENU)
            {
                Instantiate(PrefabsContainer.instance.clashModeMenu);
            }
            else
            {
                if (MenuManager.subState == MenuManager.SubMenuState.EPISODE)
                {

                    Instantiate(PrefabsContainer.instance.VersusMenuPrefab);
                }
                else
                {
                    Instantiate(PrefabsContainer.instance.MainMenuPrefab);

                }
            }
        }
        
        // This runs on both paths, so the whole selection screen is removed after the tutorial or
        // the new menu is spawned.
        Destroy(transform.root.gameObject);
    }


   
}
