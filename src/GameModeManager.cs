/*
 * Holds static tournament state: the current mode, the match index, and a list of distinct
 * opponents drawn at random. tournamentRandomTeamSelection recurses until the list holds
 * tournamentTotalMatches names, and the reset method clears the list and index for a new run.
 */
using System.Collections;
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
	public static GameMode mode;

	public enum GameMode
	{
		QUICK_MATCH,
		TOURNAMENT,
		WORLDCUP,
		LEAGUE,
		SUDDEN_DEATH,	
		QUARTERFINAL,
		WCKNOCKOUTS
	}

	public static string tournamentMatchTitle(int matchNumber)
	{
		string[] matchName = { "Qualifying", "First Round", "Semi Final", "Final" };
		// matchNumber indexes directly, so valid values are 0 to 3; for example 2 gives "Semi
		// Final".
		return matchName[matchNumber];
	}

	public static string tournamentTeamsSkillLevelPercentage(int matchNumber)
	{
	    int[] skillLevels = new int[] {60, 70, 80, 90};
		// Adds 0 to 8 to the base, so match 1 yields a string from "70%" to "78%".
		return string.Empty + (skillLevels[matchNumber] + UnityEngine.Random.Range(0, 9)) + "%";
	}

	//Play list selection
	public static int tournamentMatchNumber = 0;
	public static int tournamentTotalMatches = 4;
	public static System.Collections.ArrayList tornamentPlayingTeams = new System.Collections.ArrayList();

	public static void tournamentRandomTeamSelection()
	{
		if (tornamentPlayingTeams == null)
		{
			tornamentPlayingTeams = new System.Collections.ArrayList();
		}
		string[] teams = ControllerScript.getArrayOfTeams();
		// The integer Range excludes its upper bound, so only the first nine team entries can be
		// drawn; a name already chosen or equal to team1 causes another draw.
		string teamName = teams[Random.Range(0, 9)];
		if (!tornamentPlayingTeams.Contains(teamName) && !teamName.Equals(ControllerScript.team1))
		{
			tornamentPlayingTeams.Add(teamName);
			Debug.Log(ControllerScript.team1 + " VS " + teamName);

			if (tornamentPlayingTeams.Count < GameModeManager.tournamentTotalMatches)
			{
				tournamentRandomTeamSelection();
			}
		}
		else
		{
			tournamentRandomTeamSelection();
		}

	}


	public static void tournamentQuitAndResetStaticVariables()
	{
		tornamentPlayingTeams.Clear();
		tournamentMatchNumber = 0;
	}
}
