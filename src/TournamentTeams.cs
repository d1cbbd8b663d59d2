using UnityEngine;

/// <summary>
/// One team of a tournament, on its own object: the name that also names its flag and skin, its AI
/// goal range, its paint, and whether it is the player's team or already knocked out.
/// </summary>
public class TournamentTeams : MonoBehaviour {

	public string name_long;
	public int ID;

	public bool playersTeam;
	public bool knockedOut;

	/// <summary>
	/// A national team: its simulated goals come from minGoals up to maxGoals - 1 (TournamentMatch).
	/// </summary>
	public bool InterTeam;
	public int minGoals;
	public int maxGoals;

	public Color baseColor = Color.white;
	public PaintLayer[] layers;
}
