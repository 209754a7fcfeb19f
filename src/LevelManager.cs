using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// The match scene's manager, on the object tagged "LevelManager": holds the fighters and props
/// that the spawners hand it, the camera state, and the end of the match (knockout, pin, result
/// screen).
/// </summary>
public class LevelManager : MonoBehaviour
{
    public enum GameCameraState { PLAYING, OWN_FOCUS, ENEMY_FOCUS, FAR_FOCUS, NEAR_FOCUS, Movement_Focus, Chair_Focus, ROUND_BREAK, OWN_DEATH, ENEMY_DEATH };
    public enum levelState { LEVEL_ENDED, HIGH_LEVEL_ENDED };

    public static LevelManager instance;
    public static bool hasInstance;
    public static GameCameraState cameraState;

    [Header("Player side")]
    public GameObject playerManager;        // holds the player's fighters, hidden during the entrance
    public GameObject player;               // the fighter root that moves and fights
    public GameObject currentPlayer;
    public GameObject priPlayer;
    public GameObject substitutePlayer;     // the bench, tagged SubstitutePlayer
    [HideInInspector] public GameObject subPlayer;
    [HideInInspector] public List<GameObject> Players, Player_Substitutes;

    [Header("Enemy side")]
    public GameObject enemy;
    [HideInInspector] public GameObject priEnemy, subEnemy;
    [HideInInspector] public List<GameObject> Enemies, Enemy_Substitutes;
    [HideInInspector] public Animator playerAnim, enemyAnim;

    [Header("Ring")]
    public GameObject ringOrigin;
    public GameObject ladder;
    public GameObject[] pickupItems;

    [HideInInspector] public bool substitute, shouldPlayPinAnimation, stopReferee;
    [HideInInspector] public string matchResults = "";

    int playerHits, playerHitsLanded;
    bool matchOver;

    void Awake()
    {
        instance = this;
        hasInstance = true;

        // A new match starts with both teams at full life and the first enemy in the ring.
        GameConstants gc = PrefabsContainer.instance.gameConstants;
        gc.isGameStarted = false;
        gc.playerLife = gc.enemyLife = 100;
        for (int i = 0; i < gc.Enemies_Life.Length; i++)
            gc.Enemies_Life[i] = gc.Players_Life[i] = 100;
        gc.Enemy_CurrentActive = 1;
        gc.CurrentActivePlayer = 1;
        cameraState = GameCameraState.PLAYING;
        // The fighters' states are static: the last match's knockout must not carry over.
        playerCombat.currentState = playerCombat.myPlayerState.idle;
        AiScript.currentState = AiScript.EnemyState.idle;
        AiScript.enemyCurrentState = AiScript.enemyState.NONE;
    }

    void OnDestroy()
    {
        if (instance == this) hasInstance = false;
    }

    /// <summary>Sent by name when the warm-up ends: the fight begins.</summary>
    public void startGame()
    {
        if (ActionSwipeListener.instance) ActionSwipeListener.instance.OnGameStarted();
        if (CameraScript.instance) CameraScript.instance.GetPlayerAndEnemy();
        HUDMenu.Share.ShowJoystick();
    }

    public void AddHit(string by)
    {
        if (by == "player") playerHits++;
    }

    /// <summary>A hit landed: counted, and the one hit bleeds on screen.</summary>
    public void AddSuccessfulHit(string by)
    {
        if (by == "player")
        {
            playerHitsLanded++;
            InGameEffectsMenuManager.instance.displayOpponentPlayerBoold();
        }
        else
        {
            InGameEffectsMenuManager.instance.displayOwnPlayerBoold();
        }
    }

    public void Activate_PickupItems() { SetPickupColliders(true); }
    public void Deactivate_PickupItems() { SetPickupColliders(false); }

    void SetPickupColliders(bool on)
    {
        foreach (GameObject item in pickupItems)
            if (item != null && item.GetComponent<Collider>() != null)
                item.GetComponent<Collider>().enabled = on;
    }

