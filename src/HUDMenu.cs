/*
 * Drives the in-match HUD: name labels, life bars, the pin countdown, the joystick and action
 * buttons, and the enemy substitute buttons. Update copies both fighters' life from the shared
 * game constants into static fields, and a repeating timer draws them onto the bars.
 * StartCountdown begins a pin sequence of delayed calls. It shows a counter, plays three clips a
 * second apart, rings a bell once and finally destroys this HUD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class HUDMenu : MonoBehaviour
{
    [Header("UI Elements")]
    public Image enemyLifeBar;
    public Image playerLifeBar;
    [Space(8)]
    public Image playerComboBar;
    public Image playerComboCircle;
    private Color comboBarColor;
    /// <summary>
    /// Life values last read in Update, on a 0–100 scale, kept for updateFightersLife.
    /// </summary>
    public static float eLife;
    public static float pLife;
    [Space(8)]
    public Text enemyNameLabel;
    public Text playerNameLabel;
    [Space(8)]
    public GameObject joystick;
    [Header("Pin")]
    public bool countPinTime;

    public Text pinCounter;

    private float countTime;

    [Header("Enemy Substitution")]
    public GameObject enemySubstituteButton;
    public GameObject[] enemySubButtons;

    [Header("Text to display at the end")]
    public Text messageText;

    /// <summary>
    /// Points to the most recently awakened or enabled HUD.
    /// </summary>
    public static HUDMenu Share;

    public AudioClip one;
    public AudioClip two;
    public AudioClip three;
    /// <summary>
    /// Makes StopCountdown ring the bell only on its first call for this HUD.
    /// </summary>
    private bool called;

    void Start()
    {
        comboBarColor = playerComboBar.color;

        playerNameLabel.text = PrefabsContainer.instance.gameConstants.getPlayerName();

        enemyNameLabel.text = ControllerScript.getPlayerNameInt(ControllerScript.team2);
        enemyLifeBar.fillAmount = 1;
        playerLifeBar.fillAmount = 1;
    }

    void Awake()
    {
        Share = this;
        // Combo stamina is reset to zero when each HUD awakes, before Start runs.
        PrefabsContainer.instance.gameConstants.playerComboStamina = 0f;
    }

    
    void OnEnable()
    {
        Share = this;
    }

    

    void Update()
    {
        if (!PrefabsContainer.instance.gameConstants.isGameStarted)
            return;


        eLife =PrefabsContainer.instance.gameConstants.enemyLife;
        pLife =  PrefabsContainer.instance.gameConstants.playerLife;
                                                   
        // One repeating refresh of the bars every 0.5 s, started once the game has started.
        if (!IsInvoking("updateFightersLife"))
            InvokeRepeating("updateFightersLife",0.5f,0.5f);

        if (countPinTime)
        {
            pinCounter.gameObject.SetActive(true);
            countTime += Time.deltaTime;
            // The counter shows 1 during the first second, 2 during the next, and so on up to 4
            // before the 4 s limit. StopCountdown, called 3 s into StartPin, normally hides it
            // before then.
            if (countTime <4  )
            {
                pinCounter.text = "" + Mathf.CeilToInt(countTime);
            }
        }
        else
        {
            pinCounter.gameObject.SetActive(false);
            // Resetting here makes the next pin count start again from zero.
            countTime = 0;
        }
    }

    private void changeRefereeSprite()
    {
    }

    public void StartCountdown()
    {
        // The camera tween is enabled only when the main camera carries a CameraScript.
        if (Camera.main.GetComponent<CameraScript>())
        {
            Camera.main.GetComponent<CameraScript>().enableTweenerOnTargets();
        }
        LevelManager.instance.shouldPlayPinAnimation = true;
        LevelManager.instance.stopReferee = true;
        // The pin starts 2 s later, while player input is hidden immediately below.
        Invoke("StartPin", 2f);
        ActionSwipeListener.instance.ActionButtons.SetActive(false);
        joystick.SetActive(false);
    }

    void StartPin()
    {
        // Timeline from this call: clip one plays at 0 s, clip two at 1 s and clip three at 2 s.
        // StopCountdown runs at 3 s, and destroyNow runs 3 s after clip three, at about 5 s.
        countPinTime = true;
        AudioManager.instance.PlaySound("Pin");
        Invoke("StopCountdown",3f);
        Invoke("playClip1", 0f);
        Invoke("playClip2", 1f);
        Invoke("playClip3", 2f);
    }

   
    void playClip1()
    {
        // All three clips share this one AudioSource, so each clip cuts off the previous one.
        GetComponent<AudioSource>().clip = one;

        GetComponent<AudioSource>().Play();
    }
    void playClip2()
    {
        GetComponent<AudioSource>().clip = two;

        GetComponent<AudioSource>().Play();
    }
    void playClip3()
    {
        GetComponent<AudioSource>().clip = three;

        GetComponent<AudioSource>().Play();

        Invoke("destroyNow", 3f);
    }

    void destroyNow()
    {
        // Unity destroys the object at the end of the frame, so the banner check below still runs.
        // The banner is shown only when the match flag is 1 and shouldDisplayAds agrees.
        Destroy(gameObject);

        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            if (AdConstants.shouldDisplayAds())
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
            }
        }
    }

    public void StopCountdown()
    {
        if (!called)
        {
            AudioManager.instance.PlaySound("BellSound");
            called = true;
        }
        
        countPinTime = false;
    }

    public void HideJoystick()
    {
        joystick.SetActive(false);
    }

    public void ShowJoystick()
    {
        // Skips when the joystick reference is unset or already destroyed.
        if (joystick != null)
        {
            joystick.SetActive(true);
        }
    }

    void updateFightersLife()
    {    
        // Life is divided by 100 to get the fill, so 50 life fills half the bar.
        enemyLifeBar.fillAmount = eLife / 100f;
        playerLifeBar.fillAmount = pLife / 100f;
    }

    /// <summary>
    /// Flashes the given bar off for 0.3 s and back on, repeating until that bar's fill exceeds
    /// 0.7. The loop only ends for the two life bars.
    /// </summary>
    IEnumerator blinkBar(GameObject go)
    {
        while (true)
        {
            go.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            go.SetActive(true);

            if (enemyLifeBar.fillAmount > 0.7 && go == enemyLifeBar.gameObject)
                break;

            if (playerLifeBar.fillAmount > 0.7 && go == playerLifeBar.gameObject)
                break;
        }
    }

    public void ComboSelectionMenu()
    {
        Instantiate(PrefabsContainer.instance.ComboSelectionMenu);
        MenuManager.state = MenuManager.MenuState.COMBO_SELECTION;
        MenuManager.subState = MenuManager.SubMenuState.GAME;
        // The combo menu opens with game time paused at timeScale 0, and it stays paused until
        // something restores the time scale.
        Time.timeScale = 0;
    }

    void InitialiseEnemySubs()
    {
        // enemySubButtons needs at least TotalPlayers entries. On each button, child 0 holds the
        // avatar image and child 1's first child holds the life fill.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            enemySubButtons[i].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i)];
            enemySubButtons[i].transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount = PrefabsContainer.instance.gameConstants.Enemies_Life[i] / 100f;
        }
    }
    public void UpdateEnemySubs()
    {
        // Enemy_SelectedSubstitute and Enemy_CurrentActive are 1-based, hence the -1. The selected
        // substitute's button takes the avatar and life of the enemy that is currently active.
        enemySubButtons[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute-1].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1)];
        // The fill is on child 0 of child 1, as InitialiseEnemySubs sets it.
        enemySubButtons[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute-1].transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount = PrefabsContainer.instance.gameConstants.Enemies_Life[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1] / 100f;
    }

    public void ChangeCamera()
    {
        if (CameraScript.instance)
        {
            CameraScript.instance.ChangeCamera();
        }
    }
}
