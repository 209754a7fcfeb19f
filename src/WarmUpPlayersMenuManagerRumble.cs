/*
 * Runs the pre-fight entrance sequence: it hides the HUD canvas while enabled, plays entrance
 * music, shows the own player for 18 seconds, then the enemy for another 18, and then starts the
 * match. The start button jumps straight to startGame, which cancels a pending enemy focus, swaps
 * the entrance models for the main players and starts the AI. Two seconds later DestroySelf tells
 * the level manager to start and removes this menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WarmUpPlayersMenuManagerRumble : MonoBehaviour
{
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
	public GameObject MainPlayers;
	public GameObject EntrancePlayers;

	GameObject joyStick;
	public AudioClip[] entranceClips;

	public UnityEngine.UI.Image[] playerAvatars, enemyAvatars;

	/// <summary>
	/// OnEnable and OnDisable toggle the HUD canvas as a pair, so the HUD returns when this menu is
	/// disabled or destroyed.
	/// </summary>
	private void OnEnable()
	{
		GameObject.FindWithTag("HUD").GetComponent<Canvas>().enabled = false;
	}
	private void OnDisable()
	{
		GameObject.FindWithTag("HUD").GetComponent<Canvas>().enabled = true;
	}
	void Awake()
	{
		fightLabel.SetActive(false);
		Play_EntranceAudios();
		LevelManager.cameraState = LevelManager.GameCameraState.PLAYING;
	}

	void Start()
	{
		Time.timeScale = 1.0f;

		if (PrefabsContainer.instance.gameConstants.getPlayerName() == "Name")
		{
			OwnPlayerName.text = "You";
		}
		else
		{
			OwnPlayerName.text = PrefabsContainer.instance.gameConstants.getPlayerName();
		}

		OpponentName.text = ControllerScript.getPlayerNameInt(ControllerScript.team2);
		
		MainPlayers = LevelManager.instance.playerManager;
		EntrancePlayers = GameObject.FindGameObjectWithTag("EntrancePlayers");
		// Main players are active only long enough for the tag searches, since
		// FindGameObjectWithTag skips inactive objects; then the entrance models take over.
		MainPlayers.SetActive(true);
		EntrancePlayers.SetActive(false);
		ownPlayer = GameObject.FindGameObjectWithTag("MyPlayer");
		enemyPlayer = GameObject.FindGameObjectWithTag("OponentTeam");
		MainPlayers.SetActive(false);
		EntrancePlayers.SetActive(true);
		GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();

		if (ownPlayer == null)
		{
			Debug.LogError("No own player found");
			ownPlayer = GameObject.FindGameObjectWithTag("MyPlayer");
		}
		enemyPlayer.SetActive(false);
		OpponentContainer.SetActive(false);
		// The camera distance change starts at 10 seconds and the enemy focus at 18, both counted
		// in scaled time, which was set to 1 above.
		EntranceCamera.instance.Invoke("ChangeTheDistance", 10.0f);
		Invoke("focusEnemyPlayer", 18.0f);
	}

	public void Play_EntranceAudios()
	{
		AudioManager.instance.PlaySound("EntranceMusic");
	}

	void focusEnemyPlayer()
	{
		EntranceCamera.instance.changeDistance = false;
		if (EntranceMover.instance != null)
		{
			EntranceMover.instance.AnimateEnemy();
		}
		OpponentContainer.SetActive(true);
		OwnPlayerContainer.SetActive(false);
		enemyPlayer.SetActive(true);
		ownPlayer.SetActive(false);
		LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
		if (EntranceCamera.instance)
		{
			EntranceCamera.instance.Invoke("ChangeTheDistance", 10.0f);
		}
		// The automatic start follows 18 seconds after the enemy focus, so without a press the
		// sequence lasts about 36 seconds.
		Invoke("startGame", 18.0f);
	}

	void startGame()
	{
		// A press just before the enemy-focus timer must not let that focus run in the fight.
		CancelInvoke("focusEnemyPlayer");
		// The banner shown in Start is hidden here only when in-match banners are flagged and ads
		// are allowed.
		if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shouldDisplayAds())
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			Debug.Log("Banner ad values: hide" + AdConstants.shouldBannerShowInMatch + "  " + AdConstants.shouldDisplayAds());
		}
		OpponentContainer.SetActive(false);
		OwnPlayerContainer.SetActive(false);
		// Entrance models are destroyed before the main players return, so only one set remains in
		// the scene.
		Destroy(EntrancePlayers);
		MainPlayers.SetActive(true);
		ownPlayer.SetActive(true);
		enemyPlayer.SetActive(true);
		CameraScript.isGameStarted = true;
		PrefabsContainer.instance.gameConstants.isGameStarted = true;
		AiScript.instance.Invoke("enableHit", 4.0f);
		fightLabel.SetActive(true);
		startButton.SetActive(false);
		LevelManager.cameraState = LevelManager.GameCameraState.PLAYING;
		playerCombat.playerCurrentState = playerCombat.playerState.idle;
		enemyPlayer.GetComponent<AiAnimation>().stopAnimation("entry");
		ownPlayer.GetComponent<playerAnimation>().stopAnimation("entry");
		AiScript.instance.GameStarted();
		Invoke("DestroySelf", 2.0f);
	}

	void DestroySelf() //Invoked timer after game started
	{
		enemyPlayer.SetActive(true);
		ownPlayer.SetActive(true);
		{
			if (GameObject.FindGameObjectWithTag("LevelManager"))
			{
				// SendMessage calls startGame by name on the level manager object's components; it
				// is skipped when no object carries the tag.
				GameObject.FindGameObjectWithTag("LevelManager").SendMessage("startGame");
			}
		}
		Debug.LogError("called ... stop... DestroySelf not an");
		AudioManager.instance.StopSound("EntranceMusic");
		Destroy(gameObject);
	}

	public void startMatchButtonClicked()
	{
		ownPlayer.SetActive(true);
		enemyPlayer.SetActive(true);
		startGame();
	}

	private void OnDestroy()
	{
		GameObject uiController = GameObject.FindGameObjectWithTag("UI");
	}
}
