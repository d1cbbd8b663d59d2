/*
 * Steers an AI car in a match by moving a target point, finalPos, exposed for other code. Each
 * Update classifies where the ball and car sit relative to several Zone objects and the ball's x
 * position, and picks a waypoint for that case. It also sets brake and boost overrides on the
 * car's CarInput, jitters the waypoint, snaps it onto the nav mesh and eases finalPos toward it.
 * FixedUpdate separately twists the car with a yaw torque when its forward point leaves the nav
 * mesh. Awake creates the finalPos object and Start finds the ball and a helper transform, so both
 * must run before steering works.
 */
using UnityEngine;

public class Match_AI : MonoBehaviour
{
    public NavMeshAgent _NavMeshAgent;

    public StateID _state;
    public StateID _statePre;
    public ballScript _ballScript;
    public Transform ball;
    public Vector3 goal1, goal2;
    public Transform CAR, Car_Enemy, CAR_Heading;
    public Transform StrikePointForGoal1, StrikePointForGoal2;
    public Transform LineUpPointForGoal1, LineUpPointForGoal2;
    public Transform LineUpMidPointForGoal1, LineUpMidPointForGoal2;

    public Zone lineUpZone, attackZone, ReturnZone, OGZone;
    public NavMeshObstacle navBlocker;

    public Rigidbody ballBody;
    private Vector3 waypoint1 = Vector3.zero,
        waypoint2 = Vector3.zero,
        waypoint3 = Vector3.zero,
        waypoint4 = Vector3.zero;

    public float trackers = 0.5f;
    /// <summary>
    /// Vector3.Scale with this vector zeroes the y component, so positions are compared on the
    /// ground plane.
    /// </summary>
    private Vector3 flat = new Vector3(1f, 0f, 1f);
    private Vector3 ballVelo = Vector3.zero;
    public string namer;
    public Transform finalPos;
    private Transform newT, waypointTrans1, waypointTrans2, waypointTrans3;

    private Color tempCol = Color.clear;

    public CarInput _CarInput;
    public float speed = 20.0f;

    public float FuckUpAmount = 1.0f;

    public Transform utherCar;

    public float angleDif = 0f, anglePoz = 0f;

    public GameObject waypointPrefab;

    private int activeCount = 0;
    public Zone ParallelAbove, ParallelBelow, TooCloseAbove, TooCloseBelow, OhFuckZone;
    /// <summary>
    /// Creates a fresh, unparented object each time the component wakes; namer must be filled in
    /// the inspector for that object to carry a useful name.
    /// </summary>
    void Awake()
    {
        GameObject newTrans = new GameObject();
        newTrans.name = namer;
        finalPos = newTrans.transform;
    }

    void Start()
    {
        // FindGameObjectWithTag returns a single object. If none is tagged ball, ball keeps its
        // inspector value, and if that is empty Update returns at once every frame.
        GameObject go = GameObject.FindGameObjectWithTag("ball");
        if (go)
        {
            ball = go.transform;
            _ballScript = go.GetComponent<ballScript>();

            navBlocker = ball.GetComponent<NavMeshObstacle>();
            ballBody = ball.rigidbody;
        }

        // newT is a scratch transform that FindCarAngle rotates to measure headings; it only
        // exists after Start.
        GameObject go2 = new GameObject();
        go2.name = gameObject.name + "SteeringNull_AI";
        newT  = go2.transform;
    }

    /// <summary>
    /// The comparison is strict, so a difference exactly equal to treshold counts as not equal.
    /// </summary>
    private bool RoughlyEqual(float a, float b, float treshold)
    {
	    return Mathf.Abs(a - b) < treshold;
    }

    Vector3 pointOnNavMesh(Vector3 pos)
    {
        Vector3 output = Vector3.zero;
        NavMeshHit navMeshHit;

        int layerMask = 1 << NavMesh.GetNavMeshLayerFromName("Default");

        // Tries an exact hit first, then searches up to 120 units away on the Default layer. If
        // neither finds the mesh, the result stays Vector3.zero and the target is sent to the
        // world origin.
        if (!NavMesh.SamplePosition(pos, out navMeshHit, 0.0f, layerMask))
        {
            if (NavMesh.SamplePosition(pos, out navMeshHit, 120.0f, layerMask))
            {
                output = navMeshHit.position;
            }
        }
        else
        {
            output = navMeshHit.position;
        }

        return output;
    }

