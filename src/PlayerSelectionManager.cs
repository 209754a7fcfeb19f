/*
 * Runs the wrestler selector screen built on a Malbers SelectorController; the focused item's
 * GameObject name is parsed as the 1-based player number. UpdateGymValues shows that player's
 * stats, price, and either the select or the purchase button. SelectedPlayer puts the player into
 * the slot under the cursor and advances the cursor. PurchaseItem and the in-app unlock-all path
 * spend coins or a purchase and clear the matching locks through PlayerLockManager. The OpenMenu
 * methods forward navigation to UIManager and can rewire a menu's next and previous links first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MalbersAnimations.Selector;

public class PlayerSelectionManager : MonoBehaviour
{
    [Header("Primary or Secondary Player")]
    public int playerNumber;

    [Header("Player Number, That is selected")]
    public int selectedPlayer;
    public Text txtAlreadySelected;    
    public GameObject player;

    [Header("SelectorController, This component is necessary")]
    public SelectorController controller;

    [Header("UI Player Buttons")]
    public GameObject selectButton;
    public GameObject purchaseButton;
    public GameObject[] PlayersButton;
    public GameObject SelectionSprite;
    [Space(5)]
    public GameObject unlockAllButton;
    public int[] playerIndex;


    [Header("UI Player Skills")]
    public Image staminaSlider;
    public Image strengthSlider;

    public Text playerPrice;


    [Header("Just For Testing")]
    public int TotalPlayers;
    public Sprite playerAvatarTest;

    public static PlayerSelectionManager instance;

    // Coroutines
    private Coroutine txtCoroutine;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // The first four players are unlocked each time this component wakes, so indices 0 to 3
        // are available once it has run.
        for (int i = 0; i < 4; i++)
        {
            PrefabsContainer.instance.gameConstants.UnlockPlayer(i);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        playerIndex = new int[PrefabsContainer.instance.gameConstants.TotalPlayers];


        for (int i = 0; i < PlayersButton.Length; i++)
        {
            PlayersButton[i].SetActive(true);

            if (i >= PrefabsContainer.instance.gameConstants.TotalPlayers)
            {
                PlayersButton[i].SetActive(false);
            }
        }

        // Mirrors the configured slot count into the inspector field.
        TotalPlayers = PrefabsContainer.instance.gameConstants.TotalPlayers;
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            Sprite playerAvatarTest = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i) - 1];
            PlayersButton[i].transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = playerAvatarTest;
            playerIndex[i] = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i);
        }        

        // Places the selection sprite on slot playerNumber, as set in the inspector, before any
        // choice is made.
        MoveSelection();
    }


    public void CheckForLockedPlayers()
    {
        bool isallAreUnlock = false;
        // Scans players 0 to 11 and stops at the first locked one. The unlock-all button is shown
        // when any of them is locked and hidden when all twelve are unlocked.
        for (int i = 0; i < 12; i++)
        {
            if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(i) == false)
            {
                isallAreUnlock = true;
                break;
            }
            else
            {
                isallAreUnlock = false;
            }
        }
        unlockAllButton.SetActive(isallAreUnlock);
    }

    public void ItemLocked()
    {
        GameObject clickedItem = controller.Items[controller.FocusedItemIndex].gameObject;

    }

    public void SelectedPlayer()
    {
        player = controller.Items[controller.FocusedItemIndex].gameObject;
        // int.Parse throws if the item's name is not an integer, so selector items must be named
        // by their player number, such as 3.
        int number = int.Parse(player.name);
        Debug.Log("Player number = " + number);

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            if (playerIndex[i] == number)
            {
                // Restarting the message coroutine keeps an earlier one from clearing the text
                // while the newer message should still be showing.
                if (txtCoroutine != null)
                {
                    StopCoroutine(txtCoroutine);
                }
                txtCoroutine = StartCoroutine(ShowAlreadySelected());
                return;
            }
        }

        // Locked players are refused silently here; for them, UpdateGymValues shows the purchase
        // button instead.
        if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(number - 1) == false)
        {
            return;
        }

        // Same slot flow as SelectPlayer on the listener screen: store the number in the cursor's
        // slot, save it, show its avatar, and advance the cursor with wrap-around.
        playerIndex[playerNumber] = number;
        PrefabsContainer.instance.gameConstants.SetSelectedPlayer(playerNumber, number);

        AssignAvatar();
        ChangePlayerNumber();
    }

    IEnumerator ShowAlreadySelected()
    {
        txtAlreadySelected.text = "Player Already Selected";
        // This uses a realtime wait, so the message clears after 1.2 seconds even when
        // Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1.2f);
        txtAlreadySelected.text = string.Empty;
    }

    void AssignAvatar()
    {
        playerAvatarTest = PrefabsContainer.instance.playerAvatars[playerIndex[playerNumber] - 1];
        PlayersButton[playerNumber].transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = playerAvatarTest;
    }

    public void UpdateGymValues()
    {
        GameObject clickedItem = controller.Items[controller.FocusedItemIndex].gameObject;
        int itemNumber = int.Parse(clickedItem.name);
        // Item 1 reads its stats at index 0, and the clamp keeps the stat index between 0 and 12.
        int itemIndex = Mathf.Clamp(itemNumber - 1, 0, 12);

        // Stats are on a 0 to 100 scale and are mapped to fill amounts, so a strength of 75 fills
        // 0.75 of the bar.
        strengthSlider.fillAmount = PrefabsContainer.instance.gameConstants.Player_StrengthValues[itemIndex] / 100f;
        staminaSlider.fillAmount = PrefabsContainer.instance.gameConstants.Player_StaminaValues[itemIndex] / 100f;

        if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(itemNumber - 1) == true)
        {
            // Unlocked players show a price of 0 and the select button; locked players show their
            // price and the purchase button.
            playerPrice.text = string.Empty + 0;
            selectButton.SetActive(true);
            purchaseButton.SetActive(false);
        }
        else
        {
            playerPrice.text = PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1].ToString();
            selectButton.SetActive(false);
            purchaseButton.SetActive(true);
        }
    }

    void SavePlayers()
    {
    }

    public void ChangePlayerNumber()
    {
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

    public void ChangePlayer(int player)
    {
        playerNumber = player;
        MoveSelection();
    }



    public void PurchaseItem()
    {
        GameObject clickedItem = controller.Items[controller.FocusedItemIndex].gameObject;
        int itemNumber = int.Parse(clickedItem.name);

        // Coins are checked against the price at itemNumber - 1, then deducted and saved. The
        // player is then unlocked in saved data, and its lock marker is hidden through
        // PlayerLockManager, which takes the 1-based number.
        if (PrefabsContainer.instance.gameConstants.getCoins() >= PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1])
        {
            int coins = PrefabsContainer.instance.gameConstants.getCoins();
            int Price = PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1];
            coins -= Price;
            PrefabsContainer.instance.gameConstants.updateCoins(coins);
            PrefabsContainer.instance.gameConstants.UnlockPlayer(itemNumber - 1);
            PlayerLockManager.instance.UnlockItem(itemNumber);

            selectButton.SetActive(true);
            purchaseButton.SetActive(false);
        }
        else
        {
            // neededCoins holds the shortfall before the insufficient-funds dialogue is spawned;
            // for example, 180 for a price of 300 with 120 coins.
            PrefabsContainer.instance.gameConstants.neededCoins = PrefabsContainer.instance.gameConstants.PlayerPrice[itemNumber - 1] - PrefabsContainer.instance.gameConstants.getCoins();
            GameObject.Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
        }
    }

    public void BackButtonClicked()
    {
        // First-time users get the tutorial; everyone else goes back through ZUIManager.
        if (PrefabsContainer.instance.gameConstants.isUserPlayingFirstTime() == 0)
        {
            PrefabsContainer.instance.gameConstants.UserPlayed();
            ControllerScript.displayTutorial();
        }
        else
        {
            ZUIManager.Instance.Back();
        }
    }


    public void AddTestCoins(int coins)
    {
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + coins);
    }

    public void IAP_UnlockAllCharacters()
    {
        // Requests the non-consumable product at index 1 and passes UnlockAllCharacter_Successful
        // as the success callback.
        Purchaser.Instance.BuyProductID(Purchaser.Instance.InAppIds_NonConsumable[1], UnlockAllCharacter_Successful);
    }

    public void UnlockAllCharacter_Successful()
    {
        // Unlocks players 0 to 11 in saved data and hides locks 1 to 12, since UnlockItem takes
        // 1-based numbers.
        for (int i = 0; i < 12; i++)
        {
            PrefabsContainer.instance.gameConstants.UnlockPlayer(i);
            PlayerLockManager.instance.UnlockItem(i + 1);
            
        }
        selectButton.SetActive(true);
        purchaseButton.SetActive(false);
        unlockAllButton.SetActive(false);
    }


    /// <summary>
    /// These are write-only settings read by OpenMenu(string): changeNext is a menu name to link as
    /// the next menu, and changePrevios says whether to record the current menu as the previous
    /// one.
    /// </summary>
    public string changeNext { private get; set; }

    public bool changePrevios { private get; set; }


    public void OpenMenu(string menu)
    {
        MenuItems findMenu = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
        if (findMenu != null)
        {
            Debug.Log("Opening menu : " + findMenu.menu);
            if (changeNext != string.Empty)
            {
                MenuItems changeNxt = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
                if (changeNxt != null)
                {
                    // Makes the changeNext menu the next one, changing the shared menu asset.
                    findMenu.nextMenu = changeNxt.menu;
                }
            }

            if (changePrevios)
            {
                // Stores the menu open now as the opened menu's previosMenu, which changes the
                // shared asset just as the nextMenu link above does.
                findMenu.previosMenu = UIManager.instance.currentMenu;
            }
            UIManager.instance.OpenMenu(findMenu.menu, findMenu.MenuPrefab, true);
        }
        else
        {
            Debug.Log("Could not find the Menu");
        }
    }
    public void OpenMenu(int menu)
    {
        // Opens a menu by its list position without passing a prefab; menu must be a valid index
        // into Menus.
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
