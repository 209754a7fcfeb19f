/*
 * Shows one of three mode panels on start according to the shared game mode.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
	public GameObject quickMode;
	public GameObject tournamentMode;
	public GameObject worldCupMode;

	// Use this for initialization
	void Start()
	{
		// Sudden death shows the tournament panel; modes other than these three leave every panel
		// as the scene set it.
		if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.QUICK_MATCH)
		{
			tournamentMode.SetActive(false);
			quickMode.SetActive(true);
			worldCupMode.SetActive(false);
		}
		else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH)
		{
			tournamentMode.SetActive(true);
			quickMode.SetActive(false);
			worldCupMode.SetActive(false);
		}
		else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.WORLDCUP)
		{
			worldCupMode.SetActive(true);
			quickMode.SetActive(false);
			tournamentMode.SetActive(false);
		}

	}

	// Update is called once per frame
	void Update()
	{

	}
}
