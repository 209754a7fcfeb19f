/*
 * Drives the entrance selection menu: Start builds three sets of menu wrestlers under the object
 * tagged EntranceTarget (dancers in a row, riders on a car, riders on a bike), and the Select
 * methods then choose which set is visible. Each Select method writes its choice into the shared
 * gameConstants.entranceMode, moves the selector image onto its button, and for the vehicle modes
 * plays a sound when sound is on. DoneButton either loads gameplay and destroys the spawned
 * objects or steps back through ZUIManager, depending on the flag set by ShouldLoadGameplay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EntranceMenuManager : MonoBehaviour
{
    private enum EntranceMode { None, Dance, Car, Bike }
    private EntranceMode state;
    private GameConstants.EntranceModes eMode;

    [Serializable]
    public class PlayersTransform
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
    }
    public List<PlayersTransform> carPlayersTransform = new List<PlayersTransform>();
    public List<PlayersTransform> bikePlayersTransform = new List<PlayersTransform>();

    public GameObject danceButton, carButton, bikeButton;
    public GameObject targetPosition;
    public GameObject[] MenuDancingCharacters;
    /// <summary>
    /// Has exactly two slots, filled lazily by OnShow from MenuDancingCharacters.
    /// </summary>
    Animator[] menuDancingCharacters_Animator = new Animator[2];

    [SerializeField]
    private GameObject[] dancePlayers, carPlayers, bikePlayers;
    private GameObject car, bike;

    [SerializeField]
    private Animator[] dancePlayersAnim, carPlayersAnim, bikePlayersAnim;

    public AudioClip carSound, bikeSound;
    private AudioSource audioSource;

    public Image selector;

    public bool shouldLoadGameplay;

    private void OnEnable()
    {
    }
    private void OnDisable()
    {

    }

    void Start()
    {
        dancePlayers = new GameObject[PrefabsContainer.instance.gameConstants.TotalPlayers];
        carPlayers = new GameObject[PrefabsContainer.instance.gameConstants.TotalPlayers];
        bikePlayers = new GameObject[PrefabsContainer.instance.gameConstants.TotalPlayers];

        dancePlayersAnim = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];
        carPlayersAnim = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];
        bikePlayersAnim = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];

        // Must run before InitialiseAllMenuItems, which parents every spawned wrestler, the car
        // and the bike to this object.
        targetPosition = GameObject.FindGameObjectWithTag("EntranceTarget");
        selector.transform.position = danceButton.transform.position;
        // eMode starts at None and each Select method stores its mode, so selecting the shown mode
        // again returns early without replaying its sound, unless another screen changed the
        // stored entrance since.
        eMode = GameConstants.EntranceModes.None;
        audioSource = GetComponent<AudioSource>();

        // The three sets are built before any selection, because the Select methods index
        // dancePlayers, carPlayersAnim and bikePlayersAnim and toggle car and bike.
        InitialiseAllMenuItems();
        // Dance is selected and then Car, so the menu opens in car mode: the car is visible, the
        // dancers are hidden, the selector sits on the car button, and the car sound plays if
        // sound is on.
        SelectDancesEntrance();
        SelectCarEntrance();

        for (int i = 0; i < MenuDancingCharacters.Length; i++)
        {
            MenuDancingCharacters[i].GetComponent<Animator>().SetBool("PlayerDance", true);
        }
    }

    void Update()
    {
    }

    public void OnShow()
    {
        // Looks up each Animator only once; later calls reuse the cached slot.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            if (menuDancingCharacters_Animator[i]==null)
            {
                menuDancingCharacters_Animator[i] = MenuDancingCharacters[i].GetComponent<Animator>();

            }
        }

        for (int i = 0; i < MenuDancingCharacters.Length; i++)
        {
            menuDancingCharacters_Animator[i].SetBool("PlayerDance", true);
        }
    }

    private void InitialiseAllMenuItems()
    {
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            // Wrestler prefabs are taken by slot index here, not by the selected enemy, so slot i
            // always shows prefab i.
            GameObject DancePlayerInstance = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
            DancePlayerInstance.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;
            DancePlayerInstance.transform.parent = targetPosition.transform;
            DancePlayerInstance.transform.localPosition = Vector3.zero;
            DancePlayerInstance.transform.localEulerAngles = Vector3.zero;
            DancePlayerInstance.transform.localScale = Vector3.one;

            // This overwrites the zero position set above, spacing the dancers 2 units apart along
            // local x: slots 0, 1 and 2 stand at x = 0, 2 and 4.
            DancePlayerInstance.transform.localPosition = new Vector3(2*i,0,0);
            
            dancePlayers[i] = DancePlayerInstance;
            dancePlayersAnim[i] = DancePlayerInstance.GetComponent<Animator>();

            int[] Blends = { 3, 6 };
            // The int overload of Random.Range excludes the upper bound, so BlendValue gets 0 or
            // 1.
            int rand = UnityEngine.Random.Range(0, 2);
            dancePlayersAnim[i].SetBool("PlayerDance", true);
            dancePlayersAnim[i].SetFloat("BlendValue", rand);
        }

        car = Instantiate(PrefabsContainer.instance.EntranceCar, targetPosition.transform.position, Quaternion.identity);
        car.transform.parent = targetPosition.transform;
        car.transform.localPosition = Vector3.zero;
        // The car is turned 90 degrees about y under the target, while the bike below keeps a zero
        // rotation.
        car.transform.localEulerAngles = new Vector3(0,90,0);
        car.transform.localScale = Vector3.one;

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            GameObject carPlayerInstance = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
            carPlayerInstance.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;
            carPlayersAnim[i] = carPlayerInstance.GetComponent<Animator>();
            carPlayersAnim[i].SetBool("PlayerCar", true);
            // Riders are children of the car, so turning the car on or off shows or hides them
            // with it, and no per-rider toggling is needed.
            carPlayerInstance.transform.parent = car.transform;
            carPlayers[i] = carPlayerInstance;

            // carPlayersTransform, and bikePlayersTransform below, need at least TotalPlayers
            // entries, read by slot index.
            carPlayers[i].transform.localPosition = carPlayersTransform[i].position;
            carPlayers[i].transform.localRotation = Quaternion.Euler(carPlayersTransform[i].rotation);
            carPlayers[i].transform.localScale = carPlayersTransform[i].scale;
        }

        bike = Instantiate(PrefabsContainer.instance.EntranceBike, targetPosition.transform.position, Quaternion.identity);
        bike.transform.parent = targetPosition.transform;
        bike.transform.localPosition = Vector3.zero;
        bike.transform.localEulerAngles = Vector3.zero;
        bike.transform.localScale = Vector3.one;

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            GameObject bikePlayerInstance = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
            bikePlayerInstance.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;
            bikePlayerInstance.transform.parent = bike.transform;
            bikePlayersAnim[i] = bikePlayerInstance.GetComponent<Animator>();
            bikePlayersAnim[i].SetBool("PlayerBike", true);
            bikePlayers[i] = bikePlayerInstance;

            bikePlayers[i].transform.localPosition = bikePlayersTransform[i].position;
            bikePlayers[i].transform.localRotation = Quaternion.Euler(bikePlayersTransform[i].rotation);
            bikePlayers[i].transform.localScale = bikePlayersTransform[i].scale;
        }

    }

    public void SelectDancesEntrance()
    {
        if (eMode == GameConstants.EntranceModes.Dance && PrefabsContainer.instance.gameConstants.entranceMode == eMode)
            return;
        eMode = GameConstants.EntranceModes.Dance;
        // EntranceEnemyInstantiate.Awake compares this stored mode with its parent's name to
        // decide which setup spawns enemies.
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Dance;
        // The dancers are re-enabled one by one because the vehicle selections disable them
        // individually, and each gets a fresh random BlendValue of 0 or 1.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            dancePlayers[i].SetActive(true);
            int[] Blends = { 3, 6 };
            int rand = UnityEngine.Random.Range(0, 2);
            dancePlayersAnim[i].SetBool("PlayerDance", true);
            dancePlayersAnim[i].SetFloat("BlendValue", rand);
        }

        // Disable Car and bike
        car.SetActive(false);
        bike.SetActive(false);
        selector.transform.position = danceButton.transform.position;
    }

    public void SelectCarEntrance()
    {
        if (eMode == GameConstants.EntranceModes.Car && PrefabsContainer.instance.gameConstants.entranceMode == eMode)
            return;
        eMode = GameConstants.EntranceModes.Car;
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
        // Only one vehicle is active at a time; the dancers are hidden in the loop below.
        car.SetActive(true);
        bike.SetActive(false);

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            dancePlayers[i].SetActive(false);
            carPlayersAnim[i].SetBool("PlayerCar", true);
        }


        // The sound plays only when a vehicle mode is newly selected, because a repeat selection
        // returns early above.
        if (ControllerScript.isSoundOn())
            audioSource.PlayOneShot(carSound);

        selector.transform.position = carButton.transform.position;
    }

    public void SelectBikeEntrance()
    {
        if (eMode == GameConstants.EntranceModes.Bike && PrefabsContainer.instance.gameConstants.entranceMode == eMode)
            return;
        eMode = GameConstants.EntranceModes.Bike;
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Bike;
        // Mirrors SelectCarEntrance with the roles of car and bike swapped.
        car.SetActive(false);
        bike.SetActive(true);

        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            dancePlayers[i].SetActive(false);
            bikePlayersAnim[i].SetBool("PlayerBike", true);
        }

        if (ControllerScript.isSoundOn())
            audioSource.PlayOneShot(bikeSound);

        selector.transform.position = bikeButton.transform.position;
    }

    public void DoneButton()
    {
        // When gameplay is to load, the scene load is requested first and the menu objects are
        // destroyed afterwards; otherwise nothing is destroyed and the menu steps back.
        if (shouldLoadGameplay)
        {
            ControllerScript.LoadGamePlayScene();
            DestroyAllObjects();
        }
        else
        {
            ZUIManager.Instance.Back();
        }
    }

    public void ShouldLoadGameplay(bool shouldWe)
    {
        // Sets the flag that chooses DoneButton's branch.
        shouldLoadGameplay = shouldWe;
    }

    void DestroyAllObjects()
    {
        // The riders need no separate Destroy because destroying the car and the bike also
        // destroys their children.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            Destroy(dancePlayers[i]);
        }
        Destroy(car);
        Destroy(bike);
    }
}
