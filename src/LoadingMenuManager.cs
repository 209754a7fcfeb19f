/*
 * Shows the fight texture only on the first loading screen after the shared shouldShowLoadTexture
 * flag is set, clearing the flag so later loads hide it.
 */
using UnityEngine;

public class LoadingMenuManager : MonoBehaviour
{
	public GameObject fightTexture;
	int randomNumber;

	void Start()
	{
		randomNumber = Random.Range(1, 4);
		if (PrefabsContainer.instance.gameConstants.shouldShowLoadTexture)
		{
			fightTexture.SetActive(true);
			PrefabsContainer.instance.gameConstants.shouldShowLoadTexture = false;
		}
		else
		{
			fightTexture.SetActive(false);
		}
	}

	void Update()
	{

	}
}
