using System;

/// <summary>
/// One team of the clash tournament, as ClashConstants' team lists hold it and ClashGameStorage
/// saves it: its row in the bracket (0 is the local player's team) and the wrestlers it fields,
/// 1-based ids, two to a team as in ClashModeMenuListener.myTeams.
/// </summary>
[Serializable]
public class tournamentTeam
{
	public int teamNumber;
	public int[] players = new int[2];
}
