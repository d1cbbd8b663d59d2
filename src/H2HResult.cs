using UnityEngine;

/// <summary>
/// One head-to-head round: the teams, their goals and the round number.
/// </summary>
public class H2HResult : MonoBehaviour {

	public string team1;
	public string team2;
	public int team1Score;
	public int team2Score;
	public int round;
}
