/*
 * Runs a ball-sorting challenge. Awake hides the normal match ball and turns off both goal
 * triggers. Start creates one ball per "waypoint" spawn and one target marker per
 * BallSorterTarget. Each ball gets a colour layer (24 red, 25 blue) and a ballSpeedStorage record
 * on this object, which Pause and Resume use. Targets report each scored ball back through
 * ballScored, which updates the scoreboard and ends the challenge once every spawned ball has
 * scored. OnDestroy removes the balls and markers this manager created.
 */
using Holoville.HOTween.Core;
using System.Linq;
using System;
using UnityEngine;

public class BallSorterMgr : MonoBehaviour {

    /// <summary>
    /// Counts every scored ball of either colour and is compared against ballSpawnsCount.
    /// </summary>
    private int totalGoals = 0;

    public GameObject Ball1;

    public bool ballPong;

    public GameObject[] ballSpawns;
    public int ballSpawnsCount;

    public GameObject Target;
    public GameObject targetSpawn;

    public GameObject shieldEffect;
    
    /// <summary>
    /// Found in Awake and later used to end the challenge.
    /// </summary>
    Challenge _Challenge;

    public MatchGUIMgr _MatchGUIMgr;

    public GameObject[] ballArray;
    /// <summary>
    /// One entry per ball, in the same index order as ballArray; Pause and Resume read it.
    /// </summary>
    public ballSpeedStorage[] ballSpeedArray;
    public GameObject[] targetsArray;

    public MultiballScoreBoard _MultiballScoreBoard;
    
	// Use this for initialization
	void Awake () 
    {  
        // Only the first object tagged "ball" is hidden, frozen and made non-colliding, so it
        // plays no part in this mode.
        GameObject ball1 = GameObject.FindGameObjectWithTag("ball");
        if (ball1 != null)
        {
            ball1.renderer.enabled = false;
            ball1.collider.enabled = false;
            ball1.rigidbody.isKinematic = true;
        }
        // Both goal objects must exist with a goalTrigger component, or this lookup throws.
        GameObject.FindGameObjectWithTag("goal1").GetComponent<goalTrigger>().enabled = false;
        GameObject.FindGameObjectWithTag("goal2").GetComponent<goalTrigger>().enabled = false;
        
        _Challenge = FindObjectOfType(typeof(Challenge)) as Challenge;

        if (shieldEffect != null)
        {
            // The assigned prefab reference is replaced by its spawned instance.
            shieldEffect = Instantiate(shieldEffect) as GameObject;
        }
	}

    /// <summary>
    /// Destroys only the balls and target markers created in Start, nulling each slot afterwards.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < ballArray.Length; i++)
        {
            Destroy(ballArray[i]);
            ballArray[i] = null;
        }

