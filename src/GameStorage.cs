using System;

/// <summary>
/// The saved-game record ClashGameStorage keeps in its static storage field. The clash tournament
/// itself is saved as lists of tournamentTeam, so nothing is stored here yet.
/// </summary>
[Serializable]
public class GameStorage
{
}
