/*
 * Runs one match scene, with cars, a ball and two goals, from setup to the results screen. Awake
 * reads the static MatchSettings, spawns any challenge setup and the match ball, and sizes the
 * goals and camera zone from the layout for the loaded scene. Start places the cars and waits out
 * the intro camera. A chain of coroutines then waits on MatchGUIMgr's screen fade and GO light
 * before switching _state to start. Each frame Update steers the camera from cameraLoose and runs
 * the state machine chosen by matchType, which hands off to GoalScored, the reset coroutines and
 * the end-of-match methods through the shared _state, scores, matchTime, overTimeStarted and
 * cameraLoose. In the AI match, SAVE and LOAD keep the scores, clock and transforms in DData so an
 * interrupted match can resume, and ClearCon drops that record once the match ends.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Scene singleton: Awake stores this component in instance and OnDestroy sets it back to null, so
/// the static reference points at the live manager only between those two calls.
/// </summary>
public class MatchMgr : MonoBehaviour
{

    public static MatchMgr instance;

    /// <summary>
    /// Resource names of the ball prefabs under a Balls folder. Awake indexes this array with
    /// MatchSettings.matchBallType, or with H2HBallNumber in head-to-head play, so those values
    /// must be valid indices here.
    /// </summary>
    public string[] balls;

    /// <summary>
    /// Per-scene layouts. Awake applies the first layout whose names list contains the loaded scene
    /// name. When none matches, the goals, camera zone, grip and text colour keep their inspector
    /// values.
    /// </summary>
    public MatchLayout[] matchLayouts;

    public bool isGrass = false;

    public AudioClip grassSkid;

    public GameObject BallGO;

    /// <summary>
    /// Awake places Goal2 from the same layout as Goal1, mirrored on the x axis. The worked numbers
    /// are at that step.
    /// </summary>
    public Transform Goal1;

    public Transform Goal2;

    public Transform CameraZone;

    public Transform cameraTransform;

    public Camera mainCamera;

    /// <summary>
    /// Transforms handed to IntroCameraController.GameCameraHook. The single view serves most
    /// modes, the multi view serves matchType 3, and the mobile multi view serves local
    /// head-to-head.
    /// </summary>
    public Transform cameraPositionsSingle;

    public Transform cameraPositionsMulti;

    public Transform cameraPositionsMulti_Mobile;

    public Transform cameraEndAngle;

    public enum GameStyle
    {

        AIMatch,
        AIMatchChallenge,
        Waypoint,
        CannonDefence,
        GoalScore,
    }

    public GameStyle _GameStyle;

    // matchType codes (MatchSettings.MatchType): the AI match (0) is also the tournament, invitational and practice match.
    public static class MatchType
    {
        public const int NormalMatch = 0, Tournament = 0, invitational = 0, practice = 0, timeAttack = 1, goalAttack = 2, blockAttack = 3, multiBall = 5, ballSorter = 6;
    }

    // Challenge.getChallengeMode() codes: TIME, TIME_V2 and PRIZE are the timed modes 1, 5 and 6.
    public const int CHALLENGE_MODE_TIME = 1, CHALLENGE_MODE_SCORE = 2, CHALLENGE_MODE_OTHER = 3, CHALLENGE_MODE_VEHICLES = 4, CHALLENGE_MODE_TIME_V2 = 5, CHALLENGE_MODE_PRIZE = 6, CHALLENGE_MODE_CASH = 99;

    /// <summary>
    /// Current phase of play. The per-mode logic methods called from Update switch on it, and the
    /// coroutines advance it. A normal path runs starting, start, inPlay, goalScored during a
    /// reset, back to start, then OverTimeTriggered and OverTime for extra time, and finally Ended.
    /// </summary>
    public GameStateID _state;

    /// <summary>
    /// Helper transform created in Awake. Update parents it beside the camera and points it at a
    /// car with LookAt, which gives the rotation the camera eases toward.
    /// </summary>
    private Transform cameraNull;

    public Zone AiBoostZone;
    public Challenge _challenge;

    public TournamentResults _TournamentResults;

    /// <summary>
    /// ballScript of the match ball loaded in Awake. WaitAndresetAfterGoal calls it to end the
    /// golden and 2x ball effects after a goal.
    /// </summary>
    private ballScript _Ball;

    public Material TextMat;

    /// <summary>
    /// Online start polls this in WaitForPlayers and waits until it reaches 2 before any setup
    /// runs.
    /// </summary>
    public int playerCount;

    /// <summary>
    /// Both grips are 1 unless the matching MatchLayout in Awake supplies other values.
    /// </summary>
    public float surfaceSideGrip = 1f;
    public float surfaceForwardGrip = 1f;

    IntroCameraController _introCameraController;

    /// <summary>
    /// Set on the frame player one's boost makes the camera loose. When that boost ends, Update
    /// puts cameraLoose back to 0 and clears this flag.
    /// </summary>
    bool boosted = false;

    public Transform car1Transform;
    public Transform car2Transform;

    public CarInput car1Input;
    public CarInput car2Input;

    /// <summary>
    /// matchTime counts down from matchLength in the match modes. In the timed challenge modes it
    /// counts up from the near-zero start set in Awake, and GoalScorerLogic ends the run once it
    /// passes matchLength.
    /// </summary>
    public float matchLength = 60f;
    public float matchTime = 60f;
    /// <summary>
    /// Inverse of MatchSettings.overTime. When it is true, AIMatchLogic and AIMatchLogicLocal end a
    /// tied match at full time as a draw instead of going to extra time.
    /// </summary>
    public bool noOverTime = false;
    /// <summary>
    /// Set when extra time is triggered. WaitForGreenLit and WaitAndEnableCars read it to resume
    /// into OverTime instead of a normal kickoff, GameEndedLocal reads it to skip the full-time
    /// text, and SAVE and LOAD persist it.
    /// </summary>
    public bool overTimeStarted = false;

    public int matchScoreTeam1 = 0;
    public int matchScoreTeam2 = 0;

    /// <summary>
    /// Kickoff positions used at the start and after every goal or extra-time reset. A challenge's
    /// SpawnOverRide replaces team1Spawn in OfflineStart and JustAfterStart.
    /// </summary>
    public Transform team1Spawn;
    public Transform team2Spawn;

    public Transform team1End;
    public Transform team2End;

    /// <summary>
    /// After a goal the ball reappears on the side of the team that conceded, with a random offset
    /// added by WaitAndresetAfterGoal.
    /// </summary>
    public Transform ballSpawn_team1Side;
    public Transform ballSpawn_team2Side;

    public MatchSettings _MatchSettings;

    public Transform ball;

    public UILabel timeLable;

    public EndMatchSet _EndMatchSet;

    /// <summary>
    /// Switched off in Awake whenever a challenge setup exists, and switched back on only for
    /// matchType 4. While it is false, GoalScored ignores every goal, so scores and resets never
    /// happen.
    /// </summary>
    private bool GoalsEnabled = true;


    /// <summary>
    /// Camera mode read by Update. 0 eases back to the fixed view at FOV 55, and 1 or 2 turns
    /// toward car1 or car2 and zooms to FOV 25. Any other value, such as 3 during the end sequence,
    /// aims the FOV at 65 and leaves the rotation alone.
    /// </summary>
    public int cameraLoose = 0;

    /// <summary>
    /// Mode selector copied from MatchSettings.MatchType in Awake. OfflineStart turns 0 into -1 for
    /// local head-to-head, and Update dispatches on -1, 0 to 6 and 99.
    /// </summary>
    public int matchType = 0;

    /// <summary>
    /// Results-card totals, rebuilt from zero by SetupEndScreenMedalsAfter each time it runs.
    /// </summary>
    public int totalCash = 0;
    public int totalBalls = 0;

    public GoldenBallMgr _GoldenBallMgr;
    public TwoXBallMgr _TwoXBallMgr;
    private H2HResultsMgr _H2HResultsMgr;

    public PickUpMgr _PickUpMgr;
    /// <summary>
    /// Running totals for the results card. cashPickupTotal is paid out as cash and goldenBallTotal
    /// as balls; GoalScored adds to goldenBallTotal on golden-ball goals.
    /// </summary>
    public int cashPickupTotal;
    public int goldenBallTotal;

    /// <summary>
    /// Set to 1 by LOAD when DData holds an unfinished AI match (matchCon). Awake then flags a
    /// quick restart, and OfflineStart restores the saved scores, clock and transforms instead of
    /// using the spawns.
    /// </summary>
    private int shouldCon;

    /// <summary>
    /// Clears both references, so instance no longer refers to this destroyed manager.
    /// </summary>
    void OnDestroy()
    {
        _challenge = null;
        instance = null;
    }

    /// <summary>
    /// First half of an in-scene restart. It returns to starting, disables and stops car1, then
    /// reruns Awake to re-read MatchSettings. QuickRestartStart must follow to place the cars and
    /// restart the intro flow.
    /// </summary>
    public void QuickRestartAwake()
    {

        _state = MatchMgr.GameStateID.starting;
        car1Input.Disabled = true;
        car1Transform.rigidbody.velocity = Vector3.zero;
        car1Transform.rigidbody.angularVelocity = Vector3.zero;
        Awake();
    }
    /// <summary>
    /// Second half of the restart. It reruns Start, so it must come after QuickRestartAwake has
    /// refreshed the settings.
    /// </summary>
    public void QuickRestartStart()
    {
        Start();
    }

    /// <summary>
    /// Reads everything the match needs from the static MatchSettings before Start runs: resume
    /// data, scores and length, the challenge setup, the match ball and the scene layout.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameObject _GO = new GameObject();
        _GO.name = gameObject.name + "CameraNull";
        cameraNull = _GO.transform;

        // Stays false here, so the challenge setup below is always instantiated from the prefab.
        bool chalengeStraigIN = false;

        matchType = MatchSettings.MatchType;
        // Only a non-head-to-head AI match (matchType 0) checks for a saved match to continue.
        // LOAD fills shouldCon and overTimeStarted.
        if (PlayerPrefs.GetInt("H2HMode") == 0)
        {
            if (matchType == 0)
            {
                LOAD();
            }
        }

        // Resuming counts as a quick restart. WaitForIntroEnd then uses a 0.5 s GO light delay
        // instead of 1.5 s and skips tutorial pictures.
        if (shouldCon == 1)
        {
            MatchSettings.quickRestart = true;
        }

        InputMgr.instance.Hide();

        InputMgr.instance._2Player = MatchSettings.multiplayer;



        // Scores start from the MatchSettings statics. GameEnded writes the final score back into
        // them and Rematch clears them, so a reloaded scene starts from whatever they hold.
        matchScoreTeam1 = MatchSettings.matchScoreTeam1;
        matchScoreTeam2 = MatchSettings.matchScoreTeam2;
        matchLength = MatchSettings.matchLength;
        matchTime = matchLength;
        // Extra time is allowed exactly when MatchSettings.overTime is set.
        if (MatchSettings.overTime)
        {
            noOverTime = false;
        }
        else
        {
            noOverTime = true;
        }


        // A challenge scene. Goals are switched off, and matchType 4 turns them back on in
        // OfflineStart. matchTime starts at 0.0001 so the count-up modes begin near zero.
        if (MatchSettings._ChallengeSetup != null)
        {
            GameObject g = null;
            if (!chalengeStraigIN)
            {
                g = Instantiate(MatchSettings._ChallengeSetup) as GameObject;
                // Naming the instance after the prefab drops Unity's (Clone) suffix, so
                // _challenge.name matches the name WaitForIntroEnd builds its setup lookup from.
                g.name = MatchSettings._ChallengeSetup.name;

            }
            else
            {
                g = MatchSettings._ChallengeSetup.gameObject;
            }
            _challenge = g.GetComponent<Challenge>();
            GoalsEnabled = false;

            matchTime = 0.0001f;
        }

        // Head-to-head play always needs a match ball, whatever MatchSettings asked for.
        if (PlayerPrefs.GetInt("H2HMode") == 1)
        {
            MatchSettings.requiresMatchBall = true;
        }

        // Offline matches spawn their ball here. Online matches load none in this block.
        if (MatchSettings.requiresMatchBall)
        {
            if (!MatchSettings.onlineMatch)
            {
                if (PlayerPrefs.GetInt("H2HMode") == 0)
                {
                    // The ball type indexes balls; for example, 2 loads the prefab named by
                    // balls[2] from Resources/Balls.
                    int i = MatchSettings.matchBallType;

                    GameObject bl = Resources.Load("Balls/" + balls[i]) as GameObject;
                    BallGO = Instantiate(bl) as GameObject;
                    Debug.LogError("LOADING BALL " + balls[i]);
                    BallGO.name = "BALL";
                    ball = BallGO.transform;
                    // A newly instantiated root object's local position is its world position, so
                    // the ball starts at (0, 2, 0).
                    ball.transform.localPosition = Vector3.up * 2f;
                    _Ball = ball.GetComponent<ballScript>();
                    _Ball.matchBall = true;
                }
                else
                {
                    Debug.LogError("MatchSettings.matchBallType " + MatchSettings.H2HBallNumber);
                    int i = DData.GetInt("H2HballNumber");
                    i = MatchSettings.H2HBallNumber;

                    // Same load as the branch above, indexed by MatchSettings.H2HBallNumber.
                    GameObject bl = Resources.Load("Balls/" + balls[i]) as GameObject;
                    BallGO = Instantiate(bl) as GameObject;
                    Debug.LogError("LOADING BALL H2H" + balls[i]);
                    BallGO.name = "BALL";
                    ball = BallGO.transform;
                    ball.transform.localPosition = Vector3.up * 2f;
                    _Ball = ball.GetComponent<ballScript>();
                    _Ball.matchBall = true;
                }
            }

        }


        // Finds the layout for the loaded scene by comparing each layout's names with
        // Application.loadedLevelName.
        foreach (MatchLayout m in matchLayouts)
        {
            bool foundname = false;
            foreach (string n in m.names)
            {
                if (Application.loadedLevelName == n)
                {
                    print("Found = " + n);
                    CameraZone.localPosition = m.CameraZonePos;
                    CameraZone.localScale = m.CameraZoneScale;
                    Goal1.localPosition = m.GoalPos;
                    Goal1.localScale = m.GoalScale;
                    // Goal2 is Goal1's position scaled by (-1, 0, 0), so only x is mirrored and y
                    // and z become 0. For example, GoalPos (30, 1, 2) puts Goal1 at (30, 1, 2) and
                    // Goal2 at (-30, 0, 0). Both goals share GoalScale.
                    Goal2.localPosition = Vector3.Scale(m.GoalPos, Vector3.left);
                    Goal2.localScale = m.GoalScale;
                    isGrass = m.isGrass;
                    surfaceSideGrip = m.surfaceSideGrip;
                    surfaceForwardGrip = m.surfaceForwardGrip;
                    // TextMat is a material reference, so its colour changes for every renderer
                    // that uses that material. Each layout picks black or white.
                    if (m.useBlackText)
                    {
                        TextMat.SetColor("_Color", Color.black);
                    }
                    else
                    {
                        TextMat.SetColor("_Color", Color.white);
                    }
                    // Together with the break below and the check after the inner loop, this
                    // leaves both loops, so the first matching layout wins.
                    foundname = true;
                    break;
                }

            } if (foundname) { break; }

        }

    }

    /// <summary>
    /// Online matches hook the single camera view and wait until two players have joined before the
    /// same offline setup runs. All other matches set up at once.
    /// </summary>
    void Start()
    {
        if (MatchSettings.onlineMatch)
        {
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
            StartCoroutine(WaitForPlayers(2));


        }
        else
        {
            OfflineStart();
        }


        print("Start End");
    }

    /// <summary>
    /// Places both cars on their spawns with z forced to 0 and shows the scoreboard for 6.5 s.
    /// After 8 s it moves _state to start, where OnlineMatchLogic enables the disabled inputs.
    /// </summary>
    void OnlineStart()
    {

        car1Transform.position = team1Spawn.position;
        car2Transform.position = team2Spawn.position;
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.position = new Vector3(car1Transform.position.x, car1Transform.position.y, 0f);
        car2Transform.position = new Vector3(car2Transform.position.x, car2Transform.position.y, 0f);
        MatchGUIMgr.instance.showScoreBoard(6.5f);
        // WaitAndChangeStateSAFE sets _state to start once the 8 s have passed.
        StartCoroutine(WaitAndChangeStateSAFE(8f, _state, MatchMgr.GameStateID.starting, MatchMgr.GameStateID.start));
        car1Input.Disabled = true;
        car2Input.Disabled = true;
    }

    /// <summary>
    /// Polls playerCount once per frame. When the target count is reached it runs OfflineStart,
    /// which performs the shared car placement and intro flow.
    /// </summary>
    IEnumerator WaitForPlayers(int players)
    {
        while (playerCount < players)
        {
            yield return null;
        }
        print("CONNECTED");
        OfflineStart();
    }

    /// <summary>
    /// Looks up the object tagged ball and prepares it as the match ball the same way Awake does
    /// offline: 2 units up, with its ballScript flagged as matchBall.
    /// </summary>
    IEnumerator FindBall()
    {
        BallGO = GameObject.FindGameObjectWithTag("ball");
        while (BallGO == null)
        {
            yield return null;
        }
        Debug.LogError("FOUND BALL");
        ball = BallGO.transform;
        ball.transform.localPosition = Vector3.up * 2f;
        _Ball = ball.GetComponent<ballScript>();
        _Ball.matchBall = true;

    }

    /// <summary>
    /// Places the cars, either at their spawns or from a saved match. It then picks the intro
    /// camera hook and the mode-specific timing for matchType and starts WaitForIntroEnd, which
    /// leads to kickoff.
    /// </summary>
    void OfflineStart()
    {

        _introCameraController = gameObject.GetComponent<IntroCameraController>();

        print("MATCH MGR START");

        // Challenges may start player one elsewhere. JustAfterStart applies the same override
        // again one frame later, with lift and a physics reset.
        if (_challenge)
        {
            if (_challenge.SpawnOverRide != null)
            {
                team1Spawn = _challenge.SpawnOverRide;
            }
            else
            {
                print("Missing SpawnOveride");
            }
        }

        // Continues a saved AI match. Scores, clock and transforms come from the keys SAVE wrote,
        // and the cars stay disabled until the start state enables them.
        if (shouldCon == 1)
        {
            Debug.LogError("SHOULD CON CON - -- - -");
            matchScoreTeam1 = DData.GetInt("matchScoreTeam1");
            matchScoreTeam2 = DData.GetInt("matchScoreTeam2");
            matchTime = DData.GetFloat("matchTime");

            car1Transform.position = loadVector3("car1Transform.position");
            // Every car2 step is guarded by a null check, so a scene without a second car still
            // sets up.
            if (car2Transform != null)
            {
                car2Transform.position = loadVector3("car2Transform.position");
            }
            car1Transform.rotation = Quaternion.Euler(loadVector3("car1Transform.rotation.eulerAngles"));
            if (car2Transform != null)
            {
                car2Transform.rotation = Quaternion.Euler(loadVector3("car2Transform.rotation.eulerAngles"));
            }

            car1Input.Disabled = true;
            if (car2Transform != null)
            {
                car2Input.Disabled = true;
            }

            ball.position = loadVector3("ball.position");
            ball.rotation = Quaternion.Euler(loadVector3("ball.rotation.eulerAngles"));
        }
        else
        {
            Debug.LogError("NOT CON");
            // A fresh start puts each car on its spawn point and leaves input off until kickoff.
            car1Transform.position = team1Spawn.position;
            if (car2Transform != null)
            {
                car2Transform.position = team2Spawn.position;
            }
            car1Transform.rotation = team1Spawn.rotation;
            if (car2Transform != null)
            {
                car2Transform.rotation = team2Spawn.rotation;
            }
            car1Input.Disabled = true;
            if (car2Transform != null)
            {
                car2Input.Disabled = true;
            }
            // In the AI match each car's z is replaced by a random value between -3 and 3, so the
            // starting lanes vary from match to match.
            if (matchType == 0)
            {
                if (car1Transform != null)
                {
                    car1Transform.position = new Vector3(car1Transform.position.x, car1Transform.position.y, Random.Range(-3f, 3f));
                }
                if (car2Transform != null)
                {
                    car2Transform.position = new Vector3(car2Transform.position.x, car2Transform.position.y, Random.Range(-3f, 3f));
                }
            }
        }
        print("matchType = " + matchType);
        if (matchType == 0)
        {

            // OfflineStart reads H2HMode from DData, while Awake reads the PlayerPrefs key of the
            // same name. This branch turns the AI match into local head-to-head: matchType -1,
            // extra time always allowed, and a 0-0 start.
            if (DData.GetInt("H2HMode") == 1)
            {
                matchType = -1;
                noOverTime = false;
                matchScoreTeam1 = 0;
                matchScoreTeam2 = 0;
                gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsMulti_Mobile;
                StartCoroutine(WaitForIntroEnd());
            }
            else
            {
                // A plain AI match uses the single camera view. WaitForIntroEnd also shows the
                // boost gauge for it.
                gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
                StartCoroutine(WaitForIntroEnd());
            }

        }
        else if (matchType == 1)
        {
            StartCoroutine(WaitForIntroEnd());
            // The waypoint run uses the challenge intro animation set.
            _introCameraController.AnimSetName = "AnimSetChallenge";

            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
        }
        else if (matchType == 2)
        {
            // Goal scorer mode: the challenge timeLimit becomes matchLength, which GoalScorerLogic
            // compares with the rising matchTime.
            matchLength = _challenge.timeLimit;
            StartCoroutine(WaitForIntroEnd());

            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
        }
        else if (matchType == 3)
        {
            // Block attack: matchTime takes the challenge timeLimit, and the multi camera view is
            // used. WaitForIntroEnd also starts the cannons for this mode.
            matchTime = _challenge.timeLimit;
            StartCoroutine(WaitForIntroEnd());
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsMulti;
        }
        else if (matchType == 4)
        {
            // Challenge match: the clock counts down from timeLimit, the scores start from the
            // challenge's values, and the goals that Awake switched off are enabled again.
            matchTime = _challenge.timeLimit;
            matchScoreTeam1 = _challenge.startScoreTeam1;
            matchScoreTeam2 = _challenge.startScoreTeam2;
            GoalsEnabled = true;
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
            StartCoroutine(WaitForIntroEnd());
        }
        else if (matchType == 5)
        {
            // Multi-ball and ball sorter (6, below) only need the intro and the single camera
            // view; their clocks count up from the Awake start.
            StartCoroutine(WaitForIntroEnd());
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;

        }
        else if (matchType == 6)
        {
            StartCoroutine(WaitForIntroEnd());
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;

        }
        // The tutorial (99) has its own if, and WaitForIntroEnd shows its first objective instead
        // of the GO light.
        if (matchType == 99)
        {
            StartCoroutine(WaitForIntroEnd());
            gameObject.GetComponent<IntroCameraController>().GameCameraHook = cameraPositionsSingle;
        }



        print("match start End");
        // Runs one frame later so the challenge spawn override is applied after this placement.
        StartCoroutine(JustAfterStart());
    }


    /// <summary>
    /// Waits until the end of the frame, then moves car1 to the challenge's SpawnOverRide lifted 1
    /// unit. It clears car1's velocity and spin so the car starts at rest on the override.
    /// </summary>
    IEnumerator JustAfterStart()
    {
        yield return new WaitForEndOfFrame();
        if (_challenge)
        {
            if (_challenge.SpawnOverRide != null)
            {
                team1Spawn = _challenge.SpawnOverRide;
                Debug.LogError("SET");
                car1Transform.rigidbody.velocity = Vector3.zero;
                car1Transform.rigidbody.angularVelocity = Vector3.zero;
                car1Transform.position = team1Spawn.position + Vector3.up;
                car1Transform.rotation = team1Spawn.rotation;
            }
            else
            {
                print("Missing SpawnOveride");
            }
        }


    }

    /// <summary>
    /// Steers the camera from cameraLoose, then runs the per-mode logic for the current matchType.
    /// </summary>
    void Update()
    {
        // While the camera is in the fixed view, a boost by player one switches it to follow car1.
        if (cameraLoose == 0)
        {
            if (BoostInput.Player1Boost)
            {
                if (BoostInput.Player1Boost.boosting)
                {
                    cameraLoose = 1;
                    boosted = true;
                }
            }
        }
        // Only a loose view started by that boost is released here, and only once the boost has
        // ended.
        if (boosted)
        {
            if (BoostInput.Player1Boost)
            {
                if (!BoostInput.Player1Boost.boosting)
                {
                    cameraLoose = 0;
                    boosted = false;
                }
            }
        }


        // For cameraLoose 1 or 2, cameraNull sits at the camera parent's origin and LookAt gives
        // the rotation toward the car. The camera turns deltaTime × 0.5 of the way there each
        // frame, about 0.8 % of the remaining angle at 60 fps.
        if (cameraLoose != 0)
        {
            cameraNull.parent = cameraTransform.parent;
            cameraNull.transform.localPosition = Vector3.zero;
            // 65 stays the target only for modes other than 1 and 2, such as 3 during the end
            // sequence, so the FOV drifts toward 65 from the value WaitAndGameEnded set.
            targetFOV = 65f;
            if (cameraLoose == 1)
            {
                cameraNull.LookAt(car1Transform);
                cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, cameraNull.localRotation, Time.deltaTime * 0.5f);
                targetFOV = 25f;
            }
            if (cameraLoose == 2)
            {
                cameraNull.LookAt(car2Transform);
                cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, cameraNull.localRotation, Time.deltaTime * 0.5f);
                targetFOV = 25f;
            }

            // Mathf.Lerp with deltaTime closes that fraction of the gap each frame. At 60 fps,
            // going from 55 toward 25, the first step gives 55 + (25 − 55) / 60 = 54.5.
            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, targetFOV, Time.deltaTime);
        }
        else
        {
            // The fixed view eases back to FOV 55 and to the parent's rotation (identity) at the
            // same rates.
            targetFOV = 55f;
            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, targetFOV, Time.deltaTime);
            cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.identity, Time.deltaTime * 0.5f);
        }

        // Offline play runs the logic method for matchType once per frame. A matchType with no
        // case does nothing.
        if (!MatchSettings.onlineMatch)
        {
            switch (matchType)
            {
                case -1:
                    AIMatchLogicLocal();
                    break;
                case 0:
                    AIMatchLogic();
                    break;
                case 1:
                    WaypointLogic();
                    break;
                case 2:
                    GoalScorerLogic();
                    break;
                case 3:
                    GoalDefenceLogic();
                    break;
                case 4:
                    AIChallengeMatchLogic();
                    break;
                case 5:
                    MultiBallLogic();
                    break;
                case 6:
                    BallSorterLogic();
                    break;
                case 99:
                    TutorialLogic();
                    break;
            }
        }
        else
        {
            // Online matches ignore matchType and always run the online state machine.
            OnlineMatchLogic();
        }

    }

    /// <summary>
    /// Online match clock. It counts down in inPlay; at zero a tie goes to extra time and any other
    /// score ends the match. Extra time runs without a clock here.
    /// </summary>
    void OnlineMatchLogic()
    {
        switch (_state)
        {
            // Entered when a start delay sets start. It enables whichever inputs exist and begins
            // play.
            case GameStateID.start:
                if (car1Input)
                {
                    car1Input.Disabled = false;
                }
                if (car2Input)
                {
                    car2Input.Disabled = false;
                }
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime -= Time.deltaTime;

                // The clock only runs in inPlay, so it stops during goal resets and the GO
                // countdown.
                if (matchTime <= 0f)
                {
                    if (matchScoreTeam1 == matchScoreTeam2)
                    {
                        //extra time
                        _state = MatchMgr.GameStateID.OverTimeTriggered;
                        overTimeStarted = true;
                        MatchGUIMgr.instance.ShowMessageBoard(0f, "FULL TIME");
                        MatchGUIMgr.instance.HideMessageBoard(3f);
                        StartCoroutine(WaitAndresetAfterOverTimeTrigger(4.5f));


                    }
                    else
                    {

                        MatchGUIMgr.instance.ShowMessageBoard(0f, "FULL TIME");
                        OnlineGameEnded();
                        _state = MatchMgr.GameStateID.Ended;
                    }
                }

                break;
            case GameStateID.OverTime:


                break;


            default:
                break;
        }
    }


    /// <summary>
    /// Local head-to-head (matchType -1). It keeps the same clock as the AI match and also drives
    /// the head-to-head scoreboard time label, which shows Extra Time during overtime.
    /// </summary>
    void AIMatchLogicLocal()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                car2Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime -= Time.deltaTime;
                // Below 0.1 s the label shows 0:00 directly. Above that, timeToString formats the
                // time, so 75.4 s shows as 1:15.
                if (matchTime <= 0.1f)
                {
                    MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text = "0:00";
                }
                else
                {
                    MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text = timeToString(matchTime);
                }

                // With noOverTime the match ends at zero whatever the score, draws included.
                // Otherwise only a tie goes to extra time, and GoalScored ends it on the next
                // goal.
                if (matchTime <= 0f)
                {
                    if (noOverTime)
                    {
                        _state = GameStateID.Ended;
                        GameEndedLocal();
                        ClearCon();
                    }
                    else if (matchScoreTeam1 == matchScoreTeam2)
                    {
                        //extra time
                        _state = MatchMgr.GameStateID.OverTimeTriggered;
                        overTimeStarted = true;
                        MatchGUIMgr.instance.ShowExtraTime();
                        StartCoroutine(WaitAndresetAfterOverTimeTrigger(4.5f));


                    }
                    else
                    {
                        GameEndedLocal();
                        ClearCon();
                        _state = GameStateID.Ended;
                    }
                }

                break;
            case GameStateID.OverTime:
                MatchGUIMgr.instance._H2HScoreBoard.TimeLabel.text = "Extra Time";
                break;


            default:
                break;
        }
    }

    /// <summary>
    /// AI match (matchType 0). Start enables both cars. In inPlay the clock runs down, and at zero
    /// the match ends or, on a tie with extra time allowed, hands over to
    /// WaitAndresetAfterOverTimeTrigger. OverTime has no clock and lasts until GoalScored ends the
    /// match on the next goal.
    /// </summary>
    void AIMatchLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                car2Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime -= Time.deltaTime;
                // The clock stands still outside inPlay, so goal resets, pauses and the GO light
                // do not use up match time.
                if (matchTime <= 0f)
                {
                    if (noOverTime)
                    {
                        GameEnded();
                        _state = GameStateID.Ended;
                        // Wipes the resume record so a finished match is not continued on the next
                        // load.
                        ClearCon();
                    }
                    else if (matchScoreTeam1 == matchScoreTeam2)
                    {
                        //extra time
                        _state = MatchMgr.GameStateID.OverTimeTriggered;
                        overTimeStarted = true;
                        MatchGUIMgr.instance.ShowExtraTime();
                        StartCoroutine(WaitAndresetAfterOverTimeTrigger(4.5f));


                    }
                    else
                    {

                        GameEnded();
                        _state = GameStateID.Ended;
                        ClearCon();
                    }
                }
                break;
            case GameStateID.OverTime:


                break;


            default:
                break;
        }
    }

    /// <summary>
    /// Challenge match (matchType 4). It counts down from the challenge timeLimit. A tie at zero
    /// always goes to extra time, since noOverTime is not checked here; any other score ends
    /// through ChallengeEnded.
    /// </summary>
    void AIChallengeMatchLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                car2Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime -= Time.deltaTime;
                if (matchTime <= 0f)
                {
                    if (matchScoreTeam1 == matchScoreTeam2)
                    {
                        //extra time
                        _state = MatchMgr.GameStateID.OverTimeTriggered;
                        overTimeStarted = true;
                        StartCoroutine(WaitAndresetAfterOverTimeTrigger(4.5f));


                    }
                    else
                    {

                        ChallengeEnded();

                        _state = GameStateID.Ended;
                    }
                }
                break;
            case GameStateID.OverTime:


                break;


            default:
                break;
        }
    }

    /// <summary>
    /// Goal scorer mode. matchTime counts up from its near-zero start, and the first frame it
    /// exceeds matchLength (the challenge timeLimit) ends the challenge. ChallengeEnded ranks this
    /// mode by ChallengeScore, not by time.
    /// </summary>
    void GoalScorerLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                // For example, with a 60 s limit the run ends on the first frame after about 60 s
                // of inPlay time.
                matchTime += Time.deltaTime;
                if (matchTime > matchLength)
                {
                    ChallengeEnded();

                    _state = GameStateID.Ended;
                }
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waypoint run. It counts matchTime up as elapsed time, and nothing in this method ends the
    /// run. ChallengeEnded ranks the final matchTime, with lower being better.
    /// </summary>
    void WaypointLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime += Time.deltaTime;
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Block attack only starts play. No clock is kept here, so matchTime keeps the timeLimit
    /// OfflineStart set.
    /// </summary>
    void GoalDefenceLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Multi-ball counts matchTime up as elapsed time, and this method checks no end condition.
    /// ChallengeEnded ranks the time, with lower being better.
    /// </summary>
    void MultiBallLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime += Time.deltaTime;
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ball sorter works like multi-ball: elapsed time counts up with no end check here, and lower
    /// times rank better in ChallengeEnded.
    /// </summary>
    void BallSorterLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                matchTime += Time.deltaTime;
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The tutorial enables car1 and starts play with no clock.
    /// </summary>
    void TutorialLogic()
    {
        switch (_state)
        {
            case GameStateID.start:
                car1Input.Disabled = false;
                _state = MatchMgr.GameStateID.inPlay;
                break;
            case GameStateID.inPlay:
                break;
            case GameStateID.OverTime:


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ends an AI match. It sets up the end-of-match scene object, records win, loss or draw
    /// statistics, hides the HUD and pays out through SetupEndScreenMedals. It also publishes the
    /// final score and saves tournament results, then starts the camera sequence in
    /// WaitAndGameEnded.
    /// </summary>
    public void GameEnded()
    {
        Debug.LogError("GameEnd AI MATCH");
        ClearCon();
        // The end set is found by tag, so an object tagged End_MatchSet must exist in the scene.
        GameObject g = GameObject.FindGameObjectWithTag("End_MatchSet");
        _EndMatchSet = g.GetComponent<EndMatchSet>();

        _EndMatchSet._set.SetActive(true);
        // The two WC scenes move the set to 0.9 units up and turn it 180°. They hide its dome and
        // plane and switch to the set's second culling masks, which WaitAndGameEnded applies to
        // the camera.
        if (Application.loadedLevelName == "MatchScene_WC_Day")
        {
            g.transform.position = Vector3.up * 0.9f;
            g.transform.localRotation = Quaternion.Euler(0, 180, 0);
            _EndMatchSet.dome.SetActive(false);
            _EndMatchSet.plane.renderer.enabled = false;
            _EndMatchSet.masks = _EndMatchSet.masks2;
        }
        else if (Application.loadedLevelName == "MatchScene_WC_Night")
        {
            g.transform.position = Vector3.up * 0.9f;
            g.transform.localRotation = Quaternion.Euler(0, 180, 0);
            _EndMatchSet.dome.SetActive(false);
            _EndMatchSet.plane.renderer.enabled = false;
            _EndMatchSet.masks = _EndMatchSet.masks2;
        }

        // Exactly one of the three counters rises, since the three comparisons cover every score
        // pair.
        if (matchScoreTeam1 > matchScoreTeam2)
        {

            StatsTracker.Wins++;
        }
        if (matchScoreTeam1 < matchScoreTeam2)
        {

            StatsTracker.Loses++;
        }
        if (matchScoreTeam1 == matchScoreTeam2)
        {

            StatsTracker.Draws++;
        }
        //finally set the highest gdr
        StatsTracker.GoalDifRecord((int)StatsTracker.GoalDif);

        // Input, boost gauge, ball timer and pause button are hidden before the results appear,
        // and both cars are disabled.
        BallTimer.instance.Hide();
        MatchGUIMgr.instance.hidePauseButton();
        BoostGauge.instance.Hide();
        InputMgr.instance.Hide();
        car1Input.Disabled = true;
        car2Input.Disabled = true;

        // Cash and balls are credited here, before the end camera sequence starts.
        SetupEndScreenMedals();
        MatchGUIMgr.instance._FullTimeText.Play();

        // The final score goes back into MatchSettings, which Awake reads on the next load of the
        // scene.
        MatchSettings.matchEnded = true;
        MatchSettings.matchScoreTeam1 = matchScoreTeam1;
        MatchSettings.matchScoreTeam2 = matchScoreTeam2;
        // A player-one win sends the camera to follow car1. A loss or draw instead hides the
        // head-to-head scoreboard at once.
        if (matchScoreTeam1 > matchScoreTeam2)
        {
            cameraLoose = 1;
        }
        else
        {
            MatchGUIMgr.instance._H2HScoreBoard.HideQuick();
        }



        // When this object carries TournamentResults, the final goals are stored, flagged for
        // processing and saved.
        _TournamentResults = GetComponent<TournamentResults>();
        if (_TournamentResults != null)
        {
            _TournamentResults.team1Goals = matchScoreTeam1;
            _TournamentResults.team2Goals = matchScoreTeam2;
            _TournamentResults.NeedsProcessing = true;
            _TournamentResults.SAVE();
        }



        // The cut to the end set is timed by the screen fade inside this coroutine.
        StartCoroutine(WaitAndGameEnded(4.5f));


    }

    /// <summary>
    /// Replays the same scene from 0-0. Awake seeds the scores from MatchSettings, so the statics
    /// are cleared here together with the tournament goals, and NeedsProcessing is turned off
    /// before saving. Both steps happen only when TournamentResults is present.
    /// </summary>
    public void Rematch()
    {
        _TournamentResults = GetComponent<TournamentResults>();
        if (_TournamentResults != null)
        {
            _TournamentResults.team1Goals = 0;
            _TournamentResults.team2Goals = 0;

            MatchSettings.matchScoreTeam1 = 0;
            MatchSettings.matchScoreTeam2 = 0;


            _TournamentResults.NeedsProcessing = false;
            _TournamentResults.SAVE();
        }
        LoadingScreen.instance.LoadNewLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// End-of-match camera sequence. Once the screen is fully covered it moves the cars and camera
    /// onto the end set. It then uncovers the screen, shows the score text, and after the text
    /// finishes moving shows the results card and pans to a third camera point.
    /// </summary>
    IEnumerator WaitAndGameEnded(float waitTime)
    {

        // Each wait below polls MatchGUIMgr's fade state once per frame, so the steps only run
        // once the fade has reached that stage.
        MatchGUIMgr.instance.CoverScreen(4f, 2f);

        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.ScreenCovered)
        {
            yield return null;
        }

        // Lowers every shadowFollower's offset to -0.02 for the end set.
        shadowFollower[] ShadowFollowers = FindObjectsOfType(typeof(shadowFollower)) as shadowFollower[];
        for (int i = 0; i < ShadowFollowers.Length; i++)
        {
            ShadowFollowers[i].shadowOffset = -0.02f;
        }

        // Every CarInput in the scene is marked MatchEnded, not only the two cars held here.
        CarInput[] CarInputs = FindObjectsOfType(typeof(CarInput)) as CarInput[];
        for (int i = 0; i < CarInputs.Length; i++)
        {
            CarInputs[i].MatchEnded = true;
        }

        // car1 goes to Win_spawn and car2 to Lose_spawn, each 0.1 units up, with their motion
        // cleared.
        car1Transform.position = _EndMatchSet.Win_spawn.position + (Vector3.up * 0.1f);
        car2Transform.position = _EndMatchSet.Lose_spawn.position + (Vector3.up * 0.1f);
        car1Transform.rotation = _EndMatchSet.Win_spawn.rotation;
        car2Transform.rotation = _EndMatchSet.Lose_spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;


        // The camera is reparented to the end set, so the camera points and tweens that follow are
        // in the set's local space.
        cameraTransform.parent = _EndMatchSet.transform;
        cameraTransform.localPosition = _EndMatchSet.camera1.localPosition;
        cameraTransform.localRotation = _EndMatchSet.camera1.localRotation;
        // Applies the set's masks, which the WC scenes swapped for masks2 in GameEnded.
        mainCamera.cullingMask = (int)_EndMatchSet.masks;
        // Wheels are stopped and the engines may stall. Together with rpm 0 and maxPower 0 below,
        // the cars cannot drive off the set.
        car1Transform.GetComponent<CarDynamics>().stopWheels();
        car2Transform.GetComponent<CarDynamics>().stopWheels();
        car1Transform.GetComponent<Drivetrain>().canStall = true;
        car2Transform.GetComponent<Drivetrain>().canStall = true;

        car1Transform.GetComponent<Drivetrain>().rpm = 0;

        car2Transform.GetComponent<Drivetrain>().rpm = 0;

        // Velocities and wheels are cleared a second time after the drivetrain changes above.
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car1Transform.GetComponent<CarDynamics>().stopWheels();
        car2Transform.GetComponent<CarDynamics>().stopWheels();
        car1Transform.GetComponent<Drivetrain>().canStall = true;
        car2Transform.GetComponent<Drivetrain>().canStall = true;

        car1Transform.GetComponent<Drivetrain>().maxPower = 0;
        car2Transform.GetComponent<Drivetrain>().maxPower = 0;



        // A scaled-down UI uses FOV 62, otherwise 63. Update then eases it toward 65 while
        // cameraLoose is 3.
        if (UIScaler.scaledDown)
        {
            mainCamera.fieldOfView = 62f;
        }
        else
        {
            mainCamera.fieldOfView = 63f;
        }
        // Two tweens of 2.1 s with exponential ease-out move the camera's local position and
        // rotation to the second camera point.
        HOTween.To(cameraTransform, 2.10f, new TweenParms().Prop("localPosition", _EndMatchSet.camera2.localPosition).Ease(EaseType.EaseOutExpo));
        HOTween.To(cameraTransform, 2.10f, new TweenParms().Prop("localRotation", _EndMatchSet.camera2.localRotation).Ease(EaseType.EaseOutExpo));
        // 3 is neither 0, 1 nor 2, so Update stops easing the rotation back to identity or toward
        // a car and does not fight these tweens.
        cameraLoose = 3;
        yield return new WaitForEndOfFrame();




        // Uncovers the screen and waits until the fade reports FadingDone.
        MatchGUIMgr.instance.UncoverScreen(0f, 0.5f);
        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.FadingDone)
        {
            yield return null;
        }


        MatchGUIMgr.instance.ShowScoreText();

        // Waits for the score text's MoveWait to clear when that text exists. Without the text,
        // the card shows straight away.
        if (MatchGUIMgr.instance._ScoreBoardText)
        {
            while (MatchGUIMgr.instance._ScoreBoardText.MoveWait)
            {
                yield return null;
            }
        }

        MatchGUIMgr.instance.ShowMatchResultsCardNow();
        MatchGUIMgr.instance.ShowTopBarCash();


        // A 2.4 s ease-in-out pan to the third camera point runs while the results are on screen.
        HOTween.To(cameraTransform, 2.40f, new TweenParms().Prop("localPosition", _EndMatchSet.camera3.localPosition).Ease(EaseType.EaseInOutExpo));
        HOTween.To(cameraTransform, 2.40f, new TweenParms().Prop("localRotation", _EndMatchSet.camera3.localRotation).Ease(EaseType.EaseInOutExpo));

        car1Input.Disabled = true;
        car2Input.Disabled = true;
        MatchGUIMgr.instance.ShowResults();

    }

    /// <summary>
    /// Prepares the AI match results card: it hides the top bar and pause button and creates the
    /// card. It fills the bonus rows one frame later in SetupEndScreenMedalsAfter.
    /// </summary>
    void SetupEndScreenMedals()
    {


        MatchGUIMgr.instance.HideTopBar();

        MatchGUIMgr.instance.hidePauseButton();


        MatchGUIMgr.instance.CreateAiMatchEnd();
        print("SetupEndScreenMedals SetupEndScreenMedals SetupEndScreenMedals SetupEndScreenMedals");

        MatchGUIMgr.instance.ShowMatchResultsCardGO();

        StartCoroutine(SetupEndScreenMedalsAfter());



    }

    /// <summary>
    /// Fills the six bonus rows and credits the total. Cash is 200 for a win, 50 for a draw, 25 per
    /// player-one goal, 150 for a clean sheet, plus cash pickups, plus the decal bonus on that sum.
    /// Golden balls go to the ball total, not to cash.
    /// </summary>
    IEnumerator SetupEndScreenMedalsAfter()
    {
        // Waits until the end of the frame, so the rows are filled after the card created in
        // SetupEndScreenMedals.
        yield return new WaitForEndOfFrame();
        totalCash = 0;
        totalBalls = 0;

        // A win also starts the delayed match-win call in Moment_Match_WinAfter.
        if (matchScoreTeam1 > matchScoreTeam2)
        {
            StartCoroutine(Moment_Match_WinAfter());
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].title.text = Language.Get("MATCH_WIN", "MAIN_MENU");
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount = 200;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount.ToString();
            totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount;
        }
        // A loss shows 0 in row 0 and adds nothing to totalCash.
        if (matchScoreTeam1 < matchScoreTeam2)
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].title.text = Language.Get("MATCH_LOST", "MAIN_MENU");
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount = 0;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount.ToString();
        }
        if (matchScoreTeam1 == matchScoreTeam2)
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].title.text = Language.Get("MATCH_DRAW", "MAIN_MENU");
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount = 50;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount.ToString();
            totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[0].amount;
        }
        // Row 1 pays 25 per player-one goal, so 3 goals give 75. With no goals the row reads x0
        // and pays 0.
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].title.text = Language.Get("GOALS", "MAIN_MENU") + " x" + matchScoreTeam1.ToString();
        if (matchScoreTeam1 > 0)
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].amount = matchScoreTeam1 * 25;
            totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].amount;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].amount.ToString();
        }
        else
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].title.text = Language.Get("GOALS", "MAIN_MENU") + " x0";
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].amount = 0;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[1].amount.ToString();
        }

        // The clean sheet pays 150 whenever team 2 scored nothing, a 0-0 draw included, which
        // totals 50 + 0 + 150 = 200 before pickups.
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].title.text = Language.Get("CLEAN_SHEET", "MAIN_MENU");
        if (matchScoreTeam2 == 0)
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].amount = 150;
            totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].amount;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].amount.ToString();
        }
        else
        {
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].amount = 0;
            MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[2].amount.ToString();
        }
        // Pickup cash is added before the decal bonus, so the bonus includes it.
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[3].title.text = Language.Get("CASH_PICKUPS", "MAIN_MENU");
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[3].amount = cashPickupTotal;
        totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[3].amount;
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[3].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[3].amount.ToString();

        // Golden goals are shown in their own row but are not added to totalCash. They reach the
        // player through totalBallAmount below.
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[4].title.text = Language.Get("GOLDEN_GOALS", "MAIN_MENU");
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[4].amount = goldenBallTotal;
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[4].iconSprite.spriteName = "goldenBall";

        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[4].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[4].amount.ToString();

        // The decal bonus is the floor of decalBonus × cash so far. For a 3-0 win with 40 pickup
        // cash and decalBonus 0.1, that is 200 + 75 + 150 + 40 = 465, the bonus is floor(46.5) =
        // 46, and the total is 511.
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[5].title.text = Language.Get("DECAL_BONUS", "MAIN_MENU") + " :" + Mathf.FloorToInt(MatchSettings.decalBonus * 100f) + "%";
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[5].amount = Mathf.FloorToInt(totalCash * MatchSettings.decalBonus);
        totalCash += MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[5].amount;
        MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[5].cashLable.text = MatchGUIMgr.instance._MatchResultsCard.MatchResultsCardBonuss[5].amount.ToString();

        MatchGUIMgr.instance._MatchResultsCard.totalAmount = totalCash;
        // totalBalls was reset to 0 above, so the ball total equals goldenBallTotal.
        MatchGUIMgr.instance._MatchResultsCard.totalBallAmount = totalBalls + goldenBallTotal;

        // The credits happen as soon as the rows are filled, before the results card is shown.
        CashMgr.addBall(MatchGUIMgr.instance._MatchResultsCard.totalBallAmount, false);
        CashMgr.addCash(totalCash, false);
    }

    /// <summary>
    /// Builds the head-to-head results screen. It sets the score and team labels, then, when an
    /// H2HResultsMgr object exists, adds this match as a new round under it and rebuilds the grid
    /// of every round with running win totals.
    /// </summary>
    void SetupEndScreenMedalsH2H()
    {
        MatchGUIMgr.instance.CreateH2HEnd();
        // The series is found by object name, so without an object named H2HResultsMgr only the
        // labels are set.
        GameObject g = GameObject.Find("H2HResultsMgr");
        if (g)
        {
            _H2HResultsMgr = g.GetComponent<H2HResultsMgr>();
        }

        //set Lables
        MatchGUIMgr.instance._H2HMatchWinScreen.Lable_Score.GetComponent<UILabel>().text = matchScoreTeam1 + " - " + matchScoreTeam2;
        MatchGUIMgr.instance._H2HMatchWinScreen.Lable_Team1.GetComponent<UILabel>().text = MatchSettings.team1NameLong;
        MatchGUIMgr.instance._H2HMatchWinScreen.Lable_Team2.GetComponent<UILabel>().text = MatchSettings.team2NameLong;
        // Starts the grid 1300 units below its place.
        MatchGUIMgr.instance._H2HMatchWinScreen.Grid.transform.localPosition = Vector3.down * 1300f;




        // Every CarInput in the scene is marked MatchEnded.
        CarInput[] CarInputs = FindObjectsOfType(typeof(CarInput)) as CarInput[];
        for (int i = 0; i < CarInputs.Length; i++)
        {
            CarInputs[i].MatchEnded = true;
        }

        if (_H2HResultsMgr)
        {

            // Clears the grid's old tabs before it is rebuilt.
            for (int i = 0; i < MatchGUIMgr.instance._H2HMatchWinScreen.Grid.transform.childCount; i++)
            {
                Destroy(MatchGUIMgr.instance._H2HMatchWinScreen.Grid.transform.GetChild(i).gameObject);
            }

            // The round number is one more than the number of earlier results under the series
            // object. For example, two earlier results make this round 3.
            int matchRound = 1;
            for (int i = 0; i < g.transform.childCount; i++)
            {



                matchRound++;
            }
            //add current result
            GameObject _GO = Instantiate(_H2HResultsMgr.ResultPrefab) as GameObject;
            // Parented under the series object, so the loop below lists it with the earlier
            // rounds.
            _GO.transform.parent = g.transform;
            H2HResult _H2HResult = _GO.GetComponent<H2HResult>();
            _H2HResult.team1 = MatchSettings.team1NameLong;
            _H2HResult.team2 = MatchSettings.team2NameLong;
            _H2HResult.team1Score = matchScoreTeam1;
            _H2HResult.team2Score = matchScoreTeam2;
            _H2HResult.round = matchRound;
            MatchGUIMgr.instance._H2HMatchWinScreen.Lable_Tournament_Round.GetComponent<UILabel>().text = Language.Get("ROUND_LOW", "MAIN_MENU") + " " + matchRound;

            int team1WINS = 0;
            int team2WINS = 0;
            int childCount = 0;

            GameObject _H2HSlot;
            // One H2HResultslTab, loaded from Resources, is created per stored result, this round
            // included.
            _H2HSlot = Resources.Load("H2HResultslTab") as GameObject;
            // For each result the tab's labels are set and the tab is named after its round, so
            // the sorted grid orders the tabs by that name.
            foreach (Transform child in g.transform)
            {
                childCount++;
                H2HResult H2HResult = child.GetComponent<H2HResult>();
                GameObject _GO_SlotSpecific = Instantiate(_H2HSlot) as GameObject;
                _GO_SlotSpecific.transform.parent = MatchGUIMgr.instance._H2HMatchWinScreen.Grid.transform;
                _GO_SlotSpecific.transform.localScale = Vector3.one;
                H2HResultslTab _H2HResultslTab = _GO_SlotSpecific.GetComponent<H2HResultslTab>();
                _H2HResultslTab.Team1Lable.text = H2HResult.team1;
                _H2HResultslTab.Team2Lable.text = H2HResult.team2;
                _H2HResultslTab.Score1Lable.text = H2HResult.team1Score.ToString();
                _H2HResultslTab.Score2Lable.text = H2HResult.team2Score.ToString();
                _H2HResultslTab.RoundLable.text = H2HResult.round.ToString();
                _GO_SlotSpecific.name = H2HResult.round.ToString();
                // Any result that is not a team-1 win, draws included, adds to team2WINS.
                if (H2HResult.team1Score > H2HResult.team2Score)
                {
                    team1WINS++;
                }
                else
                {
                    team2WINS++;
                }
            }
            _H2HSlot = null;

            // The grid is sorted in reverse by name and repositioned; the totals table is
            // repositioned too.
            UIGrid _GRID = MatchGUIMgr.instance._H2HMatchWinScreen.Grid.GetComponent<UIGrid>();
            _GRID.sorted = true;
            _GRID.reverseSorted = true;
            _GRID.repositionNow = true;
            MatchGUIMgr.instance._H2HMatchWinScreen.Team1Total.text = team1WINS.ToString();
            MatchGUIMgr.instance._H2HMatchWinScreen.Team2Total.text = team2WINS.ToString();
            MatchGUIMgr.instance._H2HMatchWinScreen.totalTable.repositionNow = true;


        }
    }

    /// <summary>
    /// Ends a local head-to-head match. It hides input, pause button and scoreboard, publishes the
    /// score, disables both cars, and builds the head-to-head results after 3.5 s.
    /// </summary>
    public void GameEndedLocal()
    {
        InputMgr.instance.Hide();
        print("GameEnd H2H");
        MatchGUIMgr.instance._PauseButton.Hide();
        MatchGUIMgr.instance._H2HScoreBoard.Hide();
        MatchSettings.matchEnded = true;
        // An extra-time finish skips the full-time text. That match ended on a goal, not on the
        // clock.
        if (!overTimeStarted)
        {
            MatchGUIMgr.instance._FullTimeText.Play();
        }
        MatchSettings.matchScoreTeam1 = matchScoreTeam1;
        MatchSettings.matchScoreTeam2 = matchScoreTeam2;
        car1Input.Disabled = true;
        car2Input.Disabled = true;

        StartCoroutine(WaitAndGameEndedLocal(3.5f));
    }

    /// <summary>
    /// After the wait, both cars are disabled again and the head-to-head results screen is built.
    /// </summary>
    IEnumerator WaitAndGameEndedLocal(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        car1Input.Disabled = true;
        car2Input.Disabled = true;
        SetupEndScreenMedalsH2H();

    }

    /// <summary>
    /// Ends an online match. It publishes the score, points the camera at the winning car and fades
    /// the screen, then moves everything to the end positions after 4.5 s.
    /// </summary>
    public void OnlineGameEnded()
    {
        MatchSettings.matchEnded = true;
        MatchSettings.matchScoreTeam1 = matchScoreTeam1;
        MatchSettings.matchScoreTeam2 = matchScoreTeam2;
        // OnlineMatchLogic only ends a match that is not tied, so cameraLoose 2 here follows team
        // 2's winning car.
        if (matchScoreTeam1 > matchScoreTeam2)
        {
            cameraLoose = 1;
        }
        else
        {
            cameraLoose = 2;
        }
        MatchGUIMgr.instance.ScreenFade(4f, 0.5f, 1f);
        StartCoroutine(WaitAndOnlineGameEnded(4.5f));

    }
    /// <summary>
    /// After the wait, the camera returns to the fixed view and the cars are placed on their end
    /// points with their motion cleared.
    /// </summary>
    IEnumerator WaitAndOnlineGameEnded(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        cameraLoose = 0;
        car1Transform.position = team1End.position;
        car2Transform.position = team2End.position;
        car1Transform.rotation = team1End.rotation;
        car2Transform.rotation = team2End.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        // The ball goes back to the world origin at rest.
        ball.position = Vector3.zero;
        ball.gameObject.rigidbody.velocity = Vector3.zero;
        ball.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car1Input.Disabled = true;
        car2Input.Disabled = true;
    }

    /// <summary>
    /// Ends a challenge. It shows the challenge results and reloads saved progress. It then
    /// compares this run with the stored best, awards medals against the challenge's prize targets,
    /// publishes which medals were newly passed, and saves the challenge. Each matchType has its
    /// own ranking.
    /// </summary>
    public void ChallengeEnded()
    {


        MatchGUIMgr.instance.CreateChallengeEnd();
        MatchGUIMgr.instance._PauseButton.Hide();



        InputMgr.instance.Hide();

        // The camera follows car1 while the results show.
        cameraLoose = 1;



        // Reloads the challenge's saved best and medal state before they are compared and updated
        // below.
        _challenge.LOAD();

        //add the medals
        if (matchType == 1)
        {

            // Timed mode: lower is better. The run's matchTime is the score shown on the board.
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = matchTime;
            MatchGUIMgr.instance._ChallengeScoreBoard.timeMode = true;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_TIME", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_TIME", "MAIN_MENU") + " :";


            // A stored best of exactly 0 means no best yet, so the first run sets it. A faster
            // time replaces it; anything else keeps it.
            if (_challenge.BestScore != 0f)
            {

                if (matchTime < _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                    _challenge.BestScore = matchTime;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = matchTime;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                MatchSettings.BestImproved = true;

            }
            // The value passed to showChallengeScreen is 3 plus this, so 7 for gold and 5
            // otherwise.
            float _Xtra = 2f;

            // Medals cascade. A time at or under the gold target also passes silver and bronze,
            // and silver also passes bronze. For example, with targets 30/40/50, a time of 38
            // earns silver and bronze.
            if (matchTime <= _challenge._PrizeTargets.Gold)
            {



                MatchGUIMgr.instance._GoldText.PlayAfter(1f);
                _Xtra = 4f;

                // The just-passed flags are set only the first time a medal is reached. A first
                // gold also starts the delayed gold-medal call.
                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Silver)
            {
                // Silver without gold plays the silver text and marks silver and bronze if they
                // were not passed before.
                MatchGUIMgr.instance._SilverText.PlayAfter(1f);

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Bronze)
            {

                MatchGUIMgr.instance._BronzeText.PlayAfter(1f);

                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            // Shows the challenge screen once the medals are decided.
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }

        if (matchType == 2)
        {


            // Score mode: higher is better. MatchGUIMgr's ChallengeScore is compared with the best
            // and the prize targets.
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = MatchGUIMgr.instance.ChallengeScore;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_SCORE", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_SCORE", "MAIN_MENU") + " :";


            // As in the timed modes, a stored best of 0 counts as no best, so the current score
            // replaces it whatever its value.
            if (_challenge.BestScore != 0f)
            {

                if (MatchGUIMgr.instance.ChallengeScore > _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                    _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                MatchSettings.BestImproved = true;

            }

            float _Xtra = 2f;

            // Score targets use >=, so reaching a target exactly earns that medal and every lower
            // one.
            if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Gold)
            {

                _Xtra = 4f;
                MatchGUIMgr.instance._GoldText.PlayAfter(1f);

                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Silver)
            {
                MatchGUIMgr.instance._SilverText.PlayAfter(1f);

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Bronze)
            {

                MatchGUIMgr.instance._BronzeText.PlayAfter(1f);

                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }
        if (matchType == 3)
        {



            // Block attack ranks like the score mode above, by ChallengeScore with higher being
            // better.
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = MatchGUIMgr.instance.ChallengeScore;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_SCORE", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_SCORE", "MAIN_MENU") + " :";


            if (_challenge.BestScore != 0f)
            {

                if (MatchGUIMgr.instance.ChallengeScore > _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                    _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                MatchSettings.BestImproved = true;

            }

            float _Xtra = 2f;

            if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Gold)
            {
                MatchGUIMgr.instance._GoldText.PlayAfter(1f);
                _Xtra = 4f;
                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Silver)
            {
                MatchGUIMgr.instance._SilverText.PlayAfter(1f);

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (MatchGUIMgr.instance.ChallengeScore >= _challenge._PrizeTargets.Bronze)
            {


                MatchGUIMgr.instance._BronzeText.PlayAfter(1f);

                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }
        // Challenge match: the score is the goal difference, and any win earns all three medals.
        if (matchType == 4)
        {
            // For example, 3-1 gives 2 and 1-2 gives -1. With a stored best of 0, the new
            // difference replaces it even when it is lower.
            MatchGUIMgr.instance.ChallengeScore = matchScoreTeam1 - matchScoreTeam2;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = MatchGUIMgr.instance.ChallengeScore;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_SCORE", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_SCORE", "MAIN_MENU") + " :";
            if (_challenge.BestScore != 0f)
            {

                if (MatchGUIMgr.instance.ChallengeScore > _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                    _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = MatchGUIMgr.instance.ChallengeScore;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = MatchGUIMgr.instance.ChallengeScore;
                MatchSettings.BestImproved = true;

            }
            float _Xtra = 2f;

            // Only a win earns medals in this mode. A draw or loss earns none, and the screen
            // waits 5.
            if (matchScoreTeam1 > matchScoreTeam2)
            {
                MatchGUIMgr.instance._GoldText.PlayAfter(1f);
                _Xtra = 4f;
                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;
                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;
                }
            }
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }
        if (matchType == 5)
        {

            // Multi-ball ranks by time like matchType 1, with lower being better.
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = matchTime;
            MatchGUIMgr.instance._ChallengeScoreBoard.timeMode = true;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_TIME", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_TIME", "MAIN_MENU") + " :";
            if (_challenge.BestScore != 0f)
            {

                if (matchTime < _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                    _challenge.BestScore = matchTime;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = matchTime;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                MatchSettings.BestImproved = true;
            }

            float _Xtra = 2f;

            if (matchTime <= _challenge._PrizeTargets.Gold)
            {

                MatchGUIMgr.instance._GoldText.PlayAfter(1f);
                _Xtra = 4f;
                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Silver)
            {
                MatchGUIMgr.instance._SilverText.PlayAfter(1f);

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Bronze)
            {


                MatchGUIMgr.instance._BronzeText.PlayAfter(1f);

                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }
        // Ball sorter ranks by time like matchType 1, with lower being better.
        if (matchType == 6)
        {

            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Score_value_final = matchTime;
            MatchGUIMgr.instance._ChallengeScoreBoard.timeMode = true;
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable.GetComponent<UILabel>().text = Language.Get("YOUR_TIME", "MAIN_MENU") + " :";
            MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Best.GetComponent<UILabel>().text = Language.Get("BEST_TIME", "MAIN_MENU") + " :";
            if (_challenge.BestScore != 0f)
            {

                if (matchTime < _challenge.BestScore)
                {
                    print("Best Improved");
                    MatchGUIMgr.instance._ChallengeScoreBoard.BestTimeImproved = true;
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                    _challenge.BestScore = matchTime;
                    MatchSettings.BestImproved = true;
                }
                else
                {
                    print("Best Not betten");
                    MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = _challenge.BestScore;
                    MatchSettings.BestImproved = false;
                }
            }
            else
            {
                print("FIRST BEST SET");
                _challenge.BestScore = matchTime;
                MatchGUIMgr.instance._ChallengeScoreBoard.YourTimes_Lable_Best_value_final = matchTime;
                MatchSettings.BestImproved = true;
            }
            float _Xtra = 2f;

            if (matchTime <= _challenge._PrizeTargets.Gold)
            {

                MatchGUIMgr.instance._GoldText.PlayAfter(1f);
                _Xtra = 4f;
                if (!_challenge.passedGold)
                {
                    _challenge.passedGold = true;
                    _challenge.justPassedGold = true;
                    if (_challenge.justPassedGold)
                    {
                        StartCoroutine(Moment_Gold_MedalAfter());
                    }
                }

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Silver)
            {
                MatchGUIMgr.instance._SilverText.PlayAfter(1f);

                if (!_challenge.passedSilver)
                {
                    _challenge.passedSilver = true;
                    _challenge.justPassedSilver = true;

                }
                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            else if (matchTime <= _challenge._PrizeTargets.Bronze)
            {

                MatchGUIMgr.instance._BronzeText.PlayAfter(1f);

                if (!_challenge.passedBronze)
                {
                    _challenge.passedBronze = true;
                    _challenge.justPassedBronze = true;

                }
            }
            MatchGUIMgr.instance.showChallengeScreen(3f + _Xtra);
        }

        // Publishes the newly passed medals through MatchSettings, marks the challenge played and
        // saves it.
        if (_challenge != null)
        {

            MatchSettings.challengeFinished = true;

            MatchSettings.JustPassedGold = _challenge.justPassedGold;
            MatchSettings.JustPassedSilver = _challenge.justPassedSilver;
            MatchSettings.JustPassedBronze = _challenge.justPassedBronze;
            _challenge.played = true;
            _challenge.SAVE();
        }
        // The quick retry button and top bar are hidden once the run is over.
        MatchGUIMgr.instance.HideQuickRetry();

        MatchGUIMgr.instance.HideTopBar();

        // Setting Ended stops the per-mode logic; GoalScored ignores goals from here on.
        _state = MatchMgr.GameStateID.Ended;

        StartCoroutine(WaitAndChallengeEnded(2.5f));


    }

    /// <summary>
    /// After the wait, the camera keeps following car1 and the player's input stays off.
    /// </summary>
    IEnumerator WaitAndChallengeEnded(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        cameraLoose = 1;
        car1Input.Disabled = true;
    }


    /// <summary>
    /// Six seconds after a first gold, the Moment_Gold_Medal call runs, but only when a Store
    /// instance exists and its IAPDONE is 0.
    /// </summary>
    IEnumerator Moment_Gold_MedalAfter()
    {
        yield return new WaitForSeconds(6f);
        Debug.LogError("KIIP");
        if (Store.instance)
        {
            if (Store.instance.IAPDONE == 0)
            {
                KiipMgr.Moment_Gold_Medal();
            }
        }

    }

    /// <summary>
    /// Six seconds after an AI match win, the Moment_Match_Win call runs under the same Store
    /// check.
    /// </summary>
    IEnumerator Moment_Match_WinAfter()
    {
        yield return new WaitForSeconds(6f);
        Debug.LogError("KIIP");
        if (Store.instance)
        {
            if (Store.instance.IAPDONE == 0)
            {
                KiipMgr.Moment_Match_Win();
            }
        }

    }

    /// <summary>
    /// Leaves the match for the tournament view scene.
    /// </summary>
    public void challengeNext()
    {
        LoadingScreen.instance.LoadNewLevel("Menu_TournamentView");
    }

    /// <summary>
    /// Handles a goal: 1 means team 1 scored, 2 means team 2 scored. It plays the goal effect,
    /// updates the score and statistics, and points the camera at the scoring side. It then either
    /// ends the match (a goal in extra time) or starts the reset to kickoff.
    /// </summary>
    public void GoalScored(int goal)
    {

        if (GoalsEnabled)
        {

            // Only goals in inPlay or OverTime count. A ball that stays in the net during a reset,
            // pause or after the end scores nothing more.
            if (_state == GameStateID.inPlay || _state == GameStateID.OverTime)
            {
                // The scoreboard, boost gauge and ball timer are hidden while the goal plays out.
                MatchGUIMgr.instance._H2HScoreBoard.HideQuick();
                BoostGauge.instance.Hide();
                BallTimer.instance.Hide();
                // With the golden ball active, a team-1 goal shows the golden-goal effect and adds
                // golden balls. A team-2 goal gets the normal text.
                if (_GoldenBallMgr.goldenBallActive)
                {
                    if (goal == 1)
                    {
                        MatchGUIMgr.instance.ShowGoldenGoal();
                        StatsTracker.GoldenGoalsScored++;
                        // Adds a random number of golden balls between the remote minimum and
                        // maximum.
                        goldenBallTotal += Random.Range(RemoteSettings.GBGoalMin, RemoteSettings.GBGoalMax);
                    }
                    else
                    {
                        MatchGUIMgr.instance._GoalText.Play();
                    }

                }
                else if (_TwoXBallMgr.twoXBallActive)
                {
                    // With the 2x ball, a team-1 goal adds one here and one more in the normal
                    // count below, so it counts as two: 1-1 becomes 3-1.
                    if (goal == 1)
                    {
                        MatchGUIMgr.instance.ShowTwoXGoal();
                        StatsTracker.TwoXGoalsScored++;
                        matchScoreTeam1++;
                    }
                    else
                    {
                        MatchGUIMgr.instance._GoalText.Play();
                    }

                }
                else
                {
                    // In head-to-head play the goal text is shrunk to 0.6 and turned -90° or 90°,
                    // depending on which team scored.
                    if (PlayerPrefs.GetInt("H2HMode") == 1)
                    {

                        MatchGUIMgr.instance._GoalText.transform.localScale = Vector3.one * 0.6f;
                        if (goal == 1)
                        {
                            
                            MatchGUIMgr.instance._GoalText.transform.localRotation = Quaternion.Euler(0,0,-90);
                        }
                        else
                        {
                            MatchGUIMgr.instance._GoalText.transform.localRotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                    MatchGUIMgr.instance._GoalText.Play();
                }

                
                // Every counted goal adds 8 to the pickup timer.
                _PickUpMgr.timer += 8f;
                if (goal == 1)
                {
                    StatsTracker.GoalsScored++;
                    matchScoreTeam1++;
                }
                if (goal == 2)
                {
                    StatsTracker.GoalsAgainst++;
                    matchScoreTeam2++;
                }
                // The camera turns toward car1 for a team-1 goal and car2 for a team-2 goal.
                cameraLoose = goal;
                if (matchType == 0)
                {
                    // In the AI match a goal in extra time ends the match at once;
                    // GoalsScoredExtraTime counts only team-1 goals.
                    if (_state == GameStateID.OverTime)
                    {
                        if (goal == 1)
                        {
                            StatsTracker.GoalsScoredExtraTime++;
                        }
                        GameEnded();
                        _state = MatchMgr.GameStateID.Ended;
                        ClearCon();

                    }
                    else
                    {
                        // Otherwise the match pauses in goalScored while WaitAndresetAfterGoal
                        // covers the screen and resets the kickoff.
                        _state = GameStateID.goalScored;
                        StartCoroutine(WaitAndresetAfterGoal(5.5f, goal));
                    }
                }
                else if (matchType == -1)
                {
                    // Local head-to-head: an extra-time goal ends through GameEndedLocal, and any
                    // other goal resets after hiding the message board.
                    if (_state == GameStateID.OverTime)
                    {

                        GameEndedLocal();
                        _state = MatchMgr.GameStateID.Ended;

                    }
                    else
                    {
                        _state = GameStateID.goalScored;
                        MatchGUIMgr.instance.HideMessageBoard(3.5f);
                        StartCoroutine(WaitAndresetAfterGoal(4.5f, goal));
                    }
                }
                else
                {
                    // Every other mode ends the challenge on an extra-time goal, or resets to
                    // kickoff otherwise.
                    if (_state == GameStateID.OverTime)
                    {
                        ChallengeEnded();

                        _state = GameStateID.Ended;
                    }
                    else
                    {
                        _state = GameStateID.goalScored;
                        MatchGUIMgr.instance.HideMessageBoard(3.5f);
                        StartCoroutine(WaitAndresetAfterGoal(4.5f, goal));
                    }
                }

            }
        }
    }

    /// <summary>
    /// Reset after a goal. Once the screen is covered it ends the golden and 2x ball effects and
    /// puts the cars on their spawns and the ball on the conceding side. It then holds the cars
    /// still, uncovers the screen and restarts the GO light.
    /// </summary>
    IEnumerator WaitAndresetAfterGoal(float waitTime, int goal)
    {


        // The reset waits on the screen fade; WaitForGreenLit later returns _state to start.
        MatchGUIMgr.instance.CoverScreen(4f, 2f);

        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.ScreenCovered)
        {
            yield return null;
        }

        // The golden and 2x ball effects last until the next goal's reset and are cleared here.
        if (_GoldenBallMgr.goldenBallActive)
        {
            _GoldenBallMgr.goldenBallActive = false;
            _Ball.EndGoldenBall();
        }
        if (_TwoXBallMgr.twoXBallActive)
        {
            _TwoXBallMgr.twoXBallActive = false;
            _Ball.EndTwoXBall();
        }
        BoostGauge.instance.Show();

        print("resetAfterGoal");
        // The camera goes back to the fixed view.
        cameraLoose = 0;

        car1Transform.position = team1Spawn.position;
        car2Transform.position = team2Spawn.position;
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;


        // After a team-1 goal the ball is placed on team 2's side, and after a team-2 goal on team
        // 1's side. It gets a random offset of ±2 in x, 0 to 2 up, and ±3 in z.
        if (goal == 1)
        {
            Vector3 pos = ballSpawn_team2Side.position;
            pos.x += Random.Range(-2f, 2f);
            pos.y += Random.Range(0f, 2f);
            pos.z += Random.Range(-3f, 3f);

            ball.position = pos;
        }
        else
        {
            Vector3 pos = ballSpawn_team1Side.position;
            pos.x += Random.Range(-2f, 2f);
            pos.y += Random.Range(0f, 2f);
            pos.z += Random.Range(-3f, 3f);

            ball.position = pos;
        }

        // The ball's motion is cleared so it drops from rest.
        ball.gameObject.rigidbody.velocity = Vector3.zero;
        ball.gameObject.rigidbody.angularVelocity = Vector3.zero;

        // Both cars stay disabled until the start state enables them after the GO light.
        car1Input.Disabled = true;
        car2Input.Disabled = true;

        // Waits one frame after the teleport before holding the cars in place.
        yield return new WaitForEndOfFrame();
        //wait for car to be glued
        StartCoroutine(HoldCarInPos());
        // Uncovers the screen, waits for FadingDone, then restarts the GO light with a 2 s delay.
        MatchGUIMgr.instance.UncoverScreen(0f, 1f);
        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.FadingDone)
        {
            yield return null;
        }
        MatchGUIMgr.instance.ShowTopBar();
        // WaitForGreenLit returns _state to start once the light is green.
        MatchGUIMgr.instance._GOText.StartLightIn(2f);
        StartCoroutine(WaitForGreenLit());


    }

    /// <summary>
    /// Holds the cars at their spawn over eight end-of-frame steps after a teleport. The first six
    /// steps re-apply the spawn rotations, every step clears the car velocities, and the first
    /// three also clear the ball's velocity.
    /// </summary>
    IEnumerator HoldCarInPos()
    {

        // Rotations and velocities are set again on each frame, so motion left over from before
        // the teleport cannot turn or push the cars away.
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        ball.rigidbody.velocity = Vector3.zero;
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        ball.rigidbody.velocity = Vector3.zero;
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        ball.rigidbody.velocity = Vector3.zero;
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        // From here on the ball is left free; only the cars are held.
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        yield return new WaitForEndOfFrame();
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        // The last two steps only clear velocities and no longer reset the rotation.
        yield return new WaitForEndOfFrame();
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        yield return new WaitForEndOfFrame();
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;

    }

    /// <summary>
    /// Reset into extra time. Once the screen is covered it shows EXTRA TIME, puts the cars on
    /// their spawns and the ball at the centre, then uncovers the screen. The GO light then leads
    /// to OverTime, because overTimeStarted is already set.
    /// </summary>
    IEnumerator WaitAndresetAfterOverTimeTrigger(float waitTime)
    {
        MatchGUIMgr.instance.CoverScreen(4f, 2f);

        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.ScreenCovered)
        {
            yield return null;
        }

        // The top bar is hidden while the extra-time message shows.
        MatchGUIMgr.instance.HideTopBar();

        MatchGUIMgr.instance.ShowMessageBoard(0.1f, "EXTRA TIME");
        MatchGUIMgr.instance.HideMessageBoard(3f);

        // The camera returns to the fixed view and the cars go back to their spawn points at rest.
        cameraLoose = 0;
        car1Transform.position = team1Spawn.position;
        car2Transform.position = team2Spawn.position;
        car1Transform.rotation = team1Spawn.rotation;
        car2Transform.rotation = team2Spawn.rotation;
        car1Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.velocity = Vector3.zero;
        car1Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        car2Transform.gameObject.rigidbody.angularVelocity = Vector3.zero;
        // The ball restarts 1.4 units above the world origin, at rest.
        ball.position = Vector3.up * 1.4f;
        ball.gameObject.rigidbody.velocity = Vector3.zero;
        ball.gameObject.rigidbody.angularVelocity = Vector3.zero;
        // Both cars stay disabled until WaitAndEnableCars runs after the green light.
        car1Input.Disabled = true;
        car2Input.Disabled = true;

        yield return new WaitForEndOfFrame();

        MatchGUIMgr.instance.UncoverScreen(0f, 1f);
        while (MatchGUIMgr.instance._ScreenFadeState != MatchGUIMgr.ScreenFadeState.FadingDone)
        {
            yield return null;
        }

        MatchGUIMgr.instance.ShowTopBar();
        // The extra-time GO light uses a 3 s delay, against 2 s after a normal goal.
        MatchGUIMgr.instance._GOText.StartLightIn(3f);
        StartCoroutine(WaitForGreenLit());




    }

    /// <summary>
    /// Target field of view; Update sets it again every frame before easing the camera toward it.
    /// </summary>
    private float targetFOV = 65f;

    /// <summary>
    /// Formats a clock time as minutes and whole seconds. sectotal counts whole minutes and
    /// minTotal holds the seconds left over. For example, 75.4 gives 1:15, 125 gives 2:05, 45 gives
    /// 0:45 and 60 gives 1:00.
    /// </summary>
    string timeToString(float time)
    {
        string t = " ";
        int sectotal = 0;
        float minTotal = 0f;
        // Takes 60 off per minute until less than a minute remains.
        while (time >= 60f)
        {
            sectotal++;
            time = time - 60f;
            minTotal = time;
        }
        // Under one minute the loop never runs, so the seconds are the whole input.
        if (sectotal == 0)
        {
            minTotal = time;
        }

        // Seconds are truncated and padded to two digits; 0 shows as :00 and 5 as :05.
        if ((int)minTotal == 0)
        {
            t = sectotal + ":00";

        }
        else if ((int)minTotal < 10)
        {
            t = sectotal + ":0" + (int)minTotal;
        }
        else
        {
            t = sectotal + ":" + (int)minTotal;
        }
        return t;
    }

    /// <summary>
    /// Formats a time as minutes:seconds:milliseconds. A negative input returns " 0:00:000".
    /// </summary>
    string floatToTime(float time)
    {

        if (time < 0f)
        {
            return " 0:00:000";
        }
        // 0.0166667 is about 1/60. For 75.25 s, minutes = 1, seconds = floor(75.25 − 60) = 15 and
        // milliseconds = floor(15250 − 15000) = 250, so the result is "1:15:250".
        int minutes = Mathf.FloorToInt(time * 0.0166667f);
        int seconds = Mathf.FloorToInt(time - minutes * 60);
        int milliSec = Mathf.FloorToInt(((time - minutes * 60) * 1000) - (seconds * 1000));
        string minuteStr = minutes.ToString();

        string seconsStr;
        if (seconds < 10)
        {
            seconsStr = "0" + seconds.ToString();
        }
        else
        {
            seconsStr = seconds.ToString();
        }

        string milliStr;
        // Milliseconds are padded to three digits, so 5 becomes 005 and 42 becomes 042.
        if (milliSec < 100)
        {
            if (milliSec < 10)
            {
                milliStr = "00" + milliSec.ToString();
            }
            else
            {
                milliStr = "0" + milliSec.ToString();
            }
        }
        else
        {
            milliStr = milliSec.ToString();
        }

        string s = minuteStr + ":" + seconsStr + ":" + milliStr;

        return s;
    }

    /// <summary>
    /// After the wait, both cars are enabled and play resumes in inPlay, or in OverTime once extra
    /// time has begun.
    /// </summary>
    IEnumerator WaitAndEnableCars(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        car1Input.Disabled = false;
        car2Input.Disabled = false;
        if (!overTimeStarted)
        {
            _state = MatchMgr.GameStateID.inPlay;

        }
        else
        {
            _state = MatchMgr.GameStateID.OverTime;

        }
    }

    /// <summary>
    /// After waitTime seconds, sets _state to newState. The callers use it to move from starting to
    /// start.
    /// </summary>
    IEnumerator WaitAndChangeStateSAFE(float waitTime, GameStateID _targetState, GameStateID ExpectedState, GameStateID newState)
    {
        yield return new WaitForSeconds(waitTime);

        _state = newState;

    }

    /// <summary>
    /// Loads sceneIn through the loading screen once waitTime has passed.
    /// </summary>
    IEnumerator WaitAndLoadScene(float waitTime, string sceneIn)
    {
        yield return new WaitForSeconds(waitTime);
        Debug.LogError("WaitAndLoadScene");
        LoadingScreen.instance.LoadNewLevel(sceneIn);

    }

    /// <summary>
    /// Starts a wait for the tutorial display to finish, after which MatchGUIMgr's ResumeCallBack
    /// runs.
    /// </summary>
    public void waitForTutorial()
    {
        StartCoroutine(waitForTutorialEnd());

    }
    /// <summary>
    /// Polls tutorialDone once per frame, then calls ResumeCallBack.
    /// </summary>
    IEnumerator waitForTutorialEnd()
    {
        while (!MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
        {
            yield return null;
        }
        MatchGUIMgr.instance.ResumeCallBack();

    }

    /// <summary>
    /// Waits for the intro camera to finish and, for challenges that ask for it, for the tutorial
    /// pictures. It then shows the HUD that fits matchType, starts the GO light, and waits for the
    /// green light that begins play.
    /// </summary>
    IEnumerator WaitForIntroEnd()
    {
        // The GO light delay is 1.5 s, or 0.5 s for a quick restart or a resumed match.
        float timeDelay = 1.5f;
        if (MatchSettings.quickRestart)
        {
            timeDelay = 0.5f;
        }

        while (!_introCameraController.IntroIsDone)
        {
            yield return null;
        }
        // Tutorial pictures are skipped on a quick restart, so a retry goes straight to the
        // countdown.
        if (!MatchSettings.quickRestart)
        {
            if (_challenge)
            {
                if (_challenge.showTutorialPictures)
                {
                    MatchGUIMgr.instance.CreateTutorialDisplay();
                    while (!MatchGUIMgr.instance._TutorialDisplay.tutorialDone)
                    {
                        yield return null;
                    }
                }
            }
        }

        print("WaitForIntroEnd");

        // Every mode except the tutorial shows the top bar and starts the GO light. Timed and
        // score challenges also get quick retry, and only the AI match shows the boost gauge.
        switch (matchType)
        {
            case -1:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            case 0:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                BoostGauge.instance.Show();
                break;
            case 1:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance.ShowQuickRetry();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            case 2:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance.ShowQuickRetry();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            case 3:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance.ShowQuickRetry();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                // The cannons are found through the setup object named after the challenge with
                // _Setup added. If that object has no LauncherMgr, the object with the challenge's
                // own name is tried.
                GameObject g = GameObject.Find(_challenge.name + "_Setup");
                LauncherMgr lMgr = g.GetComponent<LauncherMgr>();
                if (lMgr)
                {
                    lMgr.StartCannons();
                }
                else
                {
                    GameObject g2 = GameObject.Find(_challenge.name);
                    Debug.LogError(g2.name, g2);
                    if (g2)
                    {
                        g2.GetComponent<LauncherMgr>().StartCannons();
                    }
                }

                break;
            case 4:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            case 5:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance.ShowQuickRetry();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            case 6:
                MatchGUIMgr.instance.ShowTopBar();
                MatchGUIMgr.instance.ShowQuickRetry();
                MatchGUIMgr.instance._GOText.StartLightIn(timeDelay);
                break;
            // The tutorial shows the first stage's objective, looked up in TUTORIAL_TEXT, instead
            // of a GO light.
            case 99:
                TutorialMgr _TutorialMgr = FindObjectOfType(typeof(TutorialMgr)) as TutorialMgr;
                MatchGUIMgr.instance.ShowObjectiveBoard(Language.Get(_TutorialMgr.stages[0].ObjectiveText, "TUTORIAL_TEXT"));
                break;
        }
        // The tutorial keeps input hidden here. For other modes, WaitForGreenLit shows it again
        // anyway.
        if (matchType != 99)
        {
            InputMgr.instance.Show();
        }

        StartCoroutine(WaitForGreenLit());
    }

    /// <summary>
    /// Once the GO light is green, shows the pause button, input and top bar. Before extra time it
    /// moves _state to start after 0.1 s; in extra time it switches to OverTime and enables the
    /// cars after 0.1 s.
    /// </summary>
    IEnumerator WaitForGreenLit()
    {
        while (!MatchGUIMgr.instance._GOText.greenLit)
        {
            yield return null;
        }
        Debug.LogError("WaitForGreenLit");
        MatchGUIMgr.instance.showPauseButton();
        InputMgr.instance.Show();
        MatchGUIMgr.instance.ShowTopBar();
        // The start state is where each mode's logic method enables the inputs and switches to
        // inPlay.
        if (!overTimeStarted)
        {
            StartCoroutine(WaitAndChangeStateSAFE(0.1f, _state, MatchMgr.GameStateID.starting, MatchMgr.GameStateID.start));

        }
        else
        {
            // OverTime has no per-mode start step, so the cars are enabled by WaitAndEnableCars
            // instead.
            _state = MatchMgr.GameStateID.OverTime;
            StartCoroutine(WaitAndEnableCars(0.1f));
        }
    }

    /// <summary>
    /// Shows the challenge top bar after waitTime, passing medalsStart through.
    /// </summary>
    IEnumerator WaitAndShowChallengeTopBar(float waitTime, bool medalsStart)
    {
        yield return new WaitForSeconds(waitTime);
        MatchGUIMgr.instance.showChallengeTopBar(medalsStart);
    }


    /// <summary>
    /// True between PAUSE and UNPAUSE; UNPAUSE does nothing while it is false.
    /// </summary>
    public bool isPaused = false;

    /// <summary>
    /// Freezes play. It hides input, boost gauge and top bar, pauses the challenge, disables the
    /// inputs, and makes the ball and cars kinematic after storing their velocities for UNPAUSE.
    /// </summary>
    public void PAUSE()
    {
        // Only inPlay and TutorialSwitch can be paused. In OverTime, goalScored and other states
        // the call does nothing.
        if (_state == GameStateID.inPlay || _state == MatchMgr.GameStateID.TutorialSwitch)
        {
            print("InputMgr.instance.Hide");
            InputMgr.instance.Hide();
            print("BoostGauge.instance");
            if (BoostGauge.instance)
            {
                BoostGauge.instance.Hide();
            }
            print("QuickHideTopBar");
            MatchGUIMgr.instance.QuickHideTopBar();
            print("_challenge");
            if (_challenge)
            {
                _challenge.Pause();
            }
            else
            {
                print("no  _challenge");
            }
            print("isPaused = true");
            isPaused = true;
            _state = GameStateID.paused;
            MatchSettings.paused = true;
            car1Input.Disabled = true;
            print("car1Input.Disabled");
            if (car2Input)
            {
                car2Input.Disabled = true;
            }
            print("ball");
            // Velocities are read before isKinematic is set, so UNPAUSE can give back the exact
            // motion.
            if (ball)
            {
                ballVelo = ball.rigidbody.velocity;
                ballAngVelo = ball.rigidbody.angularVelocity;
                ball.rigidbody.isKinematic = true;
            }
            print("car1Velo = car1Transform.rigidbody.velocity;");
            if (car1Transform)
            {
                car1Velo = car1Transform.rigidbody.velocity;
                car1AngVelo = car1Transform.rigidbody.angularVelocity;
                car1Transform.rigidbody.isKinematic = true;
            }
            if (car2Transform)
            {
                car2Velo = car2Transform.rigidbody.velocity;
                car2AngVelo = car2Transform.rigidbody.angularVelocity;
                car2Transform.rigidbody.isKinematic = true;
            }
            print("Match Pause Done");
        }
    }
    /// <summary>
    /// Undoes PAUSE. It shows input (and the boost gauge when boost is enabled), resumes the
    /// challenge, re-enables the inputs, and gives the ball and cars back their stored motion. It
    /// always resumes into inPlay, whichever state PAUSE was called from.
    /// </summary>
    public void UNPAUSE()
    {
        if (!isPaused)
        {
            return;
        }
        InputMgr.instance.Show();
        if (MatchSettings.boostEnabled)
        {
            BoostGauge.instance.Show();
        }
        isPaused = false;
        MatchSettings.paused = false;
        _state = GameStateID.inPlay;
        car1Input.Disabled = false;
        if (_challenge)
        {
            _challenge.Resume();
        }

        if (car2Input)
        {
            car2Input.Disabled = false;
        }
        if (ball)
        {
            ball.rigidbody.isKinematic = false;
            ball.rigidbody.velocity = ballVelo;
            ball.rigidbody.angularVelocity = ballAngVelo;
        }
        // Each body is made non-kinematic before its stored velocities are written back.
        car1Transform.rigidbody.isKinematic = false;
        if (car2Transform)
        {
            car2Transform.rigidbody.isKinematic = false;
            car2Transform.rigidbody.velocity = car2Velo;
            car2Transform.rigidbody.angularVelocity = car2AngVelo;
        }
        car1Transform.rigidbody.velocity = car1Velo;
        car1Transform.rigidbody.angularVelocity = car1AngVelo;
    }

    /// <summary>
    /// Motion stored by PAUSE and restored by UNPAUSE.
    /// </summary>
    private Vector3 ballVelo;
    private Vector3 ballAngVelo;

    private Vector3 car1Velo;
    private Vector3 car1AngVelo;

    private Vector3 car2Velo;
    private Vector3 car2AngVelo;

    /// <summary>
    /// Set by QUIT so a second quit request does not save or load the menu again.
    /// </summary>
    bool qutting = false;

    /// <summary>
    /// Leaves the match for the tournament view. An AI match that has not ended is saved first so
    /// it can be continued.
    /// </summary>
    public void QUIT()
    {
        if (qutting)
        {
            return;

        }
        if (matchType == 0)
        {
            if (_state != GameStateID.Ended)
            {
                SAVE();
            }
        }

        qutting = true;
        LoadingScreen.instance.LoadNewLevel("Menu_TournamentView");

    }

    /// <summary>
    /// Stores a vector as three floats under the tag plus x, y and z. For example, the tag
    /// "ball.position" writes "ball.positionx", "ball.positiony" and "ball.positionz".
    /// </summary>
    public void saveVector3(Vector3 input, string tag)
    {
        DData.SetFloat(tag + "x", input.x);
        DData.SetFloat(tag + "y", input.y);
        DData.SetFloat(tag + "z", input.z);
    }

    /// <summary>
    /// Reads back the three floats saveVector3 wrote under the same tag.
    /// </summary>
    public Vector3 loadVector3(string tag)
    {
        float x = DData.GetFloat(tag + "x");
        float y = DData.GetFloat(tag + "y");
        float z = DData.GetFloat(tag + "z");
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Saves an unfinished AI match when the app goes to the background; returning to the
    /// foreground does nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {

        if (!pauseStatus)
        {
            return;
        }
        if (matchType == 0)// if in ai match
        {
            if (_state != GameStateID.Ended)
            {
                SAVE();
            }
        }
    }

    /// <summary>
    /// Marks no match to continue and clears both extra-time flags in DData. A later LOAD then
    /// finds matchCon 0, and the next AI match starts fresh.
    /// </summary>
    void ClearCon()
    {
        Debug.LogError("ClearCon ClearCon ClearCon - MATCH");
        DData.SetInt("matchCon", 0);
        DData.SetInt("_state=GameStateID.OverTimeTriggered", 0);
        DData.SetInt("overTimeStarted", 0);

    }

    /// <summary>
    /// Writes the resume record for an AI match: the continue flag, extra-time flags, car and ball
    /// positions and rotations, scores, the team-2 name and the clock. OfflineStart reads the
    /// scores, clock and transforms back when LOAD found matchCon set.
    /// </summary>
    public void SAVE()
    {
        Debug.LogError("SAVE SAVE - MATCH");
        DData.SetInt("matchCon", 1);
        // Stored as its own key so the extra-time trigger state is kept with the rest of the
        // record.
        if (_state == GameStateID.OverTimeTriggered)
        {
            DData.SetInt("_state=GameStateID.OverTimeTriggered", 1);
        }
        else
        {
            DData.SetInt("_state=GameStateID.OverTimeTriggered", 0);
        }

        if (overTimeStarted)
        {
            DData.SetInt("overTimeStarted", 1);
        }
        else
        {
            DData.SetInt("overTimeStarted", 0);
        }

        //save positions
        if (car1Transform)
        {
            // Each car is saved only when its transform is set; the ball is always saved.
            saveVector3(car1Transform.position, "car1Transform.position");
        }
        if (car2Transform)
        {
            saveVector3(car2Transform.position, "car2Transform.position");
        }
        saveVector3(ball.position, "ball.position");

        if (car1Transform)
        {
            saveVector3(car1Transform.rotation.eulerAngles, "car1Transform.rotation.eulerAngles");
        }
        if (car2Transform)
        {
            saveVector3(car2Transform.rotation.eulerAngles, "car2Transform.rotation.eulerAngles");
        }
        saveVector3(ball.rotation.eulerAngles, "ball.rotation.eulerAngles");

        // During a goal reset or before kickoff, the live positions are replaced with kickoff
        // positions: cars on their spawns and the ball 3 units above the origin. A resumed match
        // then starts from a kickoff.
        if (_state == GameStateID.goalScored || _state == GameStateID.starting)
        {

            saveVector3(team1Spawn.position, "car1Transform.position");
            saveVector3(team2Spawn.position, "car2Transform.position");
            saveVector3(Vector3.up * 3f, "ball.position");
            saveVector3(team1Spawn.rotation.eulerAngles, "car1Transform.rotation.eulerAngles");
            saveVector3(team2Spawn.rotation.eulerAngles, "car2Transform.rotation.eulerAngles");
            saveVector3(ball.rotation.eulerAngles, "ball.rotation.eulerAngles");

        }
        // The clock is saved as it stands, so a resumed match continues with the time that was
        // left.
        DData.SetInt("matchScoreTeam1", matchScoreTeam1);
        DData.SetInt("matchScoreTeam2", matchScoreTeam2);
        DData.SetString("_Team2Name", MatchSettings.team2NameLong);
        DData.SetFloat("matchTime", matchTime);
    }

    /// <summary>
    /// Reads the continue flag into shouldCon and restores overTimeStarted. Awake calls it only for
    /// a non-head-to-head AI match.
    /// </summary>
    public void LOAD()
    {
        Debug.LogError("LOAD LOAD - MATCH");
        shouldCon = DData.GetInt("matchCon");
        if (DData.GetInt("overTimeStarted") == 1)
        {
            overTimeStarted = true;
        }
        else
        {
            overTimeStarted = false;
        }

    }

    /// <summary>
    /// Match phases. The per-mode logic methods act on start, inPlay and OverTime. The coroutines
    /// set starting, goalScored, OverTimeTriggered and Ended, and PAUSE and UNPAUSE switch paused.
    /// </summary>
    public enum GameStateID
    {
        starting,
        start,
        inPlay,
        paused,
        goalScored,
        restart,
        OverTime,
        OverTimeTriggered,
        Ended,
        TutorialSwitch,
    }
}
