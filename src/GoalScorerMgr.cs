/*
 * Runs a goal-scoring challenge in which two ball instances take turns being in play. Awake clones
 * the two ball prefabs, links both goal triggers and both balls back to this manager, and switches
 * them into challenge and defence modes. Start collects the "waypoint" spawn nodes, launches Ball1
 * from the first one and resets the GUI score. Each later goalScore or goalMiss call moves to the
 * next spawn node, launches the idle ball from it, hides the other ball and flips ballPong. Update
 * copies the two dissolve values into the balls' materials every frame.
 */
using UnityEngine;
using System.Linq;

public class GoalScorerMgr : MonoBehaviour {

	/// <summary>
	/// Set in the inspector as prefabs; Awake overwrites Ball1 and Ball2 with their clones, so from
	/// then on they refer to scene instances.
	/// </summary>
	public GameObject Ball1;
	public GameObject Ball2;
	/// <summary>
	/// True while Ball1 is the ball in play; goalScore and goalMiss read it to pick which ball to
	/// launch next, then invert it.
	/// </summary>
	public bool ballPong = false;
	public GameObject[] ballSpawns;
	/// <summary>
	/// Index of the spawn node used most recently; it wraps back to 0 when it reaches
	/// ballSpawns.Length.
	/// </summary>
	public int ballSpawnsCount = 0;
	
	public MatchGUIMgr _MatchGUIMgr;

    public int goalsScored;
	
	public Material mat1;
	public Material mat2;
	/// <summary>
	/// Written to each material's "_DissolvePower" every frame, so any change to these fields shows
	/// on the next Update.
	/// </summary>
	public float dissolve1 = 0f;
	public float dissolve2 = 0f;

	/// <summary>
	/// Destroys the cloned balls along with the manager so they do not stay in the scene.
	/// </summary>
	void OnDestroy() {
        Destroy(Ball1);
        Ball1 = null;
        Destroy(Ball2);
        Ball2 = null;
    }
	void Awake () {
		
		GameObject ball = GameObject.FindGameObjectWithTag("ball");
		GameObject g01 = GameObject.FindGameObjectWithTag("goal1");
		GameObject g02 = GameObject.FindGameObjectWithTag("goal2");
		
		// Requires both "goal1" and "goal2" tagged objects to exist and to carry goalTrigger;
		// otherwise these calls throw.
		goalTrigger g01S = g01.GetComponent<goalTrigger>();
		goalTrigger g02S = g02.GetComponent<goalTrigger>();
		g01S._GoalScorerMgr = this;
		g02S._GoalScorerMgr = this;
		g01S.challengeMode = true;
		g02S.challengeMode = true;
        if (ball != null)
        {
        }
		Ball1 = GameObject.Instantiate(Ball1) as GameObject;
		Ball2 = GameObject.Instantiate(Ball2) as GameObject;
		Ball1.GetComponent<ballScript>().goalDefenceMode = true;
		Ball2.GetComponent<ballScript>().goalDefenceMode = true;
		// Ball2 starts hidden because Start launches Ball1 first, with ballPong set to true.
		Ball2.GetComponent<ballScript>().hideBall(0.01f);
		
		Ball1.GetComponent<ballScript>()._GoalScorerMgr = this;
		Ball2.GetComponent<ballScript>()._GoalScorerMgr = this;

        // Renderer.material returns a material that belongs only to that renderer, so the dissolve
        // values set in Update affect these two balls alone.
        mat1 = Ball1.renderer.material;
        mat2 = Ball2.renderer.material;
	}
	
	// Use this for initialization
	void Start () {
		// Sorting by name fixes the launch order. At least one waypoint is needed, because index 0
		// is read straight away.
		ballSpawns = GameObject.FindGameObjectsWithTag("waypoint").OrderBy(go=>go.name).ToArray();
		SpawnBall(Ball1, ballSpawns[0].transform , ballSpawns[0].GetComponent<GoalScorerNode>().Direction, ballSpawns[0].GetComponent<GoalScorerNode>().Power);
		ballPong = true;
		_MatchGUIMgr = GameObject.FindGameObjectWithTag("GameGUI").GetComponent<MatchGUIMgr>();
		_MatchGUIMgr.updateChallengeScore("0");
	}
	
	// Update is called once per frame
	void Update () {
		mat1.SetFloat("_DissolvePower", dissolve1);
		mat2.SetFloat("_DissolvePower", dissolve2);
	}
		
	/// <summary>
	/// The launch velocity is direction times power; for example, Direction (0,0,1) and Power 12
	/// give a velocity of (0,0,12).
	/// </summary>
	public void SpawnBall(GameObject ballGO, Transform _pos, Vector3 direction, float power){
		ballGO.GetComponent<ballScript>().ShowBall(0.6f, Color.blue);
		ballGO.transform.position = _pos.position;
		ballGO.rigidbody.velocity = direction * power;
	}
	public void hideBall(GameObject ballGO){
		ballGO.GetComponent<ballScript>().hideBall(0.7f, Color.cyan);
	}
	
	public void hideBallMiss(GameObject ballGO){
		ballGO.GetComponent<ballScript>().hideBall(0.7f, Color.red);
	}
	/// <summary>
	/// Example with 3 spawns and ballSpawnsCount at 2: the count becomes 3, wraps to 0, and the
	/// idle ball launches from node 0.
	/// </summary>
	public void goalScore(int End){
		ballSpawnsCount++;
        goalsScored++;
		updateScore();
		
		if(ballSpawnsCount >= ballSpawns.Length)
		{
			ballSpawnsCount = 0;
		}
		
		if(ballSpawnsCount < ballSpawns.Length)
		{
			if(ballPong)
			{
				SpawnBall(Ball2, ballSpawns[ballSpawnsCount].transform , ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Direction, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Power);
				hideBall(Ball1);
				ballPong = false;
			} else
			{
				SpawnBall(Ball1, ballSpawns[ballSpawnsCount].transform, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Direction, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Power);
				hideBall(Ball2);
				ballPong = true;
			}
		}
	}
	
	/// <summary>
	/// Follows the same rotation as goalScore, but leaves goalsScored unchanged and hides the
	/// outgoing ball in red instead of cyan.
	/// </summary>
	public void goalMiss(int End){
		ballSpawnsCount++;
		
		if(ballSpawnsCount >= ballSpawns.Length)
		{
			ballSpawnsCount = 0;
		}
		
		if(ballSpawnsCount < ballSpawns.Length)
		{
			if(ballPong)
			{
				SpawnBall(Ball2, ballSpawns[ballSpawnsCount].transform , ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Direction, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Power);
				hideBallMiss(Ball1);
				ballPong = false;
			} else
			{
				SpawnBall(Ball1, ballSpawns[ballSpawnsCount].transform, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Direction, ballSpawns[ballSpawnsCount].GetComponent<GoalScorerNode>().Power);
				hideBallMiss(Ball2);
				ballPong = true;
			}
		}
	}

    private void updateScore()
    {
        _MatchGUIMgr.updateChallengeScore(goalsScored);
    }
}
