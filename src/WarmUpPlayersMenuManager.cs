/*
 * Runs the ring-entrance sequence before a fight and then hands control to the match. While this
 * object is enabled it hides the HUD-tagged canvas, and OnDisable shows it again, so destroying
 * the menu brings the HUD back. Start fills in avatars and names, swaps the live fighters for
 * entrance copies, and schedules focusEnemyPlayer after 13 seconds. That step shows the opponent
 * and schedules startGame, which the start button can also trigger early. startGame restores the
 * live fighters and starts the AI, then queues DestroySelf, which tells the LevelManager-tagged
 * object to start and removes this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarmUpPlayersMenuManager : MonoBehaviour {
	public Text OwnPlayerName;
	public Text OpponentName;
	public Image OwnPlayerFlag;
	public Image OpponentFlag;
	public GameObject OwnPlayerContainer;
	public GameObject OpponentContainer;
	public GameObject fightLabel;
	public GameObject startButton;
	public GameObject ownPlayer;
	public GameObject ownEntrancePlayer;
	public GameObject enemyPlayer;
	public GameObject enemyEntrancePlayer;
	public GameObject MainPlayers, EntrancePlayers;
	GameObject joyStick;
	public AudioClip[] entranceClips;

	public Image[] playerAvatars;
	public Image[] enemyAvatars;
	public GameObject base2;
	public Button startBtn;

	/// <summary>
	/// Counts entrance steps: 1 while our fighter is shown, 2 after the enemy focus (by the timer
	/// or a press); a button press at 2 starts the fight.
	/// </summary>
	private int count = 1;

	void OnEnable()
	{
		GameObject.FindWithTag ("HUD").GetComponent<Canvas> ().enabled = false;
	}

	void OnDisable()
	{
		GameObject.FindWithTag ("HUD").GetComponent<Canvas> ().enabled = true;
	}

	void Awake ()
	{
		// The fight label stays hidden until startGame shows it.
		fightLabel.SetActive (false);
		Play_EntranceAudios ();
		LevelManager.cameraState = LevelManager.GameCameraState.PLAYING;
	}

	void waitAndEnable(){
		startBtn.gameObject.SetActive (true);
	}

	void Start () {
		count = 1;
		startBtn.gameObject.SetActive (false);
		// The start button is held back for 4 seconds here, and again after each focusEnemyPlayer
		// step.
		Invoke ("waitAndEnable",4.0f);
		Time.timeScale = 1;

		for (int i = 0; i < 2; i++) {
			playerAvatars [i].gameObject.SetActive (false);
			enemyAvatars [i].gameObject.SetActive (false);
			base2.SetActive (false);
		}


		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
			if (i < 2) {
				playerAvatars [i].gameObject.SetActive (true);
				enemyAvatars [i].gameObject.SetActive (true);
				// Selected players are one-based, so they subtract one. Enemies are stored
				// zero-based (see VersusMenuListener) and index the sprites as they are.
				playerAvatars [i].sprite = PrefabsContainer.instance.playerAvatars [PrefabsContainer.instance.gameConstants.GetSelectedPlayer (i) - 1];
				int enemySelected = PrefabsContainer.instance.gameConstants.GetSelectedEnemy (i);
				enemyAvatars [i].sprite = PrefabsContainer.instance.playerAvatars [enemySelected];
			}
			// The second base is shown only when a second fighter exists, that is when
			// TotalPlayers is at least 2.
			if (i == 1) {
				base2.SetActive (true);
			}
		}

		// A stored name equal to "Name" is shown as "You".
		if (PrefabsContainer.instance.gameConstants.getPlayerName () == "Name") {
			OwnPlayerName.text = "You";
		} else {
			OwnPlayerName.text = PrefabsContainer.instance.gameConstants.getPlayerName ();
		}
		OpponentName.text = ControllerScript.getPlayerNameInt (ControllerScript.team2);


		MainPlayers = LevelManager.instance.playerManager;
		EntrancePlayers = GameObject.FindGameObjectWithTag ("EntrancePlayers");

		// MainPlayers is briefly activated because tag lookups only find active objects. The
		// references found stay valid after it is hidden again.
		MainPlayers.SetActive (true);
		EntrancePlayers.SetActive (false);
		//hiding the actual player and enemy, and showing the entrance ones
		ownPlayer = GameObject.FindGameObjectWithTag ("MyPlayer");
		enemyPlayer = GameObject.FindGameObjectWithTag ("OponentTeam");

		MainPlayers.SetActive (false);
		EntrancePlayers.SetActive (true);

		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ShowBannerAd ();

		if (ownPlayer == null) {
			Debug.LogError ("No own player found");
			ownPlayer = GameObject.FindGameObjectWithTag ("MyPlayer");
		}
		enemyPlayer.SetActive (false);
		OpponentContainer.SetActive (false);



		// This invoke runs on EntranceCamera, so the CancelInvoke calls in this class do not stop
		// it.
		EntranceCamera.instance.Invoke ("ChangeTheDistance", 10);

		Invoke ("focusEnemyPlayer", 13);
	}

	public void Play_EntranceAudios ()
	{
		AudioManager.instance.PlaySound ("EntranceMusic");
	}

	void focusEnemyPlayer ()
	{
		// Clears every pending Invoke of this behaviour, including the 13-second focus and the
		// button reveal, so that a button press and the timer cannot both run this step.
		CancelInvoke ();
		startBtn.gameObject.SetActive (false);
		Invoke ("waitAndEnable", 4.0f);
		if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame) {
			// Rumble games start 2 seconds after the focus and never reach count++, so count stays
			// 1 and the bell in startGame does not play.
			Invoke ("startGame", 2);
			return;
		}
		count++;


		EntranceCamera.instance.changeDistance = false;
		if (EntranceMover.instance != null) {
			EntranceMover.instance.AnimateEnemy ();
		}
	
		OpponentContainer.SetActive (true);
		OwnPlayerContainer.SetActive (false);


		enemyPlayer.SetActive (true);
		ownPlayer.SetActive (false);

		LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
		if (EntranceCamera.instance) {
			EntranceCamera.instance.Invoke ("ChangeTheDistance", 10);
		}
		// Without a second button press, the fight starts 12 seconds after the enemy focus.
		Invoke ("startGame", 12);
	}


	void startGame()
	{
		// A press just before the enemy-focus timer must not let that focus run in the fight.
		CancelInvoke ("focusEnemyPlayer");
		// The banner shown in Start is hidden only when in-match banners are set to 1 and ads are
		// allowed.
		if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shouldDisplayAds()) {
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().HideBannerAd ();
			Debug.Log ("Banner ad values: hide" + AdConstants.shouldBannerShowInMatch + "  " + AdConstants.shouldDisplayAds());
		}
		if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame) {
			LevelManager.instance.playerManager.GetComponent<RampRumbleManager> ().cutSceneRampToRing ();
		}
		OpponentContainer.SetActive (false);
		OwnPlayerContainer.SetActive (false);
		Destroy (EntrancePlayers);
		MainPlayers.SetActive (true);

		ownPlayer.SetActive (true);
		enemyPlayer.SetActive (true);

		CameraScript.isGameStarted = true;
		PrefabsContainer.instance.gameConstants.isGameStarted = true;
		AiScript.instance.Invoke ("enableHit", 4);
		fightLabel.SetActive (true);
		startButton.SetActive (false);
		LevelManager.cameraState = LevelManager.GameCameraState.PLAYING;

		playerCombat.playerCurrentState = playerCombat.playerState.idle;
		enemyPlayer.GetComponent<AiAnimation> ().stopAnimation ("entry");
		ownPlayer.GetComponent<playerAnimation> ().stopAnimation ("entry");
		AiScript.instance.GameStarted ();
		if(PrefabsContainer.instance.gameConstants.isPlayingRumbleGame){
			GameObject.FindGameObjectWithTag ("MainPlayer").GetComponent<RampRumbleManager> ().assignHudItem ();
		}
		// Waits 1.5 seconds so the fight label stays visible before DestroySelf removes the menu.
		Invoke ("DestroySelf", 1.5f);
		// The bell plays only once the enemy focus step has run.
		if (count >= 2) {
			AudioManager.instance.PlaySound ("BellSound");
		}
	}

	void DestroySelf()
	{
		enemyPlayer.SetActive (true);
		ownPlayer.SetActive (true);

		if (GameObject.FindGameObjectWithTag ("LevelManager")) {
			// The match start is handed to the LevelManager-tagged object by message. If no such
			// object is found, nothing is sent.
			GameObject.FindGameObjectWithTag ("LevelManager").SendMessage ("startGame");
		}
		// In rumble games the entrance music keeps playing into the match.
		if (!PrefabsContainer.instance.gameConstants.isPlayingRumbleGame) {
			AudioManager.instance.StopSound ("EntranceMusic");
		}
		Destroy (gameObject);
	}

	public void startMatchButtonClicked(){

		if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame) {
			ownPlayer.SetActive (true);
			enemyPlayer.SetActive (true);
			startGame ();
		} else {
			// The first press during our fighter's entrance only jumps to the enemy focus, and the
			// second press (count 2) starts the fight.
			if (count == 2) {
				ownPlayer.SetActive (true);
				enemyPlayer.SetActive (true);
				startGame ();
			} else {
				focusEnemyPlayer ();
			}
		}
	}
	void OnDestroy()
	{
		
		GameObject uiController = GameObject.FindGameObjectWithTag ("UI");
	}
}