    /// <summary>
    /// A weapon's focus ends, seconds after its hit: the camera goes back to the own player, unless
    /// a knockout's death camera runs (it ends itself and only then restores the time scale).
    /// </summary>
    public static void EndWeaponFocus()
    {
        if (cameraState != GameCameraState.ENEMY_DEATH && cameraState != GameCameraState.OWN_DEATH)
            cameraState = GameCameraState.OWN_FOCUS;
    }

    /// <summary>
    /// Heavy hits (combos, get-ups, weapons) play in slow motion for a moment of real time.
    /// </summary>
    public void cameraSlowMotionEffectForEvent(int hitType, bool slowMotion, bool zoom)
    {
        if (!slowMotion || matchOver) return;
        StopCoroutine("SlowMotion");
        StartCoroutine("SlowMotion");
    }

    IEnumerator SlowMotion()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSecondsRealtime(0.5f);
        if (!matchOver && Time.timeScale > 0) Time.timeScale = 1;
    }

    /// <summary>
    /// A fighter is out: the winner is decided, the controls go, and the winner walks over for the
    /// pin (or, when the level has a ladder, climbs for the briefcase).
    /// </summary>
    public void ManageOnDeath()
    {
        if (matchOver) return;
        matchOver = true;
        GameConstants gc = PrefabsContainer.instance.gameConstants;
        bool playerWon = playerStatus.instance == null || !playerStatus.instance.isDead;
        gc.winner = playerWon ? ManagerConstants.Winner.PLAYER : ManagerConstants.Winner.AI;
        ManagerConstants.winner = gc.winner;
        matchResults = (playerWon ? "Won by KO" : "Lost by KO") + ", " + playerHitsLanded + " hits landed of " + playerHits;
        cameraState = playerWon ? GameCameraState.ENEMY_DEATH : GameCameraState.OWN_DEATH;
        HUDMenu.Share.HideJoystick();
        ActionSwipeListener.instance.ActionButtons.SetActive(false);
        if (CameraScript.instance) CameraScript.instance.OnGameEnd();

        // The enemy is down (the player's own death state is set by playerStatus). With the ladder
        // in the ring the winner climbs for the briefcase instead of pinning: the player picks the
        // ladder up itself (ChairController, MarkerManager), the AI is sent for it.
        bool title = ladder != null && PickupItemsContainer.instance.isLadderAllowed;
        if (playerWon)
        {
            AiScript.currentState = AiScript.EnemyState.death;
            if (!title) currentPlayer.GetComponent<playerMovement>().moveForPin = true;
            else StartCoroutine(JoystickForTheLadder());
        }
        else if (title)
            AiMovement._instance.StartAfterDeath();
        else
            AiMovement._instance.moveTowardsPlayer = true;
    }

    /// <summary>
    /// The title winner walks to the ladder: the joystick comes back once the death camera's slow
    /// motion is over (walking earlier would leave the camera, which restores time only there).
    /// </summary>
    IEnumerator JoystickForTheLadder()
    {
        while (cameraState == GameCameraState.ENEMY_DEATH) yield return null;
        HUDMenu.Share.ShowJoystick();
    }

    /// <summary>The winner is over the fallen fighter: the referee counts three and the match ends.</summary>
    public void Pin()
    {
        HUDMenu.Share.StartCountdown();
        Invoke("MatchEnded", 5.5f);
    }

    /// <summary>The ladder's briefcase was taken: the match ends with the climber's side as winner.</summary>
    public void MoneyInBank_Completed()
    {
        matchOver = true;
        Invoke("MatchEnded", 1f);
    }

    void MatchEnded()
    {
        Time.timeScale = 1;
        PrefabsContainer.instance.gameConstants.isGameStarted = false;
        Instantiate(PrefabsContainer.instance.KoMatchSummary);
    }

    public void LevelStatus(levelState state, int level)
    {
        Analytics.CustomEvent(state.ToString(), new Dictionary<string, object> { { "level", level } });
    }
}
