/*
 * Runs enemy substitution in a match using LevelManager's Enemy_Substitutes array and the 1-based
 * Enemy_SelectedSubstitute and Enemy_CurrentActive indices in GameConstants. SetPositionForSub
 * resolves the chosen substitute into subTo and moves enemySubPositioner to that slot's outgoing
 * spot. SetPositionForIncoming reuses subTo, so it must run after SetPositionForSub.
 * SubstitutePlayer passes the chosen substitute's name and transform to the active enemy and shows
 * the others again. substitutionHandler cycles the five own players and resets the enemy's life.
 */
using UnityEngine;
using System.Collections.Generic;
public class SubstituteEnemyManager : MonoBehaviour {

	/// <summary>
	/// Overwritten on every Awake, so the last manager to wake is the one reached.
	/// </summary>
	public static SubstituteEnemyManager instance;
	public Animator[] substituteAnim;
	
	/// <summary>
	/// substitutionHandler reads all five slots, so every slot must be filled.
	/// </summary>
	public GameObject[] ownPlayers = new GameObject[5]; //CONSTANT PLAYERS. [DO NOT CHANGE]
	public GameObject enemySubPositioner;
	GameObject subTo;

	/// <summary>
	/// Entries 0 to 4 correspond to substitutes named P1 to P5.
	/// </summary>
	public List<SubstitutePositions> substitutePositions = new List<SubstitutePositions>();

	void Awake()
	{
		instance = this;
	}
	void Start () 
	{

	}

	/// <summary>
	/// Holds local positions for one substitute slot: where the positioner stands for incoming and
	/// for outgoing, plus the rotation applied with outgoing.
	/// </summary>
	[System.Serializable]
	public class SubstitutePositions
	{
		public Vector3 incoming;
		public Vector3 outgoing;
		public Vector3 outgoingRotation;
	}


	

