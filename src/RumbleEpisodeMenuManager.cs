/*
 * Builds the rumble episode list: Start locks the first TotalInRumbleEpisodeNumber entries,
 * unlocks the first InRumbleEpisodeNumber, and scrolls to and marks the last unlocked one.
 * openRumbleLevel writes the episode settings into the shared gameConstants and stores enemy
 * indices for the first TotalPlayers fighters, then switches the mode to MAP_MATCH.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RumbleEpisodeMenuManager : MonoBehaviour
{
	public GameObject[] locks;
	public GameObject[] images;
	public ScrollRect scrollRect;
	public RectTransform contentPanel;
	public Image SelectedNow;
	List<int> selectedEnemies = new List<int>();

	void Start()
	{
		// Resets the rumble kill count each time this menu opens.
		PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalInRumbleEpisodeNumber; i++)
		{
			locks[i].SetActive(true);
		}
		// Runs after the locking loop so unlocking wins; with InRumbleEpisodeNumber 3, entries 0
		// to 2 unlock and entry 2 gets the scroll focus and the marker.
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.InRumbleEpisodeNumber; i++)
		{
			locks[i].SetActive(false);
			if (i == PrefabsContainer.instance.gameConstants.InRumbleEpisodeNumber - 1)
			{
				SnapTo(locks[i].transform.parent.GetComponent<RectTransform>());
				// Reparenting the marker to the episode image and zeroing its anchored position
				// places it at that image's anchor.
				SelectedNow.transform.parent = images[i].transform;
				SelectedNow.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			}
		}
	}
	public void SnapTo(RectTransform target)
	{
		Canvas.ForceUpdateCanvases();
		// Shifts the content so the target lines up with the scroll view, both world positions taken
		// into its space; ForceUpdateCanvases runs first so the layout positions are current.
		contentPanel.anchoredPosition = (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.position) - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
	}

	public void openRumbleLevel(int buttonNo)
	{

		// The rumble flag and a zero enemy count are set for every button; a number other than 1,
		// 2 or 3 changes only these and the mode.
		PrefabsContainer.instance.gameConstants.isPlayingRumbleGame = true;
		PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
		// Episodes 1 and 2 build the same enemy list and differ only in their episode numbers.
		if (buttonNo == 1)
		{
			PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
			PrefabsContainer.instance.gameConstants.TotalPlayers = 3;
			PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 1;
			PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 1;
			selectedEnemies.Clear();
			// Each value read from the Enemies table is decremented before storage, so a table
			// entry of 4 is saved as enemy index 3.
			int firstEnemy = CanvasManager.Enemies[1, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			int secondEnemy = CanvasManager.Enemies[2, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[3, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			secondEnemy = CanvasManager.Enemies[4, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[9, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			// Only the first TotalPlayers picks are saved: three for episodes 1 and 2.
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
			{
				PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i, (selectedEnemies[i]));
				Debug.LogError("saved : " + PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i));
			}
		}
		else if (buttonNo == 2)
		{
			PrefabsContainer.instance.gameConstants.TotalPlayers = 3;
			PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
			PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 2;
			PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 2;
			selectedEnemies.Clear();
			int firstEnemy = CanvasManager.Enemies[1, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			int secondEnemy = CanvasManager.Enemies[2, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[3, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			secondEnemy = CanvasManager.Enemies[4, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[9, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
			{
				PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i, (selectedEnemies[i]));
				Debug.LogError("saved : " + PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i));
			}
		}
		else if (buttonNo == 3)
		{
			// Episode 3 differs only in having five players, so all five built picks are saved.
			PrefabsContainer.instance.gameConstants.TotalPlayers = 5;
			PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
			PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 3;
			PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 3;
			selectedEnemies.Clear();
			int firstEnemy = CanvasManager.Enemies[1, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			int secondEnemy = CanvasManager.Enemies[2, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[3, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			secondEnemy = CanvasManager.Enemies[4, 1];
			secondEnemy--;
			selectedEnemies.Add(secondEnemy);
			firstEnemy = CanvasManager.Enemies[9, 0];
			firstEnemy--;
			selectedEnemies.Add(firstEnemy);
			for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
			{
				PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i, (selectedEnemies[i]));
				Debug.LogError("saved : " + PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i));
			}
		}
		PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.MAP_MATCH;
	}

}
