/*
 * Spawns wrestler prefabs in Awake, choosing what to spawn by this object's tag. MyPlayer spawns
 * every team slot and keeps only the first active. EntrancePlayer spawns up to two entrants on the
 * vehicle for the current entrance mode. SubstitutePlayer spawns substitutes and hides the first,
 * and any other tag spawns menu figures. Each slot's selected wrestler number is a one-based index
 * into Wrestlers, and each spawned object is appended to Players in slot order.
 */
using System;
using UnityEngine;

using System.Collections.Generic;

public class PlayerInstantiationScript : MonoBehaviour

{
	/// <summary>
	/// Each instance's Awake overwrites this, so with several spawners it points at the last one
	/// woken.
	/// </summary>
	public static PlayerInstantiationScript Share = null;
	/// <summary>
	/// Names for substitute objects by slot; a slot index of 5 or more is out of range.
	/// </summary>
	private string[] SubPlayers_Names = new string[] { "P1", "P2", "P3", "P4", "P5" };
	public GameObject Car;
	public GameObject Bike;
	public GameObject Skateboard;
	public Animator[] anim;
	/// <summary>
	/// Local position, rotation and scale per slot, indexed by slot number; it needs an entry for
	/// every slot spawned.
	/// </summary>
	public List<PlayersTransform> myPlayers_Transfrom = new List<PlayersTransform>();
	public List<GameObject> Players = new List<GameObject>();

	[System.Serializable]
	public class PlayersTransform
	{
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}

	/// <summary>
	/// World position and Euler rotation per slot, read by setPlayerForLineUp.
	/// </summary>
	public List<PlayersLineUpMenuTransform> myPlayersPlayersLineUpMenu_Transfrom = new List<PlayersLineUpMenuTransform>();

	[System.Serializable]
	public class PlayersLineUpMenuTransform
	{
		public Vector3 position;
		public Vector3 rotation;
	}
	private int selectedPlayer;
	private GameObject go;
	/// <summary>
	/// Zero-based prefab index of the last wrestler spawned through InstantiateMyPlayers.
	/// </summary>
	public static int selectedfirst;
	public CameraRotate camerarotate;
	public CameraAdjustments cameraadjustment;

	int maxindex = 1;

	void Awake ()
	{
		Share = this;
		// Sized to the team so each entrant's Animator can be stored at its slot.
		anim = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];