    /// <summary>
    /// Returns the unsigned yaw gap in degrees, 0 to 180, between the car's heading and the
    /// direction to targetPos, and leaves the signed gap in the angleDif field. A target direction
    /// of 30 degrees and a car yaw of 350 give DeltaAngle -40, so angleDif is -40 and the result is
    /// 40.
    /// </summary>
    private float FindCarAngle(Vector3 targetPos)
    {
        Vector3 pos2 = CAR.position;
        targetPos = Vector3.Scale(targetPos, flat);
        pos2 = Vector3.Scale(pos2, flat);

        Quaternion rot2 = Quaternion.LookRotation(targetPos - pos2, Vector3.forward);

        // Clearing the x and z parts leaves only a turn about the vertical axis before the
        // rotation is applied to newT.
        rot2.x = 0;
        rot2.z = 0;
        newT.rotation = rot2;
        newT.Rotate(0, 0, 0);
        float angleDif = Mathf.DeltaAngle(newT.rotation.eulerAngles.y, CAR.rotation.eulerAngles.y);

        this.angleDif = angleDif;

        anglePoz = 0f;

        if (angleDif < 0f)
        {
            anglePoz = angleDif * -1;
        }
        else
        {
            anglePoz = angleDif;
        }

        return anglePoz;
    }

    void AIPathing()
    {
    }

    public void AIPathingOld()
    {
    }

    void Update()
    {
        // Only normal matches and match type 4 use this steering; in other modes finalPos is left
        // where it is.
        if(MatchMgr.instance.matchType != MatchMgr.MatchType.NormalMatch && MatchMgr.instance.matchType != 4)
            return;
        if (!CAR)
            return;

        if (!ball)
            return;

        // find the ball's velocity
        if (ballBody != null)
        {
            ballVelo = ballBody.velocity;
        }

        // The car counts as past the ball once its x exceeds a point one unit short of the ball:
        // with the ball at x 10, a car at x 9.5 already counts.
        bool hasPassedBall = CAR.position.x > ball.position.x - 1;

        Vector3 waypoint = Vector3.zero;
        // Branch order sets priority: the ball inside OhFuckZone beats the car inside a parallel
        // zone, which beats the passed-ball check. tempCol records which case ran, for the gizmo.
        if (OhFuckZone.isInside(ball))
        {
            //if behind ball
            if (!OGZone.isInside(CAR))
            {
                tempCol = new Color(1, 1, 1);
                //we're out of attack shape
                //add corrective forwards movement to pass the ball
                if (CAR.position.x < ball.position.x)
                {
                    tempCol = new Color(1, 0.5f, 0.5f);
                    
                    //if y is big
                    if (CAR.position.z < ball.position.z)
                    {
                        //left if your left or mid
                        waypoint = ball.position + Vector3.forward * -3 + Vector3.right * 2;
                    }
                    else
                    {
                        //right if your right or mid
                        waypoint = ball.position + Vector3.forward * 3 + Vector3.right * 2;
                    }
                }
                else
                {
                    if (CAR.position.z > ball.position.z)
                    {
                        waypoint = ball.position + Vector3.right * 1;
                    }
                    else
                    {
                        waypoint = ball.position + Vector3.right * 1;
                    }
                }
            }
            else
            {
                tempCol = new Color(0, 0, 0);
                //under ball and somewhat attack shape, bump it out the way
                if (CAR.position.z > ball.position.z)
                {
                    waypoint = ball.position + Vector3.forward * -3;
                }
                else
                {
                    waypoint = ball.position + Vector3.forward * 3;
                }
            }
        }
        else if (ParallelAbove.isInside(CAR) || ParallelBelow.isInside(CAR))
        {
            tempCol = new Color(0,0,1);
            waypoint = ball.position;
            // Below ball x 4 the target keeps the car's own z, one unit toward the ball's side,
            // and sits ten units ahead in x. Otherwise it sits one unit from the ball on the car's
            // side and half a unit ahead in x.
            if (ball.position.x < 4)
            {
                waypoint.z = CAR.position.z;
                if (CAR.position.z < ball.position.z)
                {
                    waypoint = waypoint + Vector3.forward * 1 + Vector3.right * 10;
                }
                else
                {
                    waypoint = waypoint +Vector3.forward * -1 + Vector3.right * 10;
                }
            }
            else
            {
                if (CAR.position.z < ball.position.z)
                {
                    waypoint = waypoint + Vector3.forward * -1 + Vector3.right * 0.5f;
                }
                else
                {
                    waypoint = waypoint + Vector3.forward * 1 + Vector3.right * 0.5f;
                }
            }

            
        }
        else if (hasPassedBall)
        {
            tempCol = new Color(0,1,0);
            // Distance past the ball picks the target: more than 15 units gives the far line-up
            // point, more than 6 the mid line-up point, and anything closer the strike point.
            if (CAR.position.x - ball.position.x > 15)
            {
                if (CAR.position.z < ball.position.z)
                {
                    waypoint = LineUpPointForGoal2.position;
                }
                else
                {
                    waypoint = LineUpPointForGoal2.position;
                }
            }
            else if (CAR.position.x - ball.position.x > 6)
            {
                waypoint = LineUpMidPointForGoal2.position;
            }
            else
            {
                waypoint = StrikePointForGoal1.position;
            }
        }
        else
        {
            tempCol = new Color(1,0,0);
            // Chasing from behind, the target is seven units to the car's side of the ball in z,
            // but never nearer the ball's z than the car already is. With the ball at z 2 and the
            // car at z 4, target z is max(9, 4) = 9; with the car at z 12 it stays 12.
            if (CAR.position.z > ball.position.z)
            {
                waypoint = ball.position + Vector3.forward * 7;
                waypoint.z = Mathf.Max(waypoint.z, CAR.position.z);
            }
            else
            {
                waypoint = ball.position + Vector3.forward * -7;
                waypoint.z = Mathf.Min(waypoint.z, CAR.position.z);
            }
        }

        bool brakesNeeded = false;
        // True for a yaw strictly between 195 and 345 degrees. It only matters when the car is
        // also inside a too-close zone.
        if (CAR.rotation.eulerAngles.y < 360 - 15 && CAR.rotation.eulerAngles.y > 180 + 15)
        {
            brakesNeeded = true;
        }



        // CarInput is fetched from CAR on the first Update where it is missing and then reused.
        if (_CarInput == null && CAR)
        {
            _CarInput = CAR.GetComponent<CarInput>();
        }


        if (_CarInput)
        {
            // The override is cleared every frame, so braking stops as soon as the too-close case
            // no longer holds.
            _CarInput.brakesOverrider = false;
            if (TooCloseAbove.isInside(CAR) || TooCloseBelow.isInside(CAR))
            {
                if (brakesNeeded)
                {
                    _CarInput.brakesOverrider = true;
                    _CarInput.brakesOverride = 0;
                }
            }
        }

        // boost only once past the ball and heading back towards it
        bool boostAllowed = hasPassedBall
            && CAR.rotation.eulerAngles.y < 300
            && CAR.rotation.eulerAngles.y > 240;
        // This is skipped when no CarInput was found above.
        if (_CarInput)
            _CarInput.AIBoostCan = boostAllowed;

        //add randomness on new waypoints only
        waypoint += new Vector3(Random.Range(-1.0f  * FuckUpAmount, 1.0f * FuckUpAmount), 0f, Random.Range(-1.0f * FuckUpAmount, 1.0f * FuckUpAmount));

        // Snapping after the jitter keeps the randomized target on the nav mesh. The jitter added
        // just above is drawn again on every Update, uniformly within plus or minus FuckUpAmount
        // on x and z, so an amount of zero gives an exact target.
        waypoint = pointOnNavMesh(waypoint);
       
        // Eases instead of jumping: with speed 20 and a 0.02 second frame, finalPos moves 40
        // percent of the way to the waypoint. Lerp clamps its factor, so a frame of 0.05 seconds
        // or longer lands exactly on it.
        finalPos.position = Vector3.Lerp(finalPos.position, waypoint, speed * Time.deltaTime);
    }

