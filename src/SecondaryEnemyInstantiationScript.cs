/*
 * Spawns a wrestler model as a child of this object on Awake. In tutorial mode the model is
 * random; otherwise secTeam2 chooses it. The copy is renamed and placed at the parent's origin,
 * and it is raised when the parent is tagged for the entrance. In the Wrestling_Match scene it is
 * stored as a substitute, either shown through the substitute manager or hidden as the level's sub
 * enemy.
 */
using UnityEngine;

public class SecondaryEnemyInstantiationScript : MonoBehaviour
{
    public GameObject[] PlayersAvatar;
    public GameObject enemy;

    void Awake()
    {
		if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL){	
			// Integer Random.Range excludes 10, so the index is 3 to 9.
			enemy = Instantiate(PrefabsContainer.instance.Wrestlers[Random.Range(3,10)]);	
		}else {
		    // secTeam2 is 1-based, so a value of 1 picks Wrestlers[0].
		    enemy = Instantiate(PrefabsContainer.instance.Wrestlers[ControllerScript.secTeam2 - 1]);	
		}

        Animator anim = GetComponent<Animator>();

        enemy.name = "mixamorig:Hips";

        enemy.transform.parent = transform;

        enemy.transform.localScale = new Vector3(1, 1, 1);

        enemy.transform.localPosition = new Vector3(0, 0, 0);

        // World rotation is zeroed here. The entrance case below zeroes the local rotation
        // instead.
        enemy.transform.eulerAngles = new Vector3(0, 0, 0);

        if (transform.parent.gameObject.tag == "EntrancePlayers"){
            enemy.transform.localPosition = new Vector3(0, 0.8f, 0) ;
            enemy.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (gameObject.name.Equals("SecondaryEnemy") && Application.loadedLevelName.Equals("Wrestling_Match"))
        {
            GameObject.FindGameObjectWithTag("SubstituteEnemy").GetComponent<SubstituteEnemyManager>().ownPlayers[1] = enemy;

            enemy.SetActive(true);
        }

		if(gameObject.name.Equals("PlayerEnemyIA") && Application.loadedLevelName.Equals("Wrestling_Match")){

			LevelManager.instance.subEnemy = enemy;
			PrefabsContainer.instance.gameConstants.subEnemy = enemy;
			enemy.SetActive(false);
			PrefabsContainer.instance.gameConstants.subEnemy.SetActive(false);
		}
    }
}