        for (int i = 0; i < targetsArray.Length; i++)
        {
            Destroy(targetsArray[i]);
            targetsArray[i] = null;
        }
    }


    void Start()
    {
        // Sorting by name gives the spawns, and so the ball indices and names, a repeatable order.
        ballSpawns = GameObject.FindGameObjectsWithTag("waypoint").OrderBy(go => go.name).ToArray();
        ballSpawnsCount = ballSpawns.Length;

        // Both arrays are sized to the spawn count. With no spawns they are empty and no balls are
        // made.
        ballArray = new GameObject[ballSpawnsCount];
        ballSpeedArray = new ballSpeedStorage[ballSpawnsCount];

        int counter = 0;

        Texture2D RedTexture = Resources.Load("ExtraTextures/RedBall_col_a") as Texture2D;
        Texture2D BlueTexture = Resources.Load("ExtraTextures/BlueBall_col_a") as Texture2D;

        foreach (var go in ballSpawns)
        { 
            GameObject ballGO = Instantiate(Ball1) as GameObject;
            ballArray[counter] = ballGO;
            // Each ball gets its own ballSpeedStorage component added to this manager's object,
            // not to the ball.
            ballSpeedStorage _ballSpeedStorage = this.gameObject.AddComponent<ballSpeedStorage>();
            _ballSpeedStorage.Ball = ballGO;
            ballSpeedArray[counter] = _ballSpeedStorage;

            ballGO.transform.position = go.transform.position;
            BallSorterBallSpawn _BallSorterBallSpawn = go.GetComponent<BallSorterBallSpawn>();
            // Every spawn needs a BallSorterBallSpawn component. Red balls go on layer 24 and blue
            // balls on layer 25; a target accepts only the layer of its own colour.
            if(_BallSorterBallSpawn._color == BallSorterBallSpawn.ballColor.RED){

                ballGO.layer = 24;
                ballGO.renderer.material.mainTexture = RedTexture;
                ballGO.renderer.material.SetColor("_echoBurnColor", Color.blue);
                ballGO.name = "RedBall" + counter;

            }else{

                ballGO.layer = 25;
                ballGO.renderer.material.mainTexture = BlueTexture;
                ballGO.renderer.material.SetColor("_echoBurnColor", Color.red);

                ballGO.name = "BlueBall" + counter;
            }

            counter++;
        }

        // One marker is created for each BallSorterTarget in the scene, whatever its colour.
        BallSorterTarget[] _BallSorterTarget = FindObjectsOfType(typeof(BallSorterTarget)) as BallSorterTarget[];
        targetsArray = new GameObject[_BallSorterTarget.Length];

        counter = 0;
        foreach (var bsTarget in _BallSorterTarget)
        {
            GameObject targetGO = Instantiate(Target) as GameObject;
            targetsArray[counter] = targetGO;

            // The target keeps this marker so it can later shrink or hide it along with itself.
            bsTarget.waypointTransform = targetGO.transform;

            if ((bsTarget._color == BallSorterTarget.ballColor.RED))
            {
                targetGO.renderer.material.SetColor("_RimColor", new Color(0.7f, 0f, 0f));
            }
            else
            {
                targetGO.renderer.material.SetColor("_RimColor", new Color(0f, 0f, 0.7f));
            }
            // The marker sits one unit above the target and grows from zero to the target's local
            // scale.
            targetGO.transform.position = bsTarget.transform.position + Vector3.up;
            ShowWaypoint(targetGO.transform, bsTarget.transform.localScale);

            counter++;
        }


        // Start assumes an object tagged "GameGUI" with a MatchGUIMgr exists; the challenge score
        // is reset to "0" there.
        _MatchGUIMgr = GameObject.FindGameObjectWithTag("GameGUI").GetComponent<MatchGUIMgr>();
        _MatchGUIMgr.updateChallengeScore("0");
        

        _MultiballScoreBoard = _MatchGUIMgr._MultiballScoreBoard;
    }

    public void ShowWaypoint(Transform _waypoint, Vector3 scale)
    {
        // Scale is set to zero first so the 0.75 s elastic tween always grows from nothing up to
        // the given scale.
        _waypoint.localScale = Vector3.zero;
        Holoville.HOTween.HOTween.To(_waypoint, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", scale).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
    }

    /// <summary>
    /// Makes the ball visible, collidable and simulated, places it at _pos, and sets its velocity
    /// directly to direction. Its material colour then fades to white over 0.75 s.
    /// </summary>
    public void SpawnBall(GameObject ballGO, Transform _pos, Vector3 direction, float power)
    { 
        ballGO.renderer.enabled = true;
        ballGO.collider.enabled = true;
        ballGO.rigidbody.isKinematic = false;

        ballGO.transform.position = _pos.position;
        ballGO.rigidbody.velocity = direction;

        Holoville.HOTween.HOTween.To(ballGO.renderer.material, 0.75f, new Holoville.HOTween.TweenParms().Prop("color", Color.white).Ease(Holoville.HOTween.EaseType.Linear));
    }

    /// <summary>
    /// The material fades to clear over 0.75 s, but collision and physics stop at once; the
    /// renderer stays enabled.
    /// </summary>
    public void hideBall(GameObject ballGO)
    {
        Holoville.HOTween.HOTween.To(ballGO.renderer.material, 0.75f, new Holoville.HOTween.TweenParms().Prop("color", Color.clear).Ease(Holoville.HOTween.EaseType.Linear));

        ballGO.collider.enabled = false;
        ballGO.rigidbody.isKinematic = true;
    }

    /// <summary>
    /// redBlue 0 means red and any other value means blue; the value is passed unchanged to the
    /// scoreboard.
    /// </summary>
    public void ballScored(int redBlue)
    {
        print("_BallSorterMgr ballScored" + redBlue);
        if (redBlue == 0)
        {
            print("red");
        }
        else
        {
            print("blue");
        }

        totalGoals++;

        // If Start has not stored a scoreboard yet, it is fetched from the static MatchGUIMgr
        // instance.
        if (_MultiballScoreBoard == null)
        {
            _MultiballScoreBoard = MatchGUIMgr.instance._MultiballScoreBoard;
        }
        _MultiballScoreBoard.ballSaved(redBlue);

        // The end check is an exact match: with 6 spawns, the sixth score calls ChallengeEnd.
        if (totalGoals == ballSpawnsCount)
        {
            _Challenge.ChallengeEnd();
        }
    }

    void updateScore()
    {
    }

    /// <summary>
    /// Each ball's linear and angular velocity is saved before it is made kinematic, so the motion
    /// can be restored later.
    /// </summary>
    public void Pause()
    {
        print("Pause BallSorter");

        foreach (var ballStore in ballSpeedArray)
        {
            ballStore.Velo = ballStore.Ball.rigidbody.velocity;
            ballStore.VeloAngle = ballStore.Ball.rigidbody.angularVelocity;
            ballStore.Ball.rigidbody.isKinematic = true;
        }
    }

    /// <summary>
    /// Each body is made non-kinematic first, so the physics engine moves it again with the
    /// velocities saved by Pause.
    /// </summary>
    public void Resume()
    {
        foreach (var ballStore in ballSpeedArray)
        {
            ballStore.Ball.rigidbody.isKinematic = false;
            ballStore.Ball.rigidbody.velocity = ballStore.Velo;
            ballStore.Ball.rigidbody.angularVelocity = ballStore.VeloAngle;
        }
    }

}
