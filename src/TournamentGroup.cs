using UnityEngine;

/// <summary>
/// A group of a tournament as set up in the inspector: its name and its teams.
/// </summary>
[System.Serializable]
public class TournamentGroup {

	public string Name;

	public TournamentTeams[] Teams;
}
