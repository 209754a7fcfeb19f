/*
 * Spawns the enemy wrestlers for the entrance scene, but only in the copy of this component whose
 * parent object is named after the stored entrance mode. For each player slot it instantiates the
 * selected wrestler prefab, gives it the EntranceController animator loaded from Resources,
 * records its animator and object, and places it under the parent that matches the mode.
 */
using System.Collections.Generic;
using UnityEngine;
public class EntranceEnemyInstantiate : MonoBehaviour {

	public Animator[] enemyAnimators;
	public Animator anim;

	public GameObject[] PlayersAvatar;
	private GameObject enemy;

	[System.Serializable]
	public class EnemyTransform
	{
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}
	public List<EnemyTransform> enemiesTransforms = new List<EnemyTransform>();

	public List<GameObject> Enemies = new List<GameObject>();

	public int nextIndex = 1;
	int maxIndexPlayers = 1;

	public GameObject Car, Bike,Skateboard;

	public static EntranceEnemyInstantiate instance;

	// Use this for initialization
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		// The parent's name is compared with the enum's ToString text, so a Car setup must sit
		// under an object named exactly Car; a copy that does not match skips all spawning and
		// leaves enemyAnimators as it was.
		if (transform.parent.name != PrefabsContainer.instance.gameConstants.entranceMode.ToString())
		{
			Debug.Log("Not instantiating Enemies because this is not the mode of entrance");
			return;
		}
		enemyAnimators = new Animator[PrefabsContainer.instance.gameConstants.TotalPlayers];

		int nextIndex = 1;

		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
		{
			int selectedEnemyID = PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i);
			enemy = Instantiate(PrefabsContainer.instance.Wrestlers[selectedEnemyID]);
			enemyAnimators[i] = enemy.GetComponent<Animator>();
			enemyAnimators[i].runtimeAnimatorController = Resources.Load("EntranceController") as RuntimeAnimatorController;
			Enemies.Add(enemy);
			enemy.name = "mixamorig:Hips";

			GameObject parentObject;
			bool isLocal = false;

			switch (PrefabsContainer.instance.gameConstants.entranceMode)
			{
				case GameConstants.EntranceModes.Dance:
					parentObject = gameObject;
					break;
				case GameConstants.EntranceModes.Bike:
					parentObject = Bike;
					break;
				case GameConstants.EntranceModes.Car:
					parentObject = Car;
					break;
				case GameConstants.EntranceModes.Skateboard:
					parentObject = Skateboard;
					break;
				default:
					parentObject = gameObject;
					break;
			}

			enemy.transform.parent = parentObject.transform;

			// Assigning the parent keeps the world pose, so these local values then replace it;
			// enemiesTransforms needs at least TotalPlayers entries, read by slot index.
			enemy.transform.localPosition = enemiesTransforms[i].position;
			enemy.transform.localEulerAngles = enemiesTransforms[i].rotation;
			enemy.transform.localScale = enemiesTransforms[i].scale;
		}
	}
}
