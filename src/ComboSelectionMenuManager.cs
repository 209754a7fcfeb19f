/*
 * Runs the combo selection menu: the combo buttons, the inventory of owned combos, purchases, and
 * a preview where player1 plays the chosen combo on player2. Awake picks tutorial or default mode
 * and registers this object as the singleton when none exists. Start builds the button list,
 * applies level locks, sets the 3-or-4 combo limit, rebuilds the inventory from ten saved JSON
 * slots and tries to buy a first combo when none were saved. Buying and loading both go through
 * AddItem, which updates the count label, re-checks fullness through CheckIfCombosSelected and
 * advances the selection with MoveUpTheCombo. BackButton and SaveEssentialData write the slots,
 * and they and StartMatch hand myCombos and comboData to the shared game constants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;

public class ComboSelectionMenuManager : MonoBehaviour
{
    public enum ComboMenuStates
    {
        Default,
        Tutorial
    }
    /// <summary>
    /// Shared by every instance; ComboTutorialManager reads it to decide whether to run its steps,
    /// and sets it back to Default on exit.
    /// </summary>
    public static ComboMenuStates state;

    public enum ComboTutorialStates
    {
        Combos,
        AddCombos,
        Inventory
    }
    public static ComboTutorialStates tutorialStates;

    public GameObject combosTutorialManager;

    /// <summary>
    /// Ten-slot mirror of the saved combo data: one JSON string per ComboData, and empty for unused
    /// slots; allocated in Start.
    /// </summary>
    public string[] savedToJson_String;
    public List<ComboData> comboData = new List<ComboData>(10);
    /// <summary>
    /// Holds one entry per owned copy, so a combo bought or loaded twice appears twice; its Count
    /// is what gets compared with totalCombosAllowed.
    /// </summary>
    public List<int> myCombos = new List<int>();
    /// <summary>
    /// Inventory entries, each named with its combo number so that UpdateExistingItem can find it.
    /// </summary>
    public List<GameObject> inventoryItems = new List<GameObject>();
    public Transform player1;
    public Transform player2;
    private Animator playerAnim;
    private Animator enemyAnim;
    private Vector3 playerPosition;
    private Vector3 playerRotation;
    private Vector3 enemyPosition;
    private Vector3 enemyRotation;
    public Transform cameraObject;
    public int comboNumber;
    /// <summary>
    /// Gap between player and enemy, refreshed every frame in Update and used by MaintainDistance.
    /// </summary>
    public float Distance;

    private GameObject menuPlayer;
    private PlayerInstantiationScript menuPlayerInstantiation;

    private Coroutine playerCR_GetLength;
    private bool attacking;

    private bool animateStart = true;
    public Scrollbar mainCombosScrollBar;

    public GameObject goToUpdate;

    public GameObject startMatchButton;
    public GameObject addToInventoryButton;
    bool combosShown = true;
    bool inventoryShown = true;

    public GameObject combosContainer;
    public List<GameObject> combosList;
    public GameObject selectionSprite;
    public Color colorforSelected;
    private Color defaultColor;

    private GameObject insufficientAmountDialog;
    /// <summary>
    /// Index of the button currently tinted colorforSelected, so the next selection can restore
    /// that button's default colour.
    /// </summary>
    private int lastComboSelected;
    private int resetComboNumber;

    public int totalCombosAllowed;

    public Text comboNameDisplayer;
    public Text inventoryRemainingCombos;

    [Header("Inventory Buttons and Panels")]
    public GameObject combosPanel;
    public GameObject myInventory;
    public GameObject inventoryContainer;
    public GameObject showCombosButton;
    public GameObject showInventoryButton;
    public GameObject priceDisplayer;

    public GameObject[] Locks;
    /// <summary>
    /// One past the highest lock index whose level requirement is met; MoveUpTheCombo scans only
    /// below this bound.
    /// </summary>
    private int totalCombosUnlocked;

    public UnityEvent OnCombosShown;
    public UnityEvent OnCombosHide;

    /// <summary>
    /// Seconds before a full loadout auto-hides the panels; CheckIfCombosSelected resets it to 2
    /// after use, while OnShow and ShowInventory raise it beforehand.
    /// </summary>
    float invokeDelay = 2f;

    /// <summary>
    /// Shared placeholder that RetrieveDataFromJson appends once per filled slot, before the slots
    /// are parsed over it.
    /// </summary>
    ComboData emptyElement = new ComboData();
    string emptyString = string.Empty;
    bool initialisationCall;

    [Header("For Testing Purpose")]
    public string currentComboState;

    public static ComboSelectionMenuManager instance;

    public int levelsUnlocked;
    private void Awake()
    {
        // The first instance becomes the singleton that ComboTutorialManager calls; later
        // instances leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
        string key = "ComboTutorial";
        // The tutorial key is marked unlocked on the first run, so only the very first opening
        // enters Tutorial mode.
        if (PrefabsContainer.instance.gameConstants.isItemUnlocked(key))
        {
            state = ComboMenuStates.Default;
        }
        else
        {
            state = ComboMenuStates.Tutorial;
            PrefabsContainer.instance.gameConstants.unlockItem(key);
        }
    }
    void Start()
    {
        // The argument sets only the capacity; the list starts empty.
        myCombos = new List<int>(PrefabsContainer.instance.gameConstants.TotalAllowedCombos);

        // Each child of combosContainer becomes a combo button indexed by its sibling order, so
        // the abbreviation array needs an entry for every child.
        for (int i = 0; i < combosContainer.transform.childCount; i++)
        {
            combosList.Add(combosContainer.transform.GetChild(i).gameObject);
            combosList[i].transform.GetChild(0).GetComponent<Text>().text = PrefabsContainer.instance.gameConstants.ComboNamesAbreviations[i];
        }
        // All buttons are taken to share the first button's colour, which is restored when the
        // selection moves away.
        defaultColor = combosList[0].GetComponent<Image>().color;

        savedToJson_String = new string[10];

        // The starting transforms are stored so that Reset can put both fighters back after each
        // preview attack.
        playerPosition = player1.position;
        enemyPosition = player2.position;
        playerRotation = player1.eulerAngles;
        enemyRotation = player2.eulerAngles;
        playerAnim = player1.GetComponent<Animator>();
        enemyAnim = player2.GetComponent<Animator>();

        if (MenuManager.subState == MenuManager.SubMenuState.MAIN_MENU)
        {
        }
        else if (MenuManager.subState == MenuManager.SubMenuState.GAME)
        {
            // In-game the preview fighters are hidden, and Attack then only changes the selection.
            player1.gameObject.SetActive(false);
            player2.gameObject.SetActive(false);
        }
        // InitialiseLocks computes levelsUnlocked, which the limit below needs: levelsUnlocked 3
        // gives 3 combos, and 4 or more gives 4.
        InitialiseLocks();
        if (levelsUnlocked < 4)
        {
            // The limit is also written to the shared constants, which MoveUpTheCombo and BuyCombo
            // check.
            totalCombosAllowed = PrefabsContainer.instance.gameConstants.TotalAllowedCombos = 3;
        }
        else
        {
            totalCombosAllowed = PrefabsContainer.instance.gameConstants.TotalAllowedCombos = 4;
        }
        // Loading runs after the limit is set, because AddItem reports and checks against
        // totalCombosAllowed.
        InitialiseComboData();
        // No saved combo was loaded, so comboNumber still holds its field value; at 0 the purchase
        // skips the coin check.
        if (myCombos.Count < 1)
        {
            BuyCombo();
            Debug.Log("Buying our first Combo");
        }
    }
    public void OnShow(float delay)
    {
        // The selection is restored after the caller's delay, and any panel hidden by a full
        // loadout is reopened; invokeDelay ends at 5, so the next full check hides the panels
        // again after five seconds.
        Invoke("MoveToCurrentCombo", delay);
        if (!inventoryShown)
        {
            ShowInventory();
        }
        if (!combosShown)
        {
            ShowCombos();
        }
        invokeDelay = 5f;
    }

    void MoveToCurrentCombo()
    {
        MoveSelectionSpriteTo(combosList[comboNumber]);
    }

    void InitialiseLocks()
    {
        // levelsUnlocked becomes the highest n from 1 to 10 whose "1_Level_n" key is unlocked, or
        // 1 if there is none; for example, levels 1 to 3 unlocked give 3.
        for (int i = 0; i < 10; i++)
        {
            if (PrefabsContainer.instance.gameConstants.isItemUnlocked(1 + "_Level_" + (i + 1)))
            {
                levelsUnlocked = i + 1;
            }
        }
        if (levelsUnlocked <= 0)
            levelsUnlocked = 1;

        // Each lock is parented to the button with the same index, so Locks must not be longer
        // than combosList.
        for (int i = 0; i < Locks.Length; i++)
        {
            Locks[i].transform.parent = combosList[i].transform;
            // The comparison is strict: a combo with a requirement of 2 opens once levelsUnlocked
            // is 3, and at levelsUnlocked 2 it stays locked and reads "Complete Level 2".
            if (PrefabsContainer.instance.gameConstants.CombosUnlock_AtLevel[i] < levelsUnlocked)
            {
                Locks[i].SetActive(false);
                // Ends as one past the last unlocked index, in Locks order.
                totalCombosUnlocked = i + 1;
            }
            else
            {
                Locks[i].transform.GetChild(0).GetComponent<Text>().text = "Complete Level " + PrefabsContainer.instance.gameConstants.CombosUnlock_AtLevel[i];
                Locks[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -45);
                Locks[i].transform.GetComponent<RectTransform>().localScale = Vector3.one;

                combosList[i].GetComponent<Button>().interactable = false;
            }
        }
    }
    void InitialiseComboData()
    {
        // Each filled slot becomes a comboData entry, and each entry is then replayed counts
        // times.
        RetrieveDataFromJson();
        for (int i = 0; i < comboData.Count; i++)
        {
            // Example: an entry with counts 2 first goes through AddItem (label 1); then
            // UpdateExistingItem raises the label to 2 and adds a second myCombos entry, and
            // counts stays at 2 because it is no longer below the label.
            for (int j = 0; j < comboData[i].counts; j++)
            {
                if (myCombos.Contains(comboData[i].comboNumber))
                {
                    // comboNumber is set before each call because AddItem and UpdateExistingItem
                    // work on it, and AddItem's MoveUpTheCombo moves it.
                    comboNumber = comboData[i].comboNumber;
                    UpdateExistingItem();
                }
                else
                {
                    myCombos.Add(comboData[i].comboNumber);
                    comboNumber = comboData[i].comboNumber;
                    // Buttons of owned combos are hidden so they cannot be picked again.
                    combosList[comboNumber].SetActive(false);
                    Debug.Log("Turning off Combonumber : " + comboNumber + "   Name:  " + combosList[comboNumber].name);
                    initialisationCall = true;
                    AddItem();
                    Debug.Log("Added Combo Number: " + comboNumber);
                }
            }
        }
        // With one combo or none owned, DisableRemoveButton disables the remove button after 0.3
        // s.
        if (myCombos.Count <= 1)
        {
            Invoke("DisableRemoveButton", 0.3f);
        }
    }
    public void MoveSelectionSpriteTo(GameObject target)
    {
        // The selection marker is moved under the target button and centred, but left inactive.
        selectionSprite.transform.parent = target.transform;
        selectionSprite.transform.localPosition = Vector3.zero;
        selectionSprite.SetActive(false);
        // The previously highlighted button gets its default colour back before the new one is
        // tinted.
        if (lastComboSelected != comboNumber)
        {
            combosList[lastComboSelected].GetComponent<Image>().color = defaultColor;
            lastComboSelected = comboNumber;
        }
        combosList[comboNumber].GetComponent<Image>().color = colorforSelected;

        comboNameDisplayer.text = PrefabsContainer.instance.gameConstants.ComboNames[comboNumber];
        // The name label scales up from zero with a bounce, then to full size after a 1 s delay;
        // both tweens ignore Time.timeScale, so they still run when it is 0.
        iTween.ScaleFrom(comboNameDisplayer.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(comboNameDisplayer.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));
        // Shows owned copies over the limit, e.g. "2 / 3".
        inventoryRemainingCombos.text = myCombos.Count + " / " + totalCombosAllowed;

        CheckIfCombosSelected();
    }
    public void CheckIfCombosSelected()
    {
        // On a full loadout, buying is hidden, the start button's animator runs, and each panel is
        // scheduled to hide after invokeDelay unless that hide is already pending.
        if (myCombos.Count == totalCombosAllowed)
        {
            addToInventoryButton.SetActive(false);
            priceDisplayer.SetActive(false);

            startMatchButton.GetComponent<Animator>().enabled = true;

            if (inventoryShown && !IsInvoking("HideInventory"))
            {
                Invoke("HideInventory", invokeDelay);
                Debug.Log("Hide Inventory");
            }
            if (combosShown && !IsInvoking("HideCombos"))
            {
                Invoke("HideCombos", invokeDelay);
                Debug.Log("Hide Combos");
            }
            // Later automatic hides go back to the default of two seconds.
            invokeDelay = 2f;
        }
        else
        {
            addToInventoryButton.SetActive(true);
            priceDisplayer.SetActive(true);

            startMatchButton.GetComponent<Animator>().enabled = false;
            // Below the limit the panels stay open, so any pending hide is cancelled; CancelInvoke
            // with no argument drops every pending Invoke on this component, including the delayed
            // selection and remove-button calls.
            if (IsInvoking("HideInventory") || IsInvoking("HideCombos"))
            {
                CancelInvoke();
            }
            if (!inventoryShown)
                ShowInventory();
            if (!combosShown)
                ShowCombos();
        }
    }

    void MoveUpTheCombo()
    {
        // Nothing is selected once the loadout is full.
        if (myCombos.Count >= PrefabsContainer.instance.gameConstants.TotalAllowedCombos)
        {
            return;
        }
        // Example with totalCombosUnlocked 4, owned {0, 2, 3} and comboNumber 2: combo 3 is owned,
        // so this branch is skipped; the forward scan runs to 4, and the check at the end scans
        // back through 3, 2 and 1, selecting 1.
        if (comboNumber + 1 < totalCombosUnlocked
            && PrefabsContainer.instance.gameConstants.CombosUnlock_AtLevel[comboNumber + 1] < levelsUnlocked
            && !myCombos.Contains(comboNumber + 1))
        {
            comboNumber++;
            MoveSelectionSpriteTo(combosList[comboNumber]);
            return;
        }
        // Scans forward past owned combos when a higher unlocked index exists; otherwise it scans
        // backward, stopping at 0 even if 0 is owned.
        if (comboNumber + 1 < totalCombosUnlocked)
        {
            comboNumber++;
            while (comboNumber < totalCombosUnlocked && myCombos.Contains(comboNumber))
            {
                comboNumber++;
            }
        }
        else
        {
            comboNumber--;
            while (comboNumber > 0 && myCombos.Contains(comboNumber))
            {
                comboNumber--;
            }
        }

        // The forward scan ran off the unlocked range, so the search runs backward from the last
        // unlocked combo instead.
        if (comboNumber == totalCombosUnlocked)
        {
            comboNumber--;
            while(comboNumber > 0 && myCombos.Contains(comboNumber))
            {
                comboNumber--;
            }
        }
        MoveSelectionSpriteTo(combosList[comboNumber]);
    }

    void Update()
    {
        currentComboState = state.ToString();
        
        Distance = Vector3.Distance(player1.position, player2.position);

        // Opening animation: each frame moves the scrollbar 10% of the remaining way to 1; once it
        // passes 0.999 the animation stops for good and the selection marker is re-centred.
        if (animateStart && mainCombosScrollBar.value < 0.999f)
        {
            mainCombosScrollBar.value = Mathf.Lerp(mainCombosScrollBar.value, 1f, 0.10f);
        }
        else if (animateStart && mainCombosScrollBar.value > 0.99f)
        {
            animateStart = false;
            selectionSprite.transform.localPosition = Vector3.zero;
        }
    }
    public void HideInventory()
    {
        // The reopen button appears one second after the hide animation is triggered.
        myInventory.GetComponent<Animator>().SetTrigger("Hide");
        Invoke("ShowBtn_Inventory", 1f);
        inventoryShown = false;
    }
    void ShowBtn_Inventory()
    {
        showInventoryButton.SetActive(true);
    }
    public void ShowInventory()
    {
        myInventory.GetComponent<Animator>().SetTrigger("Show");
        showInventoryButton.SetActive(false);
        inventoryShown = true;

        // If the loadout is full, the check below hides the inventory again three seconds after it
        // reopens.
        invokeDelay = 3f;
        CheckIfCombosSelected();
    }
    public void HideCombos()
    {
        combosPanel.GetComponent<Animator>().SetTrigger("Hide");
        Invoke("ShowBtn_Combos", 1f);
        combosShown = false;
    }
    void ShowBtn_Combos()
    {
        showCombosButton.SetActive(true);
        // OnCombosHide fires together with the reopen button, one second after HideCombos.
        OnCombosHide.Invoke();
    }
    public void ShowCombos()
    {
        combosPanel.GetComponent<Animator>().SetTrigger("Show");
        showCombosButton.SetActive(false);
        combosShown = true;
        // OnCombosShown fires one second after the show trigger.
        Invoke("CombosHidden", 1f);
    }

    void CombosHidden()
    {
        OnCombosShown.Invoke();
    }
    public void Attack(int cNumber)
    {
        // During a preview, choosing another combo cuts it short and stores the choice in
        // resetComboNumber; choosing the same combo is ignored.
        if (attacking)
        {
            if (cNumber != comboNumber)
            {
                resetComboNumber = cNumber;
                ForceStopAnimation();
            }
            return;
        }
        // In-game the fighters are hidden, so a choice only moves the selection.
        if (MenuManager.subState == MenuManager.SubMenuState.GAME)
        {
            comboNumber = cNumber;
            MoveSelectionSpriteTo(combosList[comboNumber]);
            return;
        }
        // The previous attack's timer is stopped so its Reset cannot fire during this attack.
        if (playerCR_GetLength != null)
        {
            StopCoroutine(playerCR_GetLength);
        }
        attacking = true;

        comboNumber = cNumber;
        // The player's Animator reads the combo index from AttackNum when Attack_ fires, and
        // Impact sends the same index to the enemy.
        playerAnim.SetFloat("AttackNum", comboNumber);
        playerAnim.SetTrigger("Attack_");

        // MaintainDistance runs before the impact and the timer, placing the player at this
        // combo's attack range.
        MaintainDistance();
        Impact();
        playerCR_GetLength = StartCoroutine(getLengthOfAnimation_Attack());
        MoveSelectionSpriteTo(combosList[comboNumber]);
    }

    void Impact()
    {
        enemyAnim.SetFloat("ImpactNum", comboNumber);
        enemyAnim.SetTrigger("Impact_");
    }
    IEnumerator getLengthOfAnimation_Attack()
    {
        // Waits 0.2 s before reading the current clip on layer 0, so the Attack_ transition has
        // had time to start.
        yield return new WaitForSeconds(0.2f);
        AnimatorClipInfo[] clipInfo = playerAnim.GetCurrentAnimatorClipInfo(0);
        float time = clipInfo[0].clip.length;
        if (state == ComboMenuStates.Tutorial)
        {
            combosTutorialManager.GetComponent<ComboTutorialManager>().PlayingCombo(time);
        }
        // Reset lands about 0.1 s before the clip ends: for a 1.5 s clip, 0.2 + 1.2 = 1.4 s after
        // Attack.
        yield return new WaitForSeconds(time-0.3f);
        Reset();
    }

    /// <summary>
    /// Clearing attacking here is what lets the next Attack start a new preview.
    /// </summary>
    public void Reset()
    {
        player1.position = playerPosition;
        player1.eulerAngles = playerRotation;
        player2.position = enemyPosition;
        player2.eulerAngles = enemyRotation;
        attacking = false;
    }

    void ForceStopAnimation()
    {
        // Stopping the timer keeps its Reset from landing during a later attack.
        if (playerCR_GetLength != null)
        {
            StopCoroutine(playerCR_GetLength);
        }
        playerAnim.SetTrigger("ForceStop");
        enemyAnim.SetTrigger("ForceStop");

        float resetDuration = 0.1f;
        // attacking stays true for these 0.1 s, so further choices also take the force-stop path.
        Invoke("Reset", resetDuration);
    }

    void ResetAttack()
    {
        Attack(resetComboNumber);
    }

    public float distanceToMaintain;
    Vector3 vect;
    public void MaintainDistance()
    {
        // Moves the player along the line to the enemy until the gap equals this combo's distance:
        // with Distance 5 and a target of 2 the player steps 3 units closer, and a target above
        // Distance moves the player away.
        distanceToMaintain = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[comboNumber];
        vect = (player2.position - player1.position);
        vect = vect.normalized;
        vect = vect * (Distance - distanceToMaintain);
        player1.position = player1.position + vect;
    }
    public void BuyCombo()
    {
        // Refuses when the loadout is full or the selected combo is already owned.
        if (myCombos.Count >= PrefabsContainer.instance.gameConstants.TotalAllowedCombos || myCombos.Contains(comboNumber))
        {
            return;
        }
        // The tutorial advances before the coin check, even when the purchase is then refused.
        if (state==ComboMenuStates.Tutorial)
        {
            combosTutorialManager.GetComponent<ComboTutorialManager>().PointInventoryItems();
        }
        int availableCoins = PrefabsContainer.instance.gameConstants.getCoins();
        // Only combo 0 is free; any other combo is refused when the balance is below its price, and
        // the dialog is created once and reused.
        if (availableCoins < PrefabsContainer.instance.gameConstants.CombosPrice && comboNumber > 0)
        {
            // Stores the shortfall so the dialog can show it, as the other purchases do.
            PrefabsContainer.instance.gameConstants.neededCoins = PrefabsContainer.instance.gameConstants.CombosPrice - availableCoins;
            if (insufficientAmountDialog == null)
            {
                insufficientAmountDialog = Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
            }
            return;
        }
        // Combo 0 costs nothing; any other combo deducts CombosPrice and stores the new balance.
        if (comboNumber > 0)
        {
            availableCoins = availableCoins - PrefabsContainer.instance.gameConstants.CombosPrice;
            PrefabsContainer.instance.gameConstants.updateCoins(availableCoins);
        }
        // The bought combo's button is hidden so it cannot be bought twice.
        combosList[comboNumber].SetActive(false);
        
        if (myCombos.Contains(comboNumber))
        {
            UpdateExistingItem();
        }
        else
        {
            myCombos.Add(comboNumber);

            // A new entry starts at one copy and is appended to comboData, so its save slot
            // follows the slots already loaded.
            ComboData newComboData = new ComboData();
            newComboData.counts = 1;
            newComboData.comboNumber = comboNumber;
            newComboData.name = PrefabsContainer.instance.gameConstants.ComboNamesAbreviations[comboNumber];
            comboData.Add(newComboData);

            AddItem();
        }
    }
    void UpdateExistingItem()
    {
        // Requires an item named with comboNumber, which AddItem creates; the copy count is held
        // only in that item's label text.
        goToUpdate = inventoryItems.Find(obj => obj.name == "" + comboNumber);
        
        int current = int.Parse(goToUpdate.GetComponent<InventoryItem>().counts.text) ;

        current++;
        goToUpdate.GetComponent<InventoryItem>().counts.text = "";
        goToUpdate.GetComponent<InventoryItem>().counts.text = "" + current;

        // The extra copy is also recorded in myCombos, so it counts toward the limit.
        myCombos.Add(comboNumber);
        for (int i = 0; i < comboData.Count; i++)
        {
            if (comboData[i].comboNumber == comboNumber)
            {
                // comboData counts rise only while below the label, so replaying saved copies in
                // InitialiseComboData does not count them twice.
                if(comboData[i].counts < current)
                {
                    comboData[i].counts++;
                }
            }
        }
    }
    public void AddItem()
    {
        myInventory.SetActive(true);

        GameObject inventoryItem = Instantiate(PrefabsContainer.instance.InventoryComboItem, inventoryContainer.transform);
        inventoryItem.GetComponent<InventoryItem>().name.text = PrefabsContainer.instance.gameConstants.ComboNamesAbreviations[comboNumber];
        inventoryItem.GetComponent<InventoryItem>().counts.text = "" + 1;
        inventoryItem.GetComponent<InventoryItem>().comboNumber = comboNumber;

        // Reports each added combo as an Analytics custom event whose value is the abbreviation
        // and the number joined by " : ".
        string customCategory = "Combo";
        Dictionary<string, object> customParameters = new Dictionary<string, object>()
        {
            { "Combo Name", inventoryItem.GetComponent<InventoryItem>().name.text + " : " + comboNumber }
        };
        Analytics.CustomEvent(customCategory, customParameters);

        // The count label starts hidden.
        inventoryItem.GetComponent<InventoryItem>().counts.gameObject.SetActive(false);
        inventoryItem.name = "" + comboNumber; //for Searching Purpose 
        inventoryItems.Add(inventoryItem);
        inventoryRemainingCombos.text = myCombos.Count + " / " + totalCombosAllowed;
        // Order matters: fullness is checked before MoveUpTheCombo, which returns early when the
        // loadout is full and otherwise selects the next unowned combo.
        CheckIfCombosSelected();
        MoveUpTheCombo();
        initialisationCall = false;
        // Adding a combo re-enables a remove button that DisableRemoveButton turned off.
        AddedButton();
    }
    public void SaveDataToJson()
    {
        // Slots 0 to Count-1 get the entries in list order and the rest are blanked, so every save
        // overwrites all ten stored slots; entries past the tenth are not written.
        for (int i = 0; i < 10; i++)
        {
            if (i < comboData.Count)
            {
                savedToJson_String[i] = JsonUtility.ToJson(comboData[i]);
                PrefabsContainer.instance.gameConstants.SelectCombo(i, savedToJson_String[i]);
            }
            else
            {
                savedToJson_String[i] = emptyString;
                PrefabsContainer.instance.gameConstants.SelectCombo(i, savedToJson_String[i]);
            }
        }
    }
    public void RetrieveDataFromJson()
    {

        // Counts the non-empty slots and appends one placeholder for each; the first Count slots
        // are then parsed over the placeholders, which matches SaveDataToJson packing filled slots
        // at the front.
        for (int i = 0; i < 10; i++)
        {
            savedToJson_String[i] = PrefabsContainer.instance.gameConstants.GetCombo(i);
            if (savedToJson_String[i] != string.Empty)
            {
                comboData.Add(emptyElement);// to make the list's count equal no.of combos stored
            }
        }
        for (int i = 0; i < comboData.Count; i++)
        {
            comboData[i] = JsonUtility.FromJson<ComboData>(savedToJson_String[i]);
        }
    }
    public void SaveEssentialData()
    {
        SaveDataToJson();
        // Hands the current lists to the shared constants, as BackButton and StartMatch also do.
        PrefabsContainer.instance.gameConstants.SelectedCombos = myCombos;
        PrefabsContainer.instance.gameConstants.MyCombosData = comboData;
    }
    public void BackButton()
    {
        SaveDataToJson();
        PrefabsContainer.instance.gameConstants.SelectedCombos = myCombos;
        PrefabsContainer.instance.gameConstants.MyCombosData = comboData;
        AudioManager.instance.PlaySound("ButtonClick");

        // Leaving from the main menu flags the camera move and spawns the main menu; in-game it
        // restores a normal time scale; otherwise it opens the map menu.
        if (MenuManager.subState == MenuManager.SubMenuState.MAIN_MENU)
        {
            CameraAdjustments.moveCameraFromComboSelectionToMain = true;
            Instantiate(PrefabsContainer.instance.MainMenuPrefab);
        }
        else if (MenuManager.subState == MenuManager.SubMenuState.GAME)
        {
            Time.timeScale = 1f;
        }
        else
        {
            MenuManager.state = MenuManager.MenuState.MAP_MENU;
            Instantiate(PrefabsContainer.instance.mapMenu);
        }
        // The whole root object of this menu is destroyed in every case.
        Destroy(transform.root.gameObject);
    }
    public void StartMatch()
    {
        PrefabsContainer.instance.gameConstants.SelectedCombos = myCombos;
        PrefabsContainer.instance.gameConstants.MyCombosData = comboData;
    }

    public void RemovedCombo()
    {
        // DisableRemoveButton runs 0.1 s later and acts only when at most one combo remains.
        Invoke("DisableRemoveButton", 0.1f);
    }
    Button lastDisabledButton;
    Color colorOfRemoveText;
    void DisableRemoveButton()
    {
        if (myCombos.Count <= 1)
        {
            // The remove button is taken by a fixed child path (child 1 of the container, then its
            // child 1), and its text colour is kept so that AddedButton can restore it.
            lastDisabledButton = inventoryContainer.transform.GetChild(1).GetChild(1).GetComponent<Button>();
            lastDisabledButton.interactable = false;
            colorOfRemoveText = lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color;
            lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color = new Color32(000, 255, 000, 100);
        }
    }
    void AddedButton()
    {
        if (lastDisabledButton != null)
        {
            lastDisabledButton.interactable = true;
            lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color = colorOfRemoveText;
        }
    }
    public void OnPressingScroll()
    {
        // Pressing and releasing the scrollbar only log.
        Debug.Log("OnPressing");
    }
    public void OnRealeasingScroll()
    {
        Debug.Log("OnReleasing");
    }
}
