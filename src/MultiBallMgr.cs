using UnityEngine;

/// <summary>
/// Runs the multi-ball challenge: one ball is launched from each GoalScorerNode, every ball that
/// enters a goal is ticked on the score board, and the last one ends the challenge.
/// </summary>
public class MultiBallMgr : MonoBehaviour {

	private int totalGoals = 0;

	public GameObject Ball1;

	public GoalScorerNode[] ballSpawns;

	Challenge _Challenge;

	public MatchGUIMgr _MatchGUIMgr;

	public GameObject[] ballArray;
	public ballSpeedStorage[] ballSpeedArray;

	public MultiballScoreBoard _MultiballScoreBoard;

	void Awake() {
		// The match ball is hidden and frozen, and both goals report their balls here.
		GameObject ball1 = GameObject.FindGameObjectWithTag("ball");
		if (ball1 != null) {
			ball1.renderer.enabled = false;
			ball1.collider.enabled = false;
			ball1.rigidbody.isKinematic = true;
		}
		GameObject.FindGameObjectWithTag("goal1").GetComponent<goalTrigger>()._MultiBallMgr = this;
		GameObject.FindGameObjectWithTag("goal2").GetComponent<goalTrigger>()._MultiBallMgr = this;

		_Challenge = FindObjectOfType(typeof(Challenge)) as Challenge;
	}

	void OnDestroy() {
		for (int i = 0; i < ballArray.Length; i++) {
			Destroy(ballArray[i]);
			ballArray[i] = null;
		}
	}

	void Start() {
		// The same nodes that MultiballScoreBoard counts for its ball tabs.
		ballSpawns = FindObjectsOfType(typeof(GoalScorerNode)) as GoalScorerNode[];
		ballArray = new GameObject[ballSpawns.Length];
		ballSpeedArray = new ballSpeedStorage[ballSpawns.Length];

		for (int i = 0; i < ballSpawns.Length; i++) {
			GameObject ballGO = Instantiate(Ball1) as GameObject;
			ballGO.name = "MultiBall" + i;
			ballArray[i] = ballGO;
			ballSpeedStorage _ballSpeedStorage = gameObject.AddComponent<ballSpeedStorage>();
			_ballSpeedStorage.Ball = ballGO;
			ballSpeedArray[i] = _ballSpeedStorage;

			ballGO.GetComponent<ballScript>().ShowBall(0.6f, Color.blue);
			ballGO.transform.position = ballSpawns[i].transform.position;
			ballGO.rigidbody.velocity = ballSpawns[i].Direction;
		}

		_MatchGUIMgr = GameObject.FindGameObjectWithTag("GameGUI").GetComponent<MatchGUIMgr>();
		_MultiballScoreBoard = _MatchGUIMgr._MultiballScoreBoard;
	}

	/// <summary>
	/// Called by a goal's trigger. The ball dissolves (its layer leaves 9 at once, so it cannot
	/// score twice) and the last ball ends the challenge.
	/// </summary>
	public void ballScored(GameObject ballGO) {
		if (System.Array.IndexOf(ballArray, ballGO) < 0) {
			return;
		}
		ballGO.GetComponent<ballScript>().hideBall(0.7f, Color.cyan);
		totalGoals++;

		if (_MultiballScoreBoard == null) {
			_MultiballScoreBoard = MatchGUIMgr.instance._MultiballScoreBoard;
		}
		_MultiballScoreBoard.ballSaved();

		if (totalGoals == ballArray.Length) {
			_Challenge.ChallengeEnd();
		}
	}

	/// <summary>
	/// Saves each ball's velocities and freezes it; Resume restores them.
	/// </summary>
	public void Pause() {
		foreach (var ballStore in ballSpeedArray) {
			ballStore.Velo = ballStore.Ball.rigidbody.velocity;
			ballStore.VeloAngle = ballStore.Ball.rigidbody.angularVelocity;
			ballStore.Ball.rigidbody.isKinematic = true;
		}
	}

	public void Resume() {
		foreach (var ballStore in ballSpeedArray) {
			ballStore.Ball.rigidbody.isKinematic = false;
			ballStore.Ball.rigidbody.velocity = ballStore.Velo;
			ballStore.Ball.rigidbody.angularVelocity = ballStore.VeloAngle;
		}
	}
}
