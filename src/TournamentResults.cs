/*
 * Keeps one match result and saves its goal counts and processing flag to DData under fixed keys,
 * loading them back in Awake.
 */
using UnityEngine;

public class TournamentResults : MonoBehaviour {

	public TournamentTeams Team1;
	public TournamentTeams Team2;

	public int team1Goals;
	public int team2Goals;

	public bool canDraw;
	public bool played;

	public bool NeedsProcessing = false;

	void Awake() {
		LOAD();
	}

	private void RESET() {
		
	}
	public void SAVE() {
		// Only NeedsProcessing and the goals are stored; teams, canDraw and played are not, and
		// every instance shares the same keys.
		DData.SetInt("Results_NeedsProcessing",     bool2int(NeedsProcessing));
		DData.SetInt("Results_team1",               team1Goals);
		DData.SetInt("Results_team2",               team2Goals);
	}
	
	private void LOAD() {
		NeedsProcessing = int2bool(DData.GetInt("Results_NeedsProcessing"));
		
		team1Goals      = DData.GetInt("Results_team1");
		team2Goals      = DData.GetInt("Results_team2");
	}
	
	private int bool2int(bool _bool) {
		int _int            = 0;
		if (_bool) {
			_int            = 1;
		}
		return _int;
	}
	
	/// <summary>
	/// Only 1 reads as true; any other stored number gives false.
	/// </summary>
	private bool int2bool(int _int) {
		bool _bool          = false;
		if (_int == 1) {
			_bool           = true;
		}
		return _bool;
	}
}
