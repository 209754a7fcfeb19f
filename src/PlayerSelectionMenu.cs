/*
 * Drives a two-row fighter picker. Each row has six slots that map to fighter indices through
 * primPlayers (even) and secPlayers (odd). Start reloads each row's saved choice, turns it back
 * into a slot and shows it. Selecting a slot moves that row's camera to the fighter's model and
 * fills the strength and stamina bars. An unlocked fighter is saved as the choice, and a locked
 * one shows a buy button. Buying or the in-app unlock changes the locks in gameConstants and then
 * calls CheckForLockedPlayers to refresh the lock icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerSelectionMenu : MonoBehaviour 
{
	/// <summary>
	/// Players3D, the strength and stamina tables and the price table are indexed by fighter index.
	/// The slot lists (players, locks, price texts) are indexed by slot 0–5.
	/// </summary>
	[SerializeField]
	private List<Sprite> playerAvatars;

	#region 3D Player Settings
	[SerializeField]
	[Header("3D Player Essentials")]
	private List<GameObject> Players3D;

	[SerializeField]
	private GameObject		primaryCam, secondaryCam;

	Vector3 camPos_Primary, camPos_Secondary;

	#endregion

	#region Primary Player Setting
	[SerializeField]
	[Header("Primary Players")]
	[Space(10)]
	private List<GameObject>  primaryPlayers;

	[SerializeField]
	private List<GameObject>  primaryLocks;

	[SerializeField]
	private List<Text>        primaryPriceText;

	[SerializeField]
	[Space(5)]
	private GameObject primaryBuyButton;
	[SerializeField]
	private GameObject primarySelectedSprite;

	[SerializeField]
	[Space(5)]
	private Image primaryStrengthFlow, primaryStaminaFlow;
	[SerializeField]
	private Text primaryStrengthText, primaryStaminaText;

	int primaryPlayerIndex;

	/// <summary>
	/// Slot i of the primary row shows fighter primPlayers[i], so slot 2 is fighter 4.
	/// BuyPlayerPrimary inverts this as index / 2.
	/// </summary>
	static int[] primPlayers = { 0, 2, 4, 6, 8, 10 };
	#endregion

	#region Secondary Player Setting
	[SerializeField]
	[Space(10)]
	[Header("Secondary Players")]
	private List<GameObject>  secondaryPlayers;

	[SerializeField]
	private List<GameObject>  secondaryLocks;

	[SerializeField]
	private List<Text>		  secondaryPriceText;

	[SerializeField]
	[Space(5)]
	private GameObject secondaryBuyButton;
	[SerializeField]
	private GameObject secondarySelectedSprite;

	[SerializeField]
	[Space(5)]
	private Image secondaryStrengthFlow, secondaryStaminaFlow;
	[SerializeField]
	private Text secondaryStrengthText, secondaryStaminaText;

	int secondaryPlayerIndex;

	/// <summary>
	/// Slot i of the secondary row shows fighter secPlayers[i], so slot 2 is fighter 5.
	/// BuySecondary inverts this as (index - 1) / 2.
	/// </summary>
	static int[] secPlayers = { 1, 3, 5, 7, 9, 11 };
	#endregion

	#region OtherButtons
	[Header("Other Buttons")]
	[SerializeField]
	[Space(5)]
	private GameObject unlockAllButton;

	[SerializeField]
	private GameObject nextButton;

	#endregion
	int prevPrimary = 0, prevSecondary = 0;

	void Start()
	{
		// Fighters 0–3 are unlocked on every start, which frees the first two slots of each row (0
		// and 2 primary, 1 and 3 secondary).
		for (int i = 0; i < 4; i++)
			PrefabsContainer.instance.gameConstants.UnlockPlayer (i);

		primaryPlayerIndex = PrefabsContainer.instance.gameConstants.GetSelectedPlayer (0);
		secondaryPlayerIndex = PrefabsContainer.instance.gameConstants.GetSelectedPlayer (1);

		// PrimaryPlayer and SecondaryPlayer take a slot number, not a fighter index, so the stored
		// value (fighter index plus one) is turned back into its slot: stored 3 is fighter 2, slot 1.
		PrimaryPlayer ((primaryPlayerIndex - 1) / 2);
		// The secondary saved value is also the fighter index plus one. Stored 4 is fighter 3, and
		// (4 - 2) / 2 gives slot 1.
		SecondaryPlayer ((secondaryPlayerIndex - 2) / 2);
		CheckForLockedPlayers ();
	}

	public void CheckForLockedPlayers()
	{
		// Every one of the twelve fighters is checked, both rows together. Each lock icon follows
		// its fighter's unlocked state, and lockCount totals the locked ones across both rows.
		bool unlockAll = false;
		int lockCount = 0;

		int allPlayers = 8;

		int lastBuyablePrimaryPlayer = 1;

		#region Primary Management
		for (int i = 0; i < 6; i++)
		{
			int _primaryPlayerIndex = primPlayers [i];
			if (!PrefabsContainer.instance.gameConstants.IsPlayerUnlocked (_primaryPlayerIndex)) 
			{
				primaryLocks [i].SetActive (true);
				lockCount++;
				lastBuyablePrimaryPlayer += 2;
			}
			else 
			{
				primaryLocks [i].SetActive (false);
			}
		}
		#endregion

		#region secondary Management
		int lastBuyableSecondaryPlayer = 1;
		for (int j = 0; j < 6; j++)
		{
			int _secondaryPlayerIndex = secPlayers [j];

			if (!PrefabsContainer.instance.gameConstants.IsPlayerUnlocked (_secondaryPlayerIndex)) 
			{
				secondaryLocks [j].SetActive (true);
				lockCount++;
				lastBuyableSecondaryPlayer += 2;
			}
			else 
			{
				secondaryLocks [j].SetActive (false);
			}
		}
		#endregion

		// The unlock-all button is shown while at most 8 of the 12 fighters are locked. It is
		// hidden once 9 or more are locked.
		unlockAll = lockCount <= allPlayers;
		unlockAllButton.SetActive (unlockAll);
	}

	#region Primary Player Functions
	public void PrimaryPlayer(int p)
	{
		primaryPlayerIndex = primPlayers [p];
		// Only the x position follows the chosen model, while height 1.26 and depth 5 stay fixed.
		// The row's camera therefore slides sideways to the fighter.
		camPos_Primary.Set (Players3D [primaryPlayerIndex].transform.position.x, 1.26f, 5f);
		primaryCam.transform.position = camPos_Primary;

		ShowSkills_Primary (primaryPlayerIndex);

		if (!PrefabsContainer.instance.gameConstants.IsPlayerUnlocked (primaryPlayerIndex)) {
			primaryBuyButton.SetActive (true);
		} else {
			primaryBuyButton.SetActive (false);
			// The choice is saved only for an unlocked fighter, and it is stored as the fighter
			// index plus one. Start depends on that offset when it recovers the slot.
			PrefabsContainer.instance.gameConstants.SetSelectedPlayer (0, primaryPlayerIndex + 1);

			// The selection marker is reparented under the chosen slot and centred, so it moves
			// only when an unlocked fighter is picked.
			primarySelectedSprite.transform.SetParent (primaryPlayers [p].transform);
			primarySelectedSprite.transform.localPosition = Vector3.zero;
		}
	}

	public void BuyPlayerPrimary()
	{
		bool buy = false;

		buy = Buy (primaryPlayerIndex);

		if (buy) {
			primaryBuyButton.SetActive (false);
			// This passes the fighter index back as a slot: fighter 4 / 2 gives slot 2.
			// Re-selecting now saves the fighter and places the marker, since it is unlocked.
			PrimaryPlayer (primaryPlayerIndex / 2);
			CheckForLockedPlayers ();
		}
	}

	public void ShowSkills_Primary(int p)
	{
		// Skill values are read as percentages, so 75 fills three quarters of the bar.
		primaryStrengthFlow.fillAmount = PrefabsContainer.instance.gameConstants.Player_StrengthValues[p] / 100f;
		primaryStaminaFlow.fillAmount = PrefabsContainer.instance.gameConstants.Player_StaminaValues[p] / 100f;

		primaryStrengthText.text = string.Empty + PrefabsContainer.instance.gameConstants.Player_StrengthValues[p] + " %";
		primaryStaminaText.text = string.Empty + PrefabsContainer.instance.gameConstants.Player_StaminaValues[p] + " %";
	}

	#endregion

	#region Secondary Player Functions
	public void SecondaryPlayer(int p)
	{
		secondaryPlayerIndex = secPlayers [p];

		camPos_Secondary.Set (Players3D [secondaryPlayerIndex].transform.position.x, 1.26f, 5f);
		secondaryCam.transform.position = camPos_Secondary;

		ShowSkills_Secondary (secondaryPlayerIndex);

		if (!PrefabsContainer.instance.gameConstants.IsPlayerUnlocked (secondaryPlayerIndex)) {
			secondaryBuyButton.SetActive (true);
		} else {
			secondaryBuyButton.SetActive (false);
			PrefabsContainer.instance.gameConstants.SetSelectedPlayer (1, secondaryPlayerIndex + 1);

			secondarySelectedSprite.transform.SetParent (secondaryPlayers [p].transform);
			secondarySelectedSprite.transform.localPosition = Vector3.zero;
		}
	}

	public void BuySecondary()
	{
		bool buy = false;

		buy = Buy (secondaryPlayerIndex);

		if (buy) {
			secondaryBuyButton.SetActive (false);
			// This converts the odd fighter index back to a slot: (5 - 1) / 2 gives slot 2.
			SecondaryPlayer ((secondaryPlayerIndex - 1) / 2);
			CheckForLockedPlayers ();
		}
	}

	public void ShowSkills_Secondary(int p)
	{
		secondaryStrengthFlow.fillAmount = PrefabsContainer.instance.gameConstants.Player_StrengthValues[p] / 100f;
		secondaryStaminaFlow.fillAmount = PrefabsContainer.instance.gameConstants.Player_StaminaValues[p] / 100f;

		secondaryStrengthText.text = string.Empty + PrefabsContainer.instance.gameConstants.Player_StrengthValues[p] + " %";
		secondaryStaminaText.text = string.Empty + PrefabsContainer.instance.gameConstants.Player_StaminaValues[p] + " %";
	}
	#endregion

	bool Buy(int p)
	{
		Debug.LogError ("coins "+PrefabsContainer.instance.gameConstants.getCoins());
		Debug.LogError ("price of p: " + p + " is " + PrefabsContainer.instance.gameConstants.PlayerPrice [p]);

		// With 300 coins and a price of 500, the purchase fails and neededCoins is set to 200 for
		// the insufficient-funds dialog. With 600 coins, the balance drops to 100 and the fighter
		// is unlocked.
		if (PrefabsContainer.instance.gameConstants.getCoins () >= PrefabsContainer.instance.gameConstants.PlayerPrice [p]) 
		{
			int myCoins = PrefabsContainer.instance.gameConstants.getCoins ();
			int decrementCoins = PrefabsContainer.instance.gameConstants.PlayerPrice [p];
			myCoins -= decrementCoins;

			PrefabsContainer.instance.gameConstants.updateCoins (myCoins);
			PrefabsContainer.instance.gameConstants.UnlockPlayer (p);

			Debug.LogError ("going to unlock "+p);

			return true;
		}

		PrefabsContainer.instance.gameConstants.neededCoins = PrefabsContainer.instance.gameConstants.PlayerPrice [p] - PrefabsContainer.instance.gameConstants.getCoins (); 
		Instantiate (PrefabsContainer.instance.InsufficientAmountDialogue);

		return false;
	}

	public void IAP_UnlockAllCharacters()
	{
		// The second non-consumable product is bought. On success, the purchaser calls back
		// UnlockAllCharacter_Successful.
		Purchaser.Instance.BuyProductID (Purchaser.Instance.InAppIds_NonConsumable [1], UnlockAllCharacter_Successful);
	}

	public void UnlockAllCharacter_Successful()
	{
		// All twelve fighter indices are unlocked, and the lock icons and unlock-all button are
		// then refreshed.
		for (int i = 0; i < 12; i++)
			PrefabsContainer.instance.gameConstants.UnlockPlayer (i);
		CheckForLockedPlayers ();
	}
}
