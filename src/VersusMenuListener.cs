/*
 * Builds the pre-match versus screen for up to two fighters per side. Start spawns the player's
 * selected fighters as 3D models under parentUI3D, chooses the enemies by game mode, and fills in
 * their avatars, name and belt. Map and belt matches read both opponents from the
 * CanvasManager.Enemies table and also spawn their models, while clash mode only shows enemies
 * that are already selected. Showing an enemy runs setupEnemy, which writes the ENEMY_* stats into
 * the shared gameConstants, so SetupValues has to run afterwards for the enemy bar to read them.
 * StartMatchButtonClicked loads the gameplay scene and destroys this menu's root, and rumble games
 * call it straight from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Networking;
using System.Linq;
using UnityEngine.Events;


public class VersusMenuListener : MonoBehaviour {

	[Header ("Player")]
	[SerializeField] Text playerName;
	[SerializeField] Image playerStrengthFlow;
	[SerializeField] Text playerStrengthPercentage;
	[SerializeField] GameObject playerBelt;
	/// <summary>
	/// Only indices 0 and 1 are used. Start hides both before anything else touches them.
	/// </summary>
	[SerializeField] Image[] playerAvatars;
	[SerializeField] [Header ("Enemy")] Text enemyName;
	[SerializeField] Image enemyStrengthFlow;
	[SerializeField] Text enemyStrengthPercentage;
	[SerializeField] GameObject enemyBelt;
	[SerializeField] Image[] enemyAvatars;

	public GameObject parentUI3D;

	/// <summary>
	/// Zero-based prefab indices of the two map opponents, rebuilt on every
	/// GetEnemiesFromCustomArray call.
	/// </summary>
	private List<int> selectedEnemies = new List<int>();
	/// <summary>
	/// Set once the map/belt enemies have been spawned, so that branch of Start spawns them only
	/// once.
	/// </summary>
	private bool enemyinstantiated = false;

	[SerializeField]
	private List<GameObject> Players3D;
	[SerializeField]
	private GameObject primaryCam, secondaryCam;

	void Start () {

		if (playerName != null) {
			playerName.text = "" + PrefabsContainer.instance.gameConstants.getPlayerName ();
		}

		// ShowPlayers and ShowEnemies only change sprites, so these avatars stay hidden unless the
		// clash branch below turns the enemy ones back on.
		for (int i = 0; i < 2; i++) {
			enemyAvatars [i].gameObject.SetActive (false);
			playerAvatars [i].gameObject.SetActive (false);
		}


		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
			if (i < 2) {


				// Selected players are one-based and prefabs are zero-based, so a selected player
				// 3 loads the Resources prefab "2".
				GameObject go = Instantiate (Resources.Load<GameObject> (
					(PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i) - 1).ToString ()
				));
				// Assigning transform.parent keeps the world pose, which is why the local
				// rotation, scale and position are overwritten afterwards to snap the model onto
				// its slot anchor.
				go.transform.parent = parentUI3D.transform;
				go.layer = LayerMask.NameToLayer ("Player");
				go.transform.localRotation = new Quaternion (0, 0, 0, 0);
				go.transform.localScale = new Vector3 (1, 1, 1);
				go.transform.localPosition = Players3D [i].transform.localPosition;
				// go.layer only changes the root, so SetLayer carries the "Player" layer down to
				// every child mesh of the model.
				SetLayer(go.transform, go.layer);
				// Receives the one-based number; ShowPlayers subtracts one itself.
				ShowPlayers (PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i), i);
			}
		}

		if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH) {
			if (!enemyinstantiated) {
				GetEnemiesFromCustomArray ();
				enemyinstantiated = true;
			}
		} else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE) {
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
				enemyAvatars [i].gameObject.SetActive (true);
				ShowEnemies (PrefabsContainer.instance.gameConstants.GetSelectedEnemy (i), i);
			}
		} else {
			// Any other mode logs an error and then takes the same table-driven path as map and
			// belt matches.
			Debug.LogError ("Custom Array Else");
			GetEnemiesFromCustomArray ();
		}
			
		// Runs after the enemies are shown because setupEnemy, called from ShowEnemies, is what
		// fills the ENEMY_* values this bar reads.
		SetupValues ();
		if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame) {

			// Rumble games skip the versus screen and load the fight straight away.
			StartMatchButtonClicked ();
		}

	}


	/// <summary>
	/// Gets the enemies from custom array.
	/// </summary>
	private void GetEnemiesFromCustomArray(){
		//deleting all the values
		selectedEnemies.Clear ();
		// Both enemies come from the map level's row of CanvasManager.Enemies (the belt match's
		// champion is written to row 15) and are converted to zero-based prefab indices, e.g. a
		// stored 5 becomes prefab "4".
		int firstEnemy = CanvasManager.Enemies [PrefabsContainer.instance.gameConstants.MapLevelNo - 1,0];
		firstEnemy--;
		int secondEnemy = CanvasManager.Enemies [PrefabsContainer.instance.gameConstants.MapLevelNo - 1,1];
		secondEnemy--;
		selectedEnemies.Add (firstEnemy);
		selectedEnemies.Add (secondEnemy);
		// TotalPlayers caps how many of the two table entries are used, so with one player only
		// the first opponent is stored and spawned.
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
			if (i < 2) {
				// The zero-based index is stored back, and WarmUpPlayersMenuManager later uses it
				// unchanged as a sprite index. It is stored before ShowEnemies because setupEnemy
				// reads selected enemy 0.
				PrefabsContainer.instance.gameConstants.SetSelectedEnemy	 (i,selectedEnemies[i]);
				ShowEnemies (selectedEnemies[i], i);

				GameObject go = Instantiate (Resources.Load<GameObject> (
					(selectedEnemies[i]).ToString ()
				));

				go.transform.parent = parentUI3D.transform;
				go.layer = LayerMask.NameToLayer ("Player");
				go.transform.localRotation = new Quaternion (0, 0, 0, 0);
				go.transform.localScale = new Vector3 (1, 1, 1);
				// Enemy models go to anchors 2 and 3, after the two player slots.
				go.transform.localPosition = Players3D [i+2].transform.localPosition;
				go.layer = LayerMask.NameToLayer ("Player");
				SetLayer(go.transform, go.layer);
			}
		}


	}

	/// <summary>
	/// Sets the layer of the enitre gameobejct and chldren recursivley
	/// </summary>
	/// <param name="root">Root.</param>
	/// <param name="layer">Layer.</param>
	public static void SetLayer(Transform root, int layer)
	{
		// Walks the hierarchy depth-first with an explicit stack instead of recursion. The
		// visiting order does not matter because every node gets the same layer.
		Stack<Transform> children = new Stack<Transform>();
		children.Push(root);
		while (children.Count > 0) {
			Transform current = children.Pop();
			current.gameObject.layer = layer;
			foreach (Transform child in current)
				children.Push(child);
		}
	}

	void ShowEnemies(int enemy, int enemyNumber)
	{
		// The enemy index is already zero-based, unlike ShowPlayers, which subtracts one.
		enemyAvatars [enemyNumber].sprite = PrefabsContainer.instance.playerFullBodyAvatars [enemy];
		// Each call overwrites the single name label, so the last enemy shown is the one named.
		enemyName.text = ControllerScript.getPlayerNameInt (enemy);
		// Stats always come from selected enemy slot 0, so both calls write the same ENEMY_*
		// values.
		setupEnemy (PrefabsContainer.instance.gameConstants.GetSelectedEnemy (0));

		// In belt matches the belt goes to whichever side holds it: the enemy has it when the
		// player is not champion. ShowPlayers mirrors this rule.
		if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH){
			if (PrefabsContainer.instance.gameConstants.IsPlayerChampion () == false) {
				enemyBelt.SetActive (true);
			} else {
				enemyBelt.SetActive (false);
			}
		}else{
			enemyBelt.SetActive (false);
		}
	}

	void ShowPlayers(int player, int playerNumber)
	{
		// Player numbers are one-based, so player 1 shows sprite 0.
		playerAvatars [playerNumber].sprite = PrefabsContainer.instance.playerFullBodyAvatars [player - 1];


		if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH){
			if (PrefabsContainer.instance.gameConstants.IsPlayerChampion () == true) {
				playerBelt.SetActive(true);
			}else{
				playerBelt.SetActive(false);
			}
		}else{
			playerBelt.SetActive(false);
		}

	}

	void SetupValues(){
		PrefabsContainer.instance.gameConstants.LoadAllGymValues ();


		// The enemy bar averages three stats and the player bar averages two. For map level 5,
		// setupEnemy gives quickness 70, stamina 40 and strength 40, so 150/300 = 0.5 and the
		// label reads "50 %". The int cast truncates, so 0.657 shows "65 %".
		float enemyStrengthFlowPercent = (PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE + PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE + PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE) / 300f;
		enemyStrengthFlow.fillAmount = enemyStrengthFlowPercent;
		enemyStrengthPercentage.text = "" + ((int)(enemyStrengthFlowPercent*100f)) + " %";

		float playerStrengthFlowPercent = (PrefabsContainer.instance.gameConstants.PLAYER_STAMINA_VALUE + PrefabsContainer.instance.gameConstants.PLAYER_STRENGTH_VALUE) / 200f;
		playerStrengthFlow.fillAmount = playerStrengthFlowPercent;
		playerStrengthPercentage.text = "" + ((int)(playerStrengthFlowPercent*100f)) + " %";
	}

	void setupEnemy(int OpponentNumber){
		if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH) {
			// Map and belt stats rise by 2 per level from a base of 30 (60 for quickness). Level 5
			// gives 40/40/40/70, level 10 gives 50/50/50/80. Defence is set but does not feed the
			// versus bars.
			PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 30 + (PrefabsContainer.instance.gameConstants.MapLevelNo * 2);
			PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30 + (PrefabsContainer.instance.gameConstants.MapLevelNo * 2);
			PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 30 + (PrefabsContainer.instance.gameConstants.MapLevelNo * 2);
			PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60 + (PrefabsContainer.instance.gameConstants.MapLevelNo * 2);
		} else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE) {
			// Clash stats depend on the clash match number and ignore OpponentNumber. Match
			// numbers other than 2 and 3 get the same set as match 1.
			switch (ClashConstants.matchNumber) {
			case 1:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;
					break;
				}
			case 2:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;
					break;
				}
			case 3:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;
					break;
				}
			default:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;
					break;
				}
			}
		} else {
			// Other modes pick stats by opponent index. An index outside 0–15 matches no case and
			// leaves the previous ENEMY_* values in place.
			switch (OpponentNumber) {
			case 15:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;
					break;

				}
			case 14:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;
					break;
				}
			case 13:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;
					break;
				}
			case 12:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;
					break;
				}
			case 11:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 60;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 70;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 50;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 55;
					break;
				}
			case 10:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 80;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 80;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;
					break;
				}
			case 9:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 72;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 70;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 65;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 67;
					break;
				}
			case 8:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;
					break;
				}
			case 7:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 70; 
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 80;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 60;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60;
					break;
				}
			case 6:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 65;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 65;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 60;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60;
					break;
				}
			case 5:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 50;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 60;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 50;
					break;
				}
			case 4:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 45;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 30;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 45;
					break;
				}
			case 3:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;
					break;
				}
			case 2:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 30;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 35;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;
					break;
				}
			case 1:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;
					break;
				}
			case 0:
				{
					PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
					PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
					PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
					PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;
					break;
				}
			}
		}
	}

	public void StartMatchButtonClicked(){
		// The static flag makes the ad state switch happen only on the first match start.
		if (AdConstants.isfirstTime) {
			AdConstants.isfirstTime = false;
			AdConstants.currentState = AdConstants.States.OnBecomeActive;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		ControllerScript.LoadGamePlayScene();
		// Destroy takes effect at the end of the frame, so the scene load above is already
		// requested when the whole menu hierarchy is removed.
		Destroy (transform.root.gameObject);
	}
}
