/*
 * Spawns the wrestler chosen in GameConstants under this object as soon as it wakes, placing it
 * with the inspector's local position, rotation and scale. In the Wrestling_Match scene the
 * spawned copy is also handed to other managers. Under the name SecondaryPlayer, it fills the
 * substitute manager's second own-player slot and has its camera focus and chair grip bones
 * hidden. Under the name Player, it becomes the level's substitute player and is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondaryPlayerInstantiationScript : MonoBehaviour {

	private int selectedPlayer, temp;
	
	//Contains all the player positions in all the versions of the game 
	public List<PlayersTransform> myplayers_Transfrom = new List<PlayersTransform>();

	public static bool shouldInstantiate = false;
	
	public GameObject[] secondPlayer;
	public Vector3 playerPosition;
	public Vector3 playerRotation;
	public Vector3 playerScale;
	bool check = true;
	GameObject go;
	
	[System.Serializable]
	public class PlayersTransform
	{}
	
	void Awake()
	{
		InstantiatePlayer ();
	}
	
	//Finally this will istantiate the players
	
	public void InstantiatePlayer()
	{

			// The selection is treated as 1-based, so a value of 3 picks Wrestlers[2]. A value of
			// 0 would index out of range.
			selectedPlayer = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1);
			
			if (gameObject.tag == "MyPlayer")
			{
			go = Instantiate(PrefabsContainer.instance.Wrestlers[selectedPlayer - 1]);
			}		
			else
			{
			// Copies on objects not tagged MyPlayer get the MenuAnimationController from Resources
			// in place of their prefab controller.
			go = Instantiate(PrefabsContainer.instance.Wrestlers[selectedPlayer - 1]);

			go.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuAnimationController") as RuntimeAnimatorController;
			}

			// The parent is set first so the next three assignments are relative to this object.
			go.transform.parent =  transform;
			go.transform.localPosition = playerPosition;
			go.transform.localEulerAngles =  playerRotation;
			go.transform.localScale =  playerScale;
		

		if (name.Equals("SecondaryPlayer") && Application.loadedLevelName.Equals("Wrestling_Match") && LevelManager.hasInstance) 
		{
			GameObject.FindGameObjectWithTag ("SubstitutePlayer").GetComponent<SubstitutePlayerManager> ().ownPlayers[1] = go;

			// Both bones are expected to exist somewhere under the spawned wrestler, because they
			// are deactivated right away.
			Transform camFocus = SearchHierarchyForBone (go.transform, "inFightCameraFocusPoint");
			
			Transform prop = SearchHierarchyForBone (go.transform, "ChairGrip");
			
			camFocus.gameObject.SetActive (false);
					
			prop.gameObject.SetActive (false);
		}




			if(name.Equals("Player")&&Application.loadedLevelName.Equals("Wrestling_Match"))
			{


			LevelManager.instance.subPlayer=go;

			
			// The same object is stored in LevelManager and GameConstants, then kept inactive
			// until it is used.
			PrefabsContainer.instance.gameConstants.subPlayer=go;
			go.SetActive(false);
			PrefabsContainer.instance.gameConstants.subPlayer.SetActive(false);
			
			}

	}

	void Update(){
	}

	/// <summary>
	/// Returns current when its name matches; otherwise it returns the first match in a depth-first
	/// walk in child order, or null when nothing under current has that name.
	/// </summary>
	Transform SearchHierarchyForBone(Transform current, string name){

		if(current.name == name){
			return current;
		}

		for (int i = 0; i < current.childCount; ++i)
		{
			Transform found = SearchHierarchyForBone(current.GetChild(i), name);

			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
