/*
 * Spawns wrestler prefabs under this object at set local poses and shares the resulting list with
 * other managers. Awake picks the path: tutorial mode spawns random wrestlers, and otherwise the
 * object's name chooses main enemies (PlayerEnemyIA) or substitute dummies (SecondaryEnemy), one
 * selected enemy per slot. Main enemies get bones attached and only the first stays active.
 * Dummies are named by slot and the first one is hidden. Rumble games also hand the list to the
 * parent's RampRumbleManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyInstantiationScript : MonoBehaviour {
    /// <summary>
    /// Set in every Awake, so the instance that wakes last is the one exposed.
    /// </summary>
    public static EnemyInstantiationScript Share;
    
    public Animator anim;

    public GameObject[] PlayersAvatar; //playerManager
    public GameObject enemy;
  
 

    

    /// <summary>
    /// One local pose per slot. Awake indexes this list by slot, so it needs at least TotalPlayers
    /// entries.
    /// </summary>
    public List<EnemyTransform> enemiesTransforms = new List<EnemyTransform>();
    public List<GameObject> Enemies = new List<GameObject>();  //Player Manager
    /// <summary>
    /// Slot names for substitute dummies. There are only five, so more than five players would
    /// index past the end.
    /// </summary>
    public string[] SubPlayers_Names = new string[5] { "P1", "P2", "P3", "P4", "P5" };
    public List<GameObject> HierarchyBones = new List<GameObject>();

    /// <summary>
    /// Local position, Euler rotation and scale applied to a spawned wrestler relative to this
    /// object.
    /// </summary>
    [System.Serializable]
    public class EnemyTransform
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
    }
   

    

    // Use this for initialization
    void Awake()
    {
        Share = this;
        // The int form of Random.Range excludes its upper bound, so each tutorial slot gets a
        // wrestler index from 4 to 9.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)      //When we are in Training Mode
        {
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                InstantiateMyEnemies(enemiesTransforms[i], Random.Range(4, 10), i);
            }
            // Starting at 1 leaves only the first spawned enemy visible.
            for (int i = 1; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                Enemies[i].SetActive(false);
            }
        }
        else
        {
            // Outside tutorial mode, an object with any other name spawns nothing.
            if (this.gameObject.name.Equals("PlayerEnemyIA"))               //When We Are Playing Enemy Prefab Gameobject
            {

                if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)       //Either Rumble Or Normal
                {
                    for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        int player = PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i);
                        InstantiateMyEnemies(enemiesTransforms[i], player, i);  //Instantiate And Keep Some Enemies Hidden
                    }

                    // The manager receives a reference to this list, not a copy.
                    this.transform.parent.gameObject.GetComponent<RampRumbleManager>().rumbleEnemiesReal = Enemies;
                    for (int i = 1; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        Enemies[i].SetActive(false);      //Only Showing First Enemy
                    }
                }
                else
                {
                    for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        int player = PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i);
                        InstantiateMyEnemies(enemiesTransforms[i], player, i);  //Instantiate And Keep Some Enemies Hidden
                    }
                    for (int i = 1; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        Enemies[i].SetActive(false);      //Only Showing First Enemy
                    }
                }

            }
            else if (this.gameObject.name.Equals("SecondaryEnemy"))                     //When We Are Playing Substitute Gameobject
            {

                if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                {
                    for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        int player = PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i);
                        InstantiateSubstituteEnemies(enemiesTransforms[i], player, i); //Instantiate And Keep Some Dummies Hidden
                    }

                    // The first enemy is in the ring, so its copy waits hidden while the others fight
                    // beside it (BGEnemiesFightManager); beaten ones come back fallen (SubstituteEnemyManager).
                    Enemies[0].SetActive(false);

                    this.transform.parent.gameObject.GetComponent<RampRumbleManager>().rumbleEnemiesDummies = Enemies;

                    // Runs after rumbleEnemiesDummies has been set on the same manager.
                    this.transform.parent.gameObject.GetComponent<RampRumbleManager>().waitAndStartRumbleEnemiesCome();
                }
                else
                {
                    for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
                    {
                        int player = PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i);
                        InstantiateSubstituteEnemies(enemiesTransforms[i], player, i); //Instantiate And Keep Some Dummies Hidden
                    }

                    Enemies[0].SetActive(false);       //Hiding First Dummy
                }
            }
        }
            
	}
    /// <summary>
    /// Spawns one wrestler chosen by ControllerScript.team2. Under an EntrancePlayers parent it
    /// sits 0.8 above this object. In the match scene it either becomes the primary enemy or, under
    /// SecondaryEnemy, fills the substitute manager's first own-player slot and is hidden.
    /// </summary>
    void InstantiateEnemy()                 //not in use
    {

        enemy = Instantiate(PrefabsContainer.instance.Wrestlers[ControllerScript.team2]);

        enemy.name = "mixamorig:Hips";    //As In Player Avatar The Name is Hips

        enemy.transform.parent = transform;

        enemy.transform.localScale = new Vector3(1, 1, 1);
        enemy.transform.localPosition = new Vector3(0, 0, 0);
        enemy.transform.eulerAngles = new Vector3(0, 0, 0);

        if (transform.parent.gameObject.tag == "EntrancePlayers")
        {
            enemy.transform.localPosition = new Vector3(0, 0.8f, 0);
            enemy.transform.localEulerAngles = new Vector3(0, 0, 0);
        }


        if (this.gameObject.name.Equals("PlayerEnemyIA") && Application.loadedLevelName.Equals("Wrestling_Match") && this.gameObject.tag != "EntrancePlayer")
        {
            LevelManager.instance.priEnemy = enemy;
            PrefabsContainer.instance.gameConstants.priEnemy = enemy;
        }
        if (this.gameObject.name.Equals("SecondaryEnemy") && Application.loadedLevelName.Equals("Wrestling_Match"))
        {
            GameObject.FindGameObjectWithTag("SubstituteEnemy").GetComponent<SubstituteEnemyManager>().ownPlayers[0] = enemy;
            enemy.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns the prefab at index player, applies the slot pose, attaches bones and appends the
    /// clone. Unless this object is tagged EntrancePlayer, LevelManager and gameConstants then get
    /// a reference to this same growing list after each spawn.
    /// </summary>
    public void InstantiateMyEnemies(EnemyTransform tPlayer, int player, int playerNumber)
    {

        enemy = Instantiate(PrefabsContainer.instance.Wrestlers[player]);

        // Parenting first makes the local values below relative to this object.
        enemy.transform.parent = transform;

        enemy.transform.localPosition = tPlayer.position;
        enemy.transform.localEulerAngles =  tPlayer.rotation;
        enemy.transform.localScale = tPlayer.scale;

        BoneScript.AttachBonesToEnemy(enemy.transform);   
		
        Enemies.Add(enemy);

        if (this.gameObject.tag != "EntrancePlayer")
        {
            if ((LevelManager.instance != null))
            {
                LevelManager.instance.Enemies = Enemies;
            }
            else
            {
                Debug.Log("Null Exception");
            }

            PrefabsContainer.instance.gameConstants.Enemies = Enemies;
        }

    }
    /// <summary>
    /// Same spawn and pose as InstantiateMyEnemies but without bone attachment; the list is
    /// published as LevelManager.Enemy_Substitutes.
    /// </summary>
    public void InstantiateSubstituteEnemies(EnemyTransform tPlayer, int player, int playerNumber)
    {
        enemy = Instantiate(PrefabsContainer.instance.Wrestlers[player]);
        enemy.transform.parent = transform;
        enemy.transform.localPosition = tPlayer.position;
        enemy.transform.localEulerAngles = tPlayer.rotation;
        enemy.transform.localScale = tPlayer.scale;

        Enemies.Add(enemy);
        if (this.gameObject.tag != "EntrancePlayer")
        {

            if ((LevelManager.instance != null))
            {
                LevelManager.instance.Enemy_Substitutes = Enemies;
            }
            else
            {
                Debug.Log("Null Exception");
            }

        }
        // Enemies[playerNumber] is the clone just added only while the list grows by one per slot
        // from empty, as in the Awake loops.
        Enemies[playerNumber].name = SubPlayers_Names[playerNumber];

    }


    /// <summary>
    /// Matches by tag, not by name. The match is added to HierarchyBones where it is found and
    /// again in each enclosing call, so a match two levels below the start is added three times.
    /// </summary>
    private Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.tag == name)
        {
            HierarchyBones.Add(current.gameObject);
            return current;
        }

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                HierarchyBones.Add(found.gameObject);
                return found;
            }
        }

        return null;
    }

}