    void FixedUpdate()
    {
        if (!CAR)
            return;
        if (!_CarInput)
            return;
        if (_CarInput.turnLaser == false)
            return;
        if (_CarInput.axels.OnGround == false)
            return;
        // The corrective torque below applies only while turnLaser is set, the axles are on the
        // ground and the car's forward point has left the nav mesh.
        if (onNavMesh(_CarInput.forwardsTrans.position))
        {
            return;
        }

        // The sign flips once for a car at negative z and once for a car past the ball in x, so
        // both together cancel. The push is scaled by the body's mass.
        float force = 20;
        if (CAR.position.z < 0)
            force *= -1;
        if (CAR.position.x > ball.position.x)
            force *= -1;

        CAR.rigidbody.AddTorque(Vector3.up* (CAR.rigidbody.mass * force));
    }

    bool onNavMesh(Vector3 pos)
    {
        NavMeshHit navMeshHit;
        int layerMask = 1 << NavMesh.GetNavMeshLayerFromName("Default");

        // Sampling at height zero within 0.16 units means the check only succeeds where the nav
        // mesh lies near y 0.
        pos = Vector3.Scale(pos, flat);

        return NavMesh.SamplePosition(pos, out navMeshHit, 0.16f, layerMask);
    }

    void OnDrawGizmos()
    {
        // The sphere colour shows the last branch chosen: white or pink for the ball-zone cases,
        // black for bumping the ball, blue for parallel, green past the ball and red for chasing.
        Gizmos.color = tempCol;
        if (finalPos)
            Gizmos.DrawSphere(finalPos.position, 1f);
    }

    /// <summary>
    /// Cubic Bezier in Bernstein form: t 0 returns p0, t 1 returns p3, and t 0.5 weights the four
    /// points 1/8, 3/8, 3/8 and 1/8.
    /// </summary>
    Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * p0;
        p += 3 * uu * t * p1;
        p += 3 * u * tt * p2;
        p += ttt * p3;

        return p;
    }

    public enum StateID
    {
        state_gameStarting,
        state_wrongSide_defence_angleSharp,
        state_wrongSide_defence_angleSafe,
        state_wrongSide,
        state_rightSideBall,
        state_rightSideBall_lineUp,
        state_rightSideBall_Attack,
        state_Start
    };
}
