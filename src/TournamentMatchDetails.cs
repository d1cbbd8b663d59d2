/*
 * Per-match settings with no behavior: round name overrides, a final flag, a stadium, and AI
 * skill, performance, boost shot and ball values.
 */
using UnityEngine;

public class TournamentMatchDetails : MonoBehaviour {

	public bool roundNameOverride = false;
	public string nameOverride;

	public string nameOverrides;
	
	public bool final = false;

	public Tournament.StadiumsAll stadium;

	public bool useOverrides = false;
	public int AISkill;
	public float AIPerformance;
	public int boostShots;
	public int ball;
}
