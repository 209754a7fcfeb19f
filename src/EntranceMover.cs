/*
 * Plays an entrance sequence for the player group and then the enemy group. It activates the scene
 * object for the configured entrance mode and starts each animator on a mode bool with a random
 * BlendValue. After an Invoke delay it switches that group to walking and lets Update slide the
 * group's root forward. Setup runs from Awake and Start for a normal object, and from OnEnable for
 * an object flagged isRumbleEnemyObject, which shows only the enemy picked by
 * RampRumbleManager.nextEnemyIndex. The startMovePlayer and startMoveEnemy flags tell Update which
 * root to move, and OnEnable and OnDisable show and hide the banner ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;

public class EntranceMover : MonoBehaviour
{
    /// <summary>
    /// One inspector entry per entrance mode. AssignNecessaryVariables picks the entry whose eMode
    /// name equals the configured entrance mode's name and takes its Player and Enemy roots.
    /// </summary>
    [System.Serializable]
    public class ModesReferences
    {
        public GameObject MainObjectOfMode;
        public GameObject Player;
        public GameObject Enemy;
        /// <summary>
        /// Matched by name, not by number, against GameConstants.EntranceModes, so these names must
        /// be spelled exactly like that enum's.
        /// </summary>
        public Mode eMode;

        public enum Mode
        {
            Dance, Car, Bike, Skateboard
        }

    }

    #region Variables
    public delegate void rotateTyreDelegate();
    /// <summary>
    /// Static, so subscribers hear it from any instance. It is raised when either group starts
    /// walking, and a null check skips it when nobody has subscribed.
    /// </summary>
    public static event rotateTyreDelegate rotateTyreEvent;

    public List<ModesReferences> modesAndReferences = new List<ModesReferences>();
    /// <summary>
    /// Index into modesAndReferences of the active mode, used by the vehicle lookups in
    /// AnimatePlayer and AnimateEnemy. It keeps its previous value (0 at first) if no entry
    /// matches.
    /// </summary>
    private int currentModeIndex;

    /// <summary>
    /// World units per second used by Update. OnEnable sets 1 for Car and 1.5 otherwise, and the
    /// player walk step adds 1 for Bike and Car (Car 1 → 2, Bike 1.5 → 2.5). The enemy walk step
    /// leaves it unchanged.
    /// </summary>
    public float speed = 1;
    float timeToWait = 0.5f;
    /// <summary>
    /// ChangePlayerState sets this and ChangeEnemyState clears it. Update checks it before
    /// startMoveEnemy, so only one root moves per frame.
    /// </summary>
    public bool startMovePlayer;
    public bool startMoveEnemy;
    public RuntimeAnimatorController entranceAnim;
    /// <summary>
    /// Both arrays are sized to maxIndexPlayers in Start or OnEnable, and every loop here indexes
    /// them up to maxIndexPlayers, so the two must stay equal.
    /// </summary>
    public Animator[] playerAnim;
    public Animator[] enemyAnim;
    public GameObject player;
    public GameObject enemy;
    public GameObject onPlayersDance;
    public GameObject onCar;
    public GameObject onBike;
    public GameObject onSkateboard;
    /// <summary>
    /// Any inspector values are overwritten with 0 and 6 each time AnimatePlayer or AnimateEnemy
    /// runs.
    /// </summary>
    public int minActionBlend;
    public int maxActionBlend;

    /// <summary>
    /// Set by the first object to reach Awake (normal) or OnEnable (rumble) while it is null; later
    /// objects leave it unchanged.
    /// </summary>
    public static EntranceMover instance;

    public Texture[] pavementTextures;
    public Material pavementMaterial;

    float nextSeconds;

    int pNumber;

    /// <summary>
    /// Holds only the most recent roll. Each animator receives its own roll before the next one
    /// overwrites this.
    /// </summary>
    public int randomBlend;

    //Extra elements
    GameObject carModel, carModelEnemy;
    Animator carAnimator, carAnimatorEnemy;

    GameObject bikeModel, bikeModelEnemy;
    Animator bikeAnimator, bikeAnimatorEnemy;

    GameObject skateboardModel, skateboardModelEnemy;
    Animator skateboardAnimator, skateboardAnimatorEnemy;

    /// <summary>
    /// Number of animators driven: 2 when TotalPlayers is 2 or more, otherwise 1. A rumble object
    /// replaces it with the count of enemyAnimators.
    /// </summary>
    public int maxIndexPlayers = 1;

    private PlayerInstantiationScript playerInstantiationScript;

    /// <summary>
    /// Found under the chosen mode's object. It supplies enemyAnimators in OnEnable and the Enemies
    /// list that AnimateEnemy reads Animators from.
    /// </summary>
    public EntranceEnemyInstantiate entranceEnemyInstantiateScript;
    int indexer;
    /// <summary>
    /// While true, OnEnable skips copying and hiding the enemy animators.
    /// </summary>
    bool oneTime;

    /// <summary>
    /// Selects the rumble path: setup in OnEnable, the enemy side only, and a single enemy shown
    /// through nextEnemyIndex.
    /// </summary>
    public bool isRumbleEnemyObject;
    public Vector3 basePosition;

    /// <summary>
    /// Set once player setup has run; Start checks it so that setup does not repeat.
    /// </summary>
    private bool isMoreThanTwo = false;

    int r;
    bool fromNormalEntrance;
    #endregion Variables

    void test()
    {
    }

    /// <summary>
    /// A normal object configures itself here, so player, enemy and both instantiation scripts
    /// exist before Start uses them. A rumble object does this in OnEnable instead, so it is redone
    /// on every re-enable.
    /// </summary>
    private void Awake()
    {
        if (!isRumbleEnemyObject)
        {
            if (instance == null)
                instance = this;

            if (PrefabsContainer.instance.gameConstants.TotalPlayers >= 2)
                maxIndexPlayers = 2;
            else
                maxIndexPlayers = 1;
            Debug.Log("coming..." + maxIndexPlayers);
            AssignNecessaryVariables();
        }
    }

    void AssignNecessaryVariables()
    {
        if (!isRumbleEnemyObject)
        {
        }

        for (int i = 0; i < modesAndReferences.Count; i++)
        {
            // Compares enum names as strings, so entry Bike matches entranceMode Bike. If two
            // entries match, both stay active and the later one's references win.
            if (modesAndReferences[i].eMode.ToString() == PrefabsContainer.instance.gameConstants.entranceMode.ToString())
            {
                currentModeIndex = i;

                modesAndReferences[i].MainObjectOfMode.SetActive(true);
                player = modesAndReferences[i].Player;
                enemy = modesAndReferences[i].Enemy;
                playerInstantiationScript = modesAndReferences[i].MainObjectOfMode.GetComponentInChildren<PlayerInstantiationScript>();
                entranceEnemyInstantiateScript = modesAndReferences[i].MainObjectOfMode.GetComponentInChildren<EntranceEnemyInstantiate>();
            }
            else
            {
                // Every non-matching mode object is switched off, so only the chosen mode's scene
                // objects appear.
                modesAndReferences[i].MainObjectOfMode.SetActive(false);
            }
        }
    }

    void delayPlay()
    {
        // Reached only through Invoke by name one second after each enable, so renaming this
        // method silently stops the music.
        AudioManager.instance.PlaySound("EntranceMusic");
    }

    private void OnDisable()
    {
        // Pairs with ShowBannerAd at the end of OnEnable. Both need an object tagged UI carrying
        // an AdController, or the call fails.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
    }

    private void OnEnable()
    {

        Invoke("delayPlay", 1f);

        if (isRumbleEnemyObject)
        {
            if (instance == null)
                instance = this;

            // Resetting it puts each new rumble enemy back at the start line before it walks.
            enemy.transform.localPosition = basePosition;
            if (PrefabsContainer.instance.gameConstants.TotalPlayers >= 2)
                maxIndexPlayers = 2;
            else
                maxIndexPlayers = 1;

            AssignNecessaryVariables();
        }

        if (isRumbleEnemyObject)
        {
            // Marks setup as done for this object.
            isMoreThanTwo = true;
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
            {
                // Destroy takes effect at the end of the frame, so in tutorial mode the rest of
                // this block still runs.
                Destroy(gameObject);
            }
            startMovePlayer = startMoveEnemy = false;

            if (!isRumbleEnemyObject)
            {
                playerAnim = new Animator[maxIndexPlayers];
                enemyAnim = new Animator[maxIndexPlayers];

                playerInstantiationScript = GetComponentInChildren<PlayerInstantiationScript>();
                List<GameObject> playerList = new List<GameObject>();
                playerList = playerInstantiationScript.Players;
                player.SetActive(true);
                enemy.SetActive(false);
                for (int i = 0; i < maxIndexPlayers; i++)
                {
                    playerAnim[i] = playerInstantiationScript.anim[i];
                }

                if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                {
                    if (playerAnim != null && playerAnim.Length > 1)
                    {
                        playerAnim[1].gameObject.SetActive(false);
                    }
                }

                Debug.LogError("coming...");

                Invoke("AnimatePlayer", 0.02f);
            }
            else
            {
                Debug.Log("enable and now activating enemies");
                // The enemy count replaces the one-or-two player count, so both arrays and every
                // later loop follow the number of instantiated enemy animators.
                maxIndexPlayers = entranceEnemyInstantiateScript.enemyAnimators.Length;
                playerAnim = new Animator[maxIndexPlayers];
                enemyAnim = new Animator[maxIndexPlayers];
                playerInstantiationScript = GetComponentInChildren<PlayerInstantiationScript>();
                List<GameObject> playerList = new List<GameObject>();
                player.SetActive(false);
                enemy.SetActive(true);

                if (!oneTime)
                {
                    for (int i = 0; i < enemyAnim.Length; i++)
                    {
                        enemyAnim[i] = entranceEnemyInstantiateScript.enemyAnimators[i];
                        // Every enemy starts hidden; AnimateEnemy re-shows only the one at
                        // nextEnemyIndex.
                        enemyAnim[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                    {
                        oneTime = true;
                    }
                }

                // Starts the chain AnimateEnemy → ChangeEnemyState by name after 0.02 s.
                Invoke("AnimateEnemy", 0.02f);
            }

        }

        // Runs for both kinds of object on every enable, which drops any increase left over from
        // an earlier walk.
        if (PrefabsContainer.instance.gameConstants.entranceMode == GameConstants.EntranceModes.Car)
            speed = 1;
        else
            speed = 1.5f;

        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();

    }

    private void Start()
    {

        // Start runs after Awake and OnEnable, so maxIndexPlayers, player and enemy are already
        // assigned here. Rumble objects are excluded.
        if (!isRumbleEnemyObject && !isMoreThanTwo)
        {
            isMoreThanTwo = true;
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
            {
                Debug.Log("This is Tutorial mode");
                Destroy(gameObject);
            }
            startMovePlayer = startMoveEnemy = false;

            if (!isRumbleEnemyObject)
            {
                // Sized to maxIndexPlayers (1 or 2), so playerInstantiationScript.anim must hold
                // at least that many animators.
                playerAnim = new Animator[maxIndexPlayers];
                enemyAnim = new Animator[maxIndexPlayers];

                playerInstantiationScript = GetComponentInChildren<PlayerInstantiationScript>();
                List<GameObject> playerList = new List<GameObject>();
                playerList = playerInstantiationScript.Players;
                player.SetActive(true);
                enemy.SetActive(false);
                for (int i = 0; i < maxIndexPlayers; i++)
                {
                    playerAnim[i] = playerInstantiationScript.anim[i];
                }
                if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                {
                    if (playerAnim != null && playerAnim.Length > 1)
                    {
                        // In a rumble game only the first player animator stays visible, though
                        // AnimatePlayersFor still sets bools on both.
                        playerAnim[1].gameObject.SetActive(false);
                    }
                }

                Debug.Log("coming...");
                // Starts the chain AnimatePlayer → ChangePlayerState by name after 0.02 s.
                Invoke("AnimatePlayer", 0.02f);
            }
            else
            {
                Debug.Log("start and should have come enemies");
                maxIndexPlayers = entranceEnemyInstantiateScript.enemyAnimators.Length;
                playerAnim = new Animator[maxIndexPlayers];
                enemyAnim = new Animator[maxIndexPlayers];
                playerInstantiationScript = GetComponentInChildren<PlayerInstantiationScript>();
                List<GameObject> playerList = new List<GameObject>();
                player.SetActive(false);
                enemy.SetActive(true);
                if (!oneTime)
                {
                    for (int i = 0; i < enemyAnim.Length; i++)
                    {
                        enemyAnim[i] = entranceEnemyInstantiateScript.enemyAnimators[i];
                        enemyAnim[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                    {
                        oneTime = true;
                    }
                }

                Invoke("AnimateEnemy", 0.02f);
            }

        }
    }

    /// <summary>
    /// Builds the bool name by prefixing, so Bike gives PlayerBike, and sets it on each of the
    /// first maxIndexPlayers animators. The null check covers only the array, so every slot must
    /// hold an animator.
    /// </summary>
    private void AnimatePlayersFor(string mode)
    {
        mode = "Player" + mode;
        Debug.Log("which mode: " + mode + " " + maxIndexPlayers + " " + maxIndexPlayers);
        for (int i = 0; i < maxIndexPlayers; i++)
        {
            if (playerAnim != null)
            playerAnim[i].SetBool(mode, true);
        }

    }

    /// <summary>
    /// Vehicle modes also cache the player vehicle's Animator. ChangeStateOfExtraElements needs
    /// carAnimator in Car mode, so this must run first.
    /// </summary>
    void AnimatePlayer()
    {
        switch (PrefabsContainer.instance.gameConstants.entranceMode)
        {
            case GameConstants.EntranceModes.Dance:
                AnimatePlayersFor("Dance");
                break;
            case GameConstants.EntranceModes.Bike:
                AnimatePlayersFor("Bike");
                // extraElements[0] is the player's vehicle; the enemy's vehicle uses index 1.
                bikeModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                bikeAnimator = bikeModel.GetComponent<Animator>();
                break;
            case GameConstants.EntranceModes.Car:
                AnimatePlayersFor("Car");
                carModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                carAnimator = carModel.GetComponent<Animator>();
                break;
            case GameConstants.EntranceModes.Skateboard:
                AnimatePlayersFor("Skateboard");
                skateboardModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                skateboardAnimator = skateboardModel.GetComponent<Animator>();
                break;
            default:
                AnimatePlayersFor("Dance");
                break;
        }

        minActionBlend = 0;
        maxActionBlend = 6;
        for (int i = 0; i < maxIndexPlayers; i++)
        {
            // Adding 1 makes the integer Range include its top value, so the result is 0 to 6.
            randomBlend = Random.Range(minActionBlend, (maxActionBlend + 1));
            playerAnim[i].SetFloat("BlendValue", randomBlend);
        }

        if (isRumbleEnemyObject)
            Invoke("ChangePlayerState", 6.4f);
        else
        {
            // Invoke and Time.deltaTime both follow Time.timeScale, so forcing 1 keeps the 2 s
            // wait and the movement in Update at normal speed.
            Time.timeScale = 1;
            Invoke("ChangePlayerState", 2);
        }
    }

    IEnumerator waitandCall(int time)
    {
        yield return new WaitForSeconds(time);
        ChangePlayerState();
    }

    void ChangePlayerState()
    {
        for (int i = 0; i < maxIndexPlayers; i++)
        {
            playerAnim[i].SetBool("Walking", true);
        }

        int minWalkingBlend = 0;
        int maxWalkingBlend = 6;

        for (int i = 0; i < maxIndexPlayers; i++)
        {
            // Here Range(0, 6) excludes 6, so walking blends run 0 to 5.
            randomBlend = Random.Range(minWalkingBlend, maxWalkingBlend);
            playerAnim[i].SetFloat("BlendValue", randomBlend);
        }

        // Relies on AnimatePlayer having cached the vehicle Animator for the current mode.
        ChangeStateOfExtraElements();

        startMovePlayer = true;
        startMoveEnemy = false;

    }

    void ChangeStateOfExtraElements()
    {
        if (rotateTyreEvent != null)
            rotateTyreEvent();

        switch (PrefabsContainer.instance.gameConstants.entranceMode)
        {
            case GameConstants.EntranceModes.Dance:
                break;
            case GameConstants.EntranceModes.Bike:
                // Raises the speed Update uses for the rest of the entrance; nothing lowers it
                // until the next OnEnable.
                speed += 1;
                break;
            case GameConstants.EntranceModes.Car:
                carAnimator.SetBool("Walking", true);
                speed += 1;
                break;
            case GameConstants.EntranceModes.Skateboard:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reloads enemyAnim from the Enemies list, replacing the animators copied from enemyAnimators.
    /// It then hides the player root and shows the enemy root before applying the mode.
    /// </summary>
    public void AnimateEnemy()
    {
        #region Enemy Animations and Elements

        int animatorCount = maxIndexPlayers;
        if (isRumbleEnemyObject)
        {
            // For a rumble object enemyAnim.Length already equals maxIndexPlayers from OnEnable,
            // and reading the length keeps the loop inside the array.
            animatorCount = enemyAnim.Length;
        }
        for (int i = 0; i < animatorCount; i++) {
        enemyAnim[i] = entranceEnemyInstantiateScript.Enemies[i].GetComponent<Animator> ();
        }

        player.SetActive (false);
        enemy.SetActive (true);

        switch (PrefabsContainer.instance.gameConstants.entranceMode) {
      
        case GameConstants.EntranceModes.Dance:
            AnimateEnemiesFor ("Dance");

if(isRumbleEnemyObject){
     // The RampRumbleManager reached through the ForRumbleReferences object decides which enemy
     // appears. Only that animator is re-activated, given the mode bool and moved to where
     // enemyAnim[0] stands, so each enemy enters from the same spot; with index 0 the move changes
     // nothing.
     int index=GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().nextEnemyIndex;
enemyAnim [index].gameObject.SetActive(true);
            enemyAnim[index].SetBool ("PlayerDance", true);
            enemyAnim[index].transform.position=enemyAnim[0].transform.position;

}
break;
        case GameConstants.EntranceModes.Bike:
            AnimateEnemiesFor ("Bike");
            // Enemy_ChangeStateOfExtraElements later sets Walking on this vehicle's Animator.
            bikeModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[1];

                bikeAnimatorEnemy = bikeModelEnemy.GetComponent<Animator>();
                if (isRumbleEnemyObject)
                {
                    int index = GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().nextEnemyIndex;
                    enemyAnim[index].gameObject.SetActive(true);
                    enemyAnim[index].SetBool("PlayerBike", true);
                    enemyAnim[index].transform.position = enemyAnim[0].transform.position;

                }

                break;
        case GameConstants.EntranceModes.Car:
            AnimateEnemiesFor ("Car");
            carModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[1];


                carAnimatorEnemy = carModelEnemy.GetComponent<Animator>();
                if (isRumbleEnemyObject)
                {
                    int index = GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().nextEnemyIndex;

                    // Only the Car case checks the chosen slot for null before using it.
                    if (enemyAnim[index] != null)
                    {
                        enemyAnim[index].gameObject.SetActive(true);
                        enemyAnim[index].SetBool("PlayerCar", true);
                        enemyAnim[index].transform.position = enemyAnim[0].transform.position;

                    }
                }

                break;

        case GameConstants.EntranceModes.Skateboard:
            AnimateEnemiesFor ("Skateboard");
            skateboardModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[1];

                skateboardAnimatorEnemy = skateboardModelEnemy.GetComponent<Animator>();
                if (isRumbleEnemyObject)
                {
                    int index = GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().nextEnemyIndex;
                    enemyAnim[index].gameObject.SetActive(true);
                    enemyAnim[index].SetBool("PlayerSkateboard", true);
                    enemyAnim[index].transform.position = enemyAnim[0].transform.position;
                }

                break;
        default:
            AnimateEnemiesFor ("Dance");
            if (isRumbleEnemyObject)
            {
                int index = GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().nextEnemyIndex;
                enemyAnim[index].gameObject.SetActive(true);
                enemyAnim[index].SetBool("PlayerDance", true);
                enemyAnim[index].transform.position = enemyAnim[0].transform.position;



            }

            break;
    }

        minActionBlend = 0;
        maxActionBlend = 6;
        for (int i = 0; i < maxIndexPlayers; i++) {
        // Unlike the player action roll, this one excludes 6, giving 0 to 5.
        randomBlend = Random.Range (minActionBlend, maxActionBlend);
        enemyAnim[i].SetFloat ("BlendValue", randomBlend);
}

        // The delays are the reverse of AnimatePlayer: 2 s for a rumble object and 6.4 s
        // otherwise.
        if (isRumbleEnemyObject)
            Invoke ("ChangeEnemyState", 2f);
    else
        Invoke ("ChangeEnemyState", 6.4f);
#endregion
    }

    /// <summary>
    /// Uses the same Player prefix as AnimatePlayersFor, so Car gives PlayerCar and enemy animators
    /// share the player parameter names. There is no null check on the array or its slots.
    /// </summary>
    void AnimateEnemiesFor(string mode)
    {
        mode = "Player" + mode;
        for (int i = 0; i < maxIndexPlayers; i++)
        {
            enemyAnim[i].SetBool(mode, true);
        }

    }
    /// <summary>
    /// Hands movement from the player root to the enemy root and sets isEnemyActive on the
    /// EntranceCamera singleton, which must exist by then.
    /// </summary>
    void ChangeEnemyState()
    {
        for (int i = 0; i < maxIndexPlayers; i++)
        {
            enemyAnim[i].SetBool("Walking", true);
        }

        int minWalkingBlend = 0;
        int maxWalkingBlend = 6;

        for (int i = 0; i < maxIndexPlayers; i++)
        {
            randomBlend = Random.Range(minWalkingBlend, maxWalkingBlend);
            enemyAnim[i].SetFloat("BlendValue", randomBlend);
        }
        Enemy_ChangeStateOfExtraElements();

        startMovePlayer = false;
        startMoveEnemy = true;
        EntranceCamera.instance.isEnemyActive = true;

    }

    /// <summary>
    /// Car and Skateboard use the enemy vehicle Animator without a null check, so AnimateEnemy must
    /// have cached it first; only Bike tolerates a missing one.
    /// </summary>
    void Enemy_ChangeStateOfExtraElements()
    {
        if (rotateTyreEvent != null)
            rotateTyreEvent();
        switch (PrefabsContainer.instance.gameConstants.entranceMode)
        {
            case GameConstants.EntranceModes.Dance:
                break;
            case GameConstants.EntranceModes.Bike:
                if (bikeAnimatorEnemy != null)
                    bikeAnimatorEnemy.SetBool("Walking", true);
                break;
            case GameConstants.EntranceModes.Car:
                carAnimatorEnemy.SetBool("Walking", true);
                break;
            case GameConstants.EntranceModes.Skateboard:

                skateboardAnimatorEnemy.SetBool("Walking", true);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves one root per frame, checking the player first. Movement is along world +Z at speed
    /// units per second, so speed 2 at 60 fps is about 0.033 units a frame, and the root also sinks
    /// 0.01 units per second on Y.
    /// </summary>
    private void Update()
    {

        if (startMovePlayer)
        {
            player.transform.Translate((Vector3.forward * speed) * (Time.deltaTime), Space.World);
            player.transform.position = new Vector3(player.transform.position.x, (player.transform.position.y - Time.deltaTime * 0.01f), player.transform.position.z);

        }
        else if (startMoveEnemy)
        {
            enemy.transform.Translate((Vector3.forward * speed) * (Time.deltaTime), Space.World);
            enemy.transform.position = new Vector3(enemy.transform.position.x, (enemy.transform.position.y - Time.deltaTime * 0.01f), enemy.transform.position.z);

        }
    }
}
