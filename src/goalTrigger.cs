using UnityEngine;

/// <summary>
/// The trigger inside a goal. Goal 1 (tag "goal1") is team 1's own goal, the one team 2 attacks,
/// so a ball entering it scores for team 2, and a ball entering goal 2 scores for team 1.
/// </summary>
public class goalTrigger : MonoBehaviour {

	public GoalScorerMgr _GoalScorerMgr;
	public MultiBallMgr _MultiBallMgr;
	public bool challengeMode;

	void OnTriggerEnter(Collider other) {
		// The engine also sends trigger messages to a disabled script, so a goal switched off
		// (the ball sorter) is tested here. Only a ball in play (layer 9) counts: a dissolving
		// ball is on layer 26.
		if (!enabled || other.gameObject.layer != 9) {
			return;
		}
		int team = gameObject.CompareTag("goal1") ? 2 : 1;
		if (_MultiBallMgr) {
			_MultiBallMgr.ballScored(other.gameObject);
		} else if (challengeMode) {
			_GoalScorerMgr.goalScore(team);
		} else {
			MatchMgr.instance.GoalScored(team);
		}
	}
}