	/// <summary>
	/// Does nothing in tutorial mode. Otherwise it collects one Animator per substitute, up to
	/// TotalPlayers, and turns on each one's taunt flag.
	/// </summary>
	void setAnimator()
	{
		if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
		{
			return;
		}
		if(LevelManager.instance.Enemy_Substitutes!=null)
		{
			substituteAnim  = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];
			for (int subNum =0; subNum < PrefabsContainer.instance.gameConstants.TotalPlayers;subNum++)
			{
				substituteAnim [subNum] = LevelManager.instance.Enemy_Substitutes[subNum].GetComponent<Animator>();
				substituteAnim[subNum].SetBool ("taunt", true);
			}
		}
	}

	/// <summary>
	/// Enemy_SelectedSubstitute is 1-based, so a value of 2 gives Enemy_Substitutes[1], which is
	/// kept in subTo for SetPositionForIncoming. The name P1 to P5 picks the matching
	/// substitutePositions entry. Any other name leaves the positioner where it was.
	/// </summary>
	public void SetPositionForSub () {

		subTo=LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute-1];
		switch (subTo.name) {
		
			case "P1" :
			enemySubPositioner.transform.localPosition = substitutePositions[0].outgoing;
			enemySubPositioner.transform.localEulerAngles =  substitutePositions[0].outgoingRotation;
			break;
		
			case "P2" :
			enemySubPositioner.transform.localPosition = substitutePositions[1].outgoing;
				enemySubPositioner.transform.localEulerAngles =  substitutePositions[1].outgoingRotation;
			break;
		
			case "P3" :

			enemySubPositioner.transform.localPosition = substitutePositions[2].outgoing;
				enemySubPositioner.transform.localEulerAngles =  substitutePositions[2].outgoingRotation;
			break;
		
			case "P4" :
			
			enemySubPositioner.transform.localPosition = substitutePositions[3].outgoing;
				enemySubPositioner.transform.localEulerAngles =  substitutePositions[3].outgoingRotation;
			break;
		
			case "P5" :

			enemySubPositioner.transform.localPosition = substitutePositions[4].outgoing;
				enemySubPositioner.transform.localEulerAngles =  substitutePositions[4].outgoingRotation;
			break;	
		}

	}
	//------------------------------4. For Substitute who will play/is playing------------------
	
	public void SetPositionForIncoming () {
		// Only the position changes here, so the rotation set by SetPositionForSub remains.
		switch (subTo.name) {
			case "P1" :
			enemySubPositioner.transform.localPosition = substitutePositions[0].incoming;
			break;
				
			case "P2" :

			enemySubPositioner.transform.localPosition = substitutePositions[1].incoming;
			break;
				
			case "P3" :

			enemySubPositioner.transform.localPosition = substitutePositions[2].incoming;
			break;
				
			case "P4" :

			enemySubPositioner.transform.localPosition = substitutePositions[3].incoming;
			break;
				
			case "P5" :

			enemySubPositioner.transform.localPosition = substitutePositions[4].incoming;
			break;	
		}

	}
	
	//------------------------------5. Substitute Player------------------**************************
	public void SubstitutePlayer()
	{
		// The active enemy takes the chosen substitute's name, which affects later name-based
		// switches.
		LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1].name=LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute-1].name;
		
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
		{
			
			// The chosen substitute is hidden, and the active enemy takes over its local position,
			// rotation and scale, standing in its place.
			if(i==PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute-1)
			{
				LevelManager.instance.Enemy_Substitutes[i].SetActive(false);
				
				LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1].transform.localPosition = LevelManager.instance.Enemy_Substitutes[i].transform.localPosition;
				LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1].transform.localEulerAngles = LevelManager.instance.Enemy_Substitutes[i].transform.localEulerAngles;
                LevelManager.instance.Enemy_Substitutes[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive-1].transform.localScale = LevelManager.instance.Enemy_Substitutes[i].transform.localScale;
			}
			else
			{
				// In a rumble game, only indices up to TotalKilledInRumble are shown again. For
				// example, with 2 killed, indices 0, 1 and 2 other than the chosen one are
				// activated, and later ones keep their current state.
				if(PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
				{
					if(i <= PrefabsContainer.instance.gameConstants.TotalKilledInRumble)
					{    LevelManager.instance.Enemy_Substitutes[i].SetActive(true);
					}
				}
				else{
					LevelManager.instance.Enemy_Substitutes[i].SetActive(true);
				}
				
			}
		}
	}
	//********************************** For Substitute from Character Select Screen ***

	public void substitutionHandler()
	{
		// Activates the player after the first active one found, wrapping from the fifth back to
		// the first. For example, if slot 1 is active, only slot 2 ends up active. When none of
		// the five is active, nothing changes.
		if(ownPlayers[0].activeInHierarchy){
			ownPlayers[0].SetActive (false);
			ownPlayers[1].SetActive (true);
			ownPlayers[2].SetActive (false);
			ownPlayers[3].SetActive (false);
			ownPlayers[4].SetActive (false);
		} else if(ownPlayers[1].activeInHierarchy){
			ownPlayers[0].SetActive (false);
			ownPlayers[1].SetActive (false);
			ownPlayers[2].SetActive (true);
			ownPlayers[3].SetActive (false);
			ownPlayers[4].SetActive (false);
		} else if(ownPlayers[2].activeInHierarchy){
			ownPlayers[0].SetActive (false);
			ownPlayers[1].SetActive (false);
			ownPlayers[2].SetActive (false);
			ownPlayers[3].SetActive (true);
			ownPlayers[4].SetActive (false);
		} else if(ownPlayers[3].activeInHierarchy){
			ownPlayers[0].SetActive (false);
			ownPlayers[1].SetActive (false);
			ownPlayers[2].SetActive (false);
			ownPlayers[3].SetActive (false);
			ownPlayers[4].SetActive (true);
		}else if(ownPlayers[4].activeInHierarchy){
			ownPlayers[0].SetActive (true);
			ownPlayers[1].SetActive (false);
			ownPlayers[2].SetActive (false);
			ownPlayers[3].SetActive (false);
			ownPlayers[4].SetActive (false);
		} 

		// When enemyTotalSubstitute is a whole multiple of TotalPlayers, including zero, the enemy
		// gets subEnemyLife; otherwise it gets priEnemyLife. With 5 players, 0 or 5 substitutions
		// give subEnemyLife and 3 gives priEnemyLife. A TotalPlayers of 0 throws a division error.
		if(PrefabsContainer.instance.gameConstants.enemyTotalSubstitute % PrefabsContainer.instance.gameConstants.TotalPlayers == 0)
		{
			PrefabsContainer.instance.gameConstants.enemyLife = PrefabsContainer.instance.gameConstants.subEnemyLife;

		}
		else
		{
			PrefabsContainer.instance.gameConstants.enemyLife = PrefabsContainer.instance.gameConstants.priEnemyLife;
		}
	}
	
}