		if (PrefabsContainer.instance.gameConstants.TotalPlayers > 2)
			maxindex = 2;
		else
			maxindex = 1;
		if (this.gameObject.tag == "MyPlayer") {
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
				InstantiateMyPlayers (myPlayers_Transfrom [i], PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i), i);

			}
			// Starts at 1, so only slot 0 stays active.
			for (int i = 1; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
				Players [i].SetActive (false);
			}
		} 
		else if (this.gameObject.tag == "EntrancePlayer") {
			// Only the spawner whose parent is named after the current entrance mode spawns; for
			// example, a parent named Car when entranceMode is Car.
			if (transform.parent.name != PrefabsContainer.instance.gameConstants.entranceMode.ToString())
				return;

			int entrantCount = 0;
			if (PrefabsContainer.instance.gameConstants.TotalPlayers >= 2)//to make sure for single player game, there is going to be only 1 entrance player.
				entrantCount = 2;
			else
				entrantCount = 1;
			
			Debug.Log ("instantiating players... indexer " + entrantCount);
			for (int i = 0; i < entrantCount; i++) {
				InstantiateEntrancePlayers (myPlayers_Transfrom [i], PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i), i);
				
			}
		}
		    else if (this.gameObject.tag == "SubstitutePlayer")
		    {
			        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
				            InstantiateSecondaryPlayers (myPlayers_Transfrom [i], PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i), i);
				        }
			// Only the substitute for slot 0 is hidden.
			Players [0].SetActive (false);
			    }
		else {
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
			{
				InstantiateMenuPlayers (myPlayers_Transfrom [i], PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i));
			}
		}

	}

	public void InstantiateMyPlayers (PlayersTransform tPlayer, int player, int playerNumber)
	{
		// Wrestler numbers are one-based: wrestler 3 gives selectedfirst 2 and prefab
		// Wrestlers[2].
		selectedfirst = player - 1;
	
		selectedPlayer = player;
		go = Instantiate (PrefabsContainer.instance.Wrestlers [selectedPlayer - 1]);
		go.transform.parent = transform;
		go.transform.localPosition = tPlayer.position;
		go.transform.localEulerAngles = tPlayer.rotation;
		go.transform.localScale = tPlayer.scale;
		BoneScript.AttachBonesToPlayer (go.transform);
		Players.Add (go);

		// This assigns the same list object, so later additions to Players also show up in
		// LevelManager and GameConstants.
		if (this.gameObject.tag != "EntrancePlayer") {

			if (LevelManager.instance != null) {
				LevelManager.instance.Players = Players;
			}
			PrefabsContainer.instance.gameConstants.Players = Players;
		}
	}

	public void InstantiateEntrancePlayers (PlayersTransform tPlayer, int player, int playerNumber)
	{
		selectedPlayer = player;

		go = Instantiate (PrefabsContainer.instance.Wrestlers [selectedPlayer - 1]);
		anim [playerNumber] = go.GetComponent<Animator> ();
		// Swaps in the entrance controller from Resources; if the asset is missing, the as cast
		// gives null.
		anim [playerNumber].runtimeAnimatorController = Resources.Load ("EntranceController") as RuntimeAnimatorController;
		GameObject parent = null;
		// Chooses the object that carries the entrant; Dance and any unlisted mode keep it under
		// this spawner.
		switch (PrefabsContainer.instance.gameConstants.entranceMode) {
			case GameConstants.EntranceModes.Dance:
				parent = this.gameObject;
				break;
			case GameConstants.EntranceModes.Bike:
				parent = Bike;
				break;
			case GameConstants.EntranceModes.Car:
				parent = Car;
				break;
			case GameConstants.EntranceModes.Skateboard:
				parent = Skateboard;
				break;
			default:
				parent = this.gameObject;
				break;
		}

		go.transform.parent = parent.transform;


		go.transform.localPosition = tPlayer.position;
		go.transform.localEulerAngles = tPlayer.rotation;
		go.transform.localScale = tPlayer.scale;
		Players.Add (go);
	}


	public void InstantiateMenuPlayers (PlayersTransform tPlayer, int player)
	{
		selectedPlayer = player;
		go = Instantiate (PrefabsContainer.instance.Wrestlers [selectedPlayer - 1]);
		go.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("MenuAnimationController") as RuntimeAnimatorController;
		go.transform.parent = transform;
		go.transform.localPosition = tPlayer.position;
		go.transform.localEulerAngles = tPlayer.rotation;
		go.transform.localScale = tPlayer.scale;
		Players.Add (go);
		// In a belt match with the player as champion, a belt from beltPrefabs[2] is parented to
		// the figure's right shoulder bone.
		if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH)
		{
			if (PrefabsContainer.instance.gameConstants.IsPlayerChampion ())
			{
				GameObject belt = Instantiate(PrefabsContainer.instance.beltPrefabs[2], go.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.RightShoulder));
				// The negative x scale mirrors the belt.
				belt.transform.localScale = new Vector3(-1, 1, 1);
				// Wrestlers 10 and 6 get their own belt offset and zero rotation; all others keep
				// the prefab's local placement.
				if(player == 10 || player == 6)
				{
					Vector3 position = Vector3.zero;
					position.Set(-0.081f, 0.009f, 0.013f);
					belt.transform.localPosition = position;
					position.Set(0, 0, 0);
					belt.transform.localEulerAngles = position;
				}
			}
		}
	}
	     public void InstantiateSecondaryPlayers (PlayersTransform tPlayer, int player, int playerNumber)
		    {

			selectedPlayer = player;
			go = Instantiate (PrefabsContainer.instance.Wrestlers [selectedPlayer - 1]);
			go.GetComponent<Animator> ().runtimeAnimatorController = Resources.Load ("Wrestler_OC") as RuntimeAnimatorController;
			go.transform.parent = transform;
			go.transform.localPosition = tPlayer.position;
			go.transform.localEulerAngles = tPlayer.rotation;
			go.transform.localScale = tPlayer.scale;

			Players.Add (go);
			// Players[playerNumber] is the object just added only if Players was empty before slot
			// 0.
			Players [playerNumber].name = SubPlayers_Names [playerNumber];

			// LevelManager.instance must exist when substitutes spawn.
			LevelManager.instance.Player_Substitutes = Players;
		    }
	private Transform SearchHierarchyForBone (Transform current, String name)
	{

		if (current.name == name) {
			return current;
		}
		for (int i = 0; i < current.childCount; ++i) {
			Transform found = SearchHierarchyForBone (current.GetChild (i), name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public void setPlayerForLineUp ()
	{
		
		// Places each slot's wrestler at its line-up pose in world space, unlike the local
		// placement used at spawn.
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
			
			Players [i].transform.position = myPlayersPlayersLineUpMenu_Transfrom [i].position;
			Players [i].transform.rotation = Quaternion.Euler (myPlayersPlayersLineUpMenu_Transfrom [i].rotation);
		}
	}


}
