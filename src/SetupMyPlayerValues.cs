/*
 * Fills the player profile panel from the shared game constants: name, strength bars and values,
 * gym stats and win percentage. OnShow and LoadGymValues both reload the gym values first and
 * compute the same win rate. The two buttons set the menu substate, open another menu and destroy
 * this menu's whole hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupMyPlayerValues : MonoBehaviour
{
    public Text playerName;
    public Text enemyName;
    public Image playerStrengthFill;
    public Image enemyStrenthFill;
	public Text PlayerStaminaVal;
	public Text PlayerDefenceVal;
	public Text PlayerStrengthVal;
    public Text enemyStrengthVal;
    public Text percentageSliderLabel;

    public Slider progressSlider;

    float winPercentage;

    public static SetupMyPlayerValues share;

	// Use this for initialization
	void Start ()
    {
        
    }
	
    public void OnShow()
    {
        // share keeps the first panel that was shown; later panels do not replace it.
        if (share == null)
        {
            share = this;
        }

        PrefabsContainer.instance.gameConstants.LoadAllGymValues();
        if (playerName != null)
        {
            playerName.text = "" + PrefabsContainer.instance.gameConstants.getPlayerName();
        }
        // Strength is treated as 0–100, so a strength of 75 fills three quarters of the bar.
        playerStrengthFill.fillAmount = PrefabsContainer.instance.gameConstants.PLAYER_STRENGTH_VALUE / 100f;
        enemyStrenthFill.fillAmount = PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE / 100f;

        // The f0 format rounds to a whole number, so 72.6 shows as 73.
        PlayerStrengthVal.text = "" + PrefabsContainer.instance.gameConstants.PLAYER_STRENGTH_VALUE.ToString("f0");
        enemyStrengthVal.text = "" + PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE.ToString("f0");

        float matchesWon = PrefabsContainer.instance.gameConstants.totalNumberOfMatchesWon();

        float matchesPlayed = PrefabsContainer.instance.gameConstants.totalNumberOfMatchesPlayed();
        // With no matches played the rate is set to 0, which avoids dividing by zero. The counts
        // are floats, so 3 won out of 4 played gives 75 rather than integer 0.
        if (matchesPlayed <= 0)
        {
            winPercentage = 0;
        }
        else
        {
            winPercentage = (matchesWon / matchesPlayed) * 100;
        }
        // The slider takes the rate as a fraction, for example 0.75 for 75%.
        progressSlider.value = (winPercentage / 100f);
        percentageSliderLabel.text = winPercentage.ToString("f0") + "%";

    }
    void Update ()
    {
    }
    public void LoadGymValues()
    {
        PrefabsContainer.instance.gameConstants.LoadAllGymValues();
        // These stats are written unformatted, unlike OnShow's rounded strength text.
        PlayerStaminaVal.text = "" + PrefabsContainer.instance.gameConstants.PLAYER_STAMINA_VALUE;
        PlayerDefenceVal.text = "" + PrefabsContainer.instance.gameConstants.PLAYER_DEFENCE_VALUE;
        PlayerStrengthVal.text = "" + PrefabsContainer.instance.gameConstants.PLAYER_STRENGTH_VALUE;


        float matchesWon = PrefabsContainer.instance.gameConstants.totalNumberOfMatchesWon();

        float matchesPlayed = PrefabsContainer.instance.gameConstants.totalNumberOfMatchesPlayed();
        if (matchesPlayed <= 0)
        {
            winPercentage = 0;
            progressSlider.value = (winPercentage / 100f);
            percentageSliderLabel.text = winPercentage.ToString("f0") + "%";
        }
        else
        {
            winPercentage = (matchesWon / matchesPlayed) * 100;
            percentageSliderLabel.text = winPercentage.ToString("f0") + "%";
            progressSlider.value = (winPercentage / 100f);
        }

    }

    public void playerGymButton()
    {
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		ManagerConstants.managerAdvice = "you can replace tired player with fresh wrestler";
		Instantiate(PrefabsContainer.instance.PlayerLineUpMenu);
		// The next menu is created first, then the root of this panel is destroyed along with
		// everything under it.
		Destroy(transform.root.gameObject);
    }

	public void editPlayerButton(){
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		Instantiate (PrefabsContainer.instance.PlayerSelectionMenuPrefab);
		Destroy(transform.root.gameObject);
	}


}
