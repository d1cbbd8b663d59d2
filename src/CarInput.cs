/*
 * Produces per-frame steering, throttle, braking, handbrake and clutch values for one car and
 * exposes them in public fields. Update chooses the source each frame: a fixed hold once the match
 * has ended, a remote input component, the input manager for human players (with touch wheel
 * steering through WheelControls), or AiControls for AI cars. Setup has to run before Start and
 * Update, because it fills the laser transforms and the Axles, CarDynamics and Drivetrain
 * references they dereference. The AI and wheel paths share a helper transform created in Start.
 * It is turned toward a target, and the yaw difference to the car becomes the steering value. The
 * raycast helpers shoot from child laser transforms to detect walls, ball and goal.
 */
using UnityEngine;

public class CarInput : MonoBehaviour
{

    /// <summary>
    /// Output values. The AI and wheel paths keep steering in -1..1, except the AI handbrake turn,
    /// which triples it. Clutch and handbrake use 1 for engaged and 0 for released.
    /// </summary>
    public float CarSteering;
    public float CarThrottle;
    public float CarBreaking;
    public float CarHandBreak;
    public float CarClutch;

    public float smoothTime = 5.0f;

    public Transform HeadingTrans;

	public Zone pitchZone;

    public bool SecondCar;

    /// <summary>
    /// Used with Vector3.Scale so look rotations toward targets are measured in the horizontal
    /// plane only, e.g. (4, 2, 7) becomes (4, 0, 7).
    /// </summary>
    Vector3 flat = new Vector3(1, 0, 1);	// keep only width & depth

    public CarDynamics _CarDynamics;
	public Drivetrain _Drivetrain;

    public bool AI;
    public bool canHandbreak;
    public bool canDribble;

    //variables to make AI objects --------------------
    Transform newT;
    
    /// <summary>
    /// Signed yaw difference copied from angleDif; its sign alone decides which way the AI and
    /// wheel paths steer.
    /// </summary>
    public float angler;

    /// <summary>
    /// Base ray distance for firelaser and debugFirelaser; firelaserTurn and
    /// firelaserTurnLookForBall add a speed-based extra to it.
    /// </summary>
    public float RayLength = 1;

    /// <summary>
    /// When true, Update forces handbrake and clutch to 1 and only passes through throttle and
    /// steering.
    /// </summary>
    public bool Disabled;
    public Transform thisTransform;
    public Rigidbody thisRigidbody;

    public Transform AiTarget;

    /// <summary>
    /// Distance a stuck AI car must move from ReversePoint before it counts as free again.
    /// </summary>
    public float ReverseDist = 5f;

    
    /// <summary>
    /// Reshapes wheel steering while reversing. The keys pass -1, 0 and 1 through unchanged. The
    /// curve is flat at the centre and has slope 3 near the ends, so small wheel deflections give
    /// little steering.
    /// </summary>
    public AnimationCurve ReverseCurve = new AnimationCurve(new Keyframe(-1, -1, 0, 3),
                                            new Keyframe(0, 0),
                                            new Keyframe(1, 1, 3, 0));
    
    //Laser point for center of the car used as a refference point for the other lasers.
    public Transform LaserCenter;
    //Laser point for the front
    public Transform frontLaser;
    //Temparary variales to calculate steering.
    public float steeringTemp;
    public float steeringFinal;

    public Match_AI _Match_AI;

    /// <summary>
    /// Filled by Setup from NavSystem children. Each ray runs from the transform toward its first
    /// child, so every one of these needs at least one child.
    /// </summary>
    public Transform laser_front;
    public Transform laser_front_left;
    public Transform laser_front_right;
    public Transform laser_rear;
    public Transform laser_rear_left;
    public Transform laser_rear_right;
    public Transform laser_side_left;
    public Transform laser_side_right;
    public Transform turnLaserTrans;
    public Transform laser_turn;

    

    //NAVIGATION LAZERS-----------
    public bool frontBlocked;
    public bool rearBlocked;
    public bool leftBlocked;
    public bool rightBlocked;
    /// <summary>
    /// Set by AiControls when the car crawls for too long or the front laser hits. It clears once
    /// the car has moved ReverseDist or after StuckTimer passes 4 seconds.
    /// </summary>
    public bool stuck;
    
    /// <summary>
    /// Override pairs. The throttle override only replaces car 1's human throttle, and the brake
    /// override only applies in AiControls.
    /// </summary>
    public bool throttleOverrider;
    public float throttleOverride;
    public bool brakesOverrider;
    public float brakesOverride;
    public bool shouldStop;

    public Transform forwardsTrans;
    public Transform ForwardsPointTrans;
    public Transform wheelSpinner;
    public Transform wheelTarget;


    /// <summary>
    /// Cap on AI throttle, seeded from MatchSettings.ThrottleLimit. Setting it to 20 lifts the cap
    /// in effect, since the AI throttle never exceeds 1.
    /// </summary>
    float tempMaxThrottle; 

	ballScript _ballScript;
    Vector3 controlsIn;

    /// <summary>
    /// While the car is disabled, this keeps only the vertical part of the rigidbody velocity.
    /// </summary>
    public bool positionLock;
    
    
    public bool MatchEnded;

    /// <summary>
    /// When true, Update copies steering, throttle and braking from _RemoteCarInput and leaves
    /// handbrake and clutch at their last values.
    /// </summary>
    public bool RemotelyControlled;
    public RemoteCarInput _RemoteCarInput;


    Vector3 posVerlo;
    public Axles axels;
    /// <summary>
    /// Front axle steering limit in degrees and its reciprocal, e.g. 25 gives 0.04, which turns a
    /// clamped angle into a 0..1 steering amount.
    /// </summary>
    public float maxTurnAngle;
    public float maxTurnMath;
    public float HitFront_Left_delta;
    public float HitFront_Right_delta;

    /// <summary>
    /// angleDif is signed degrees in -180..180 from Mathf.DeltaAngle; anglePoz is its absolute
    /// value.
    /// </summary>
    public float angleDif;
    public float anglePoz;
    public Vector3 waypoint;
    /// <summary>
    /// Stuck timer. Negative values delay the next stuck detection; it is set to -2 when the car is
    /// disabled or freed.
    /// </summary>
    float suckDelta;
    /// <summary>
    /// Signed speed from CarDynamics, negated in gear 0 (reverse) so that backing up reads as
    /// negative.
    /// </summary>
    public float Speed;

    public bool turnLaser;

    /// <summary>
    /// Position recorded when the AI becomes stuck; distance from it decides when reversing ends.
    /// </summary>
    public Vector3 ReversePoint;

    /// <summary>
    /// AIBoostCan allows boosting, and AIBoost is the result of this frame's checks in AiControls.
    /// </summary>
    public bool AIBoostCan;
    public bool AIBoost;

    /// <summary>
    /// Once set, AiControls no longer applies the throttle cap.
    /// </summary>
    public bool DontThrottle;

    /// <summary>
    /// x is the hit distance and y is the angle between the surface normal and the reflected ray.
    /// Only firelaserTurn and firelaserTurnLookForBall write it, and only on a hit.
    /// </summary>
    Vector2 turnInfo = new Vector2(0, 0);

    //Speed protection variables

    float reverseDelta;
    float limitingSpeedDelta;

    public float minusSpeed;

    /// <summary>
    /// Time spent stuck. It is reset only by the 4-second timeout, so time from earlier stuck
    /// spells carries over.
    /// </summary>
    public float StuckTimer;
    
    /// <summary>
    /// Caches transform and rigidbody early; Setup repeats this in case it runs first.
    /// </summary>
    void Awake()
    {
        thisTransform = transform;
        thisRigidbody = rigidbody;
    }

    /// <summary>
    /// The steering helper object is created unparented in Start, so it has to be removed here
    /// along with the car.
    /// </summary>
    void OnDestroy()
    {
        if (newT)
        {
            Destroy(newT.gameObject);
        }
    }
    
    /// <summary>
    /// Looks up child transforms by exact name. If NavSystem or Laser_Turn is missing, the next
    /// lookup on it throws.
    /// </summary>
    public void Setup()
    {

        Transform NavSystem = transform.FindChild("NavSystem");



        laser_front = NavSystem.FindChild("Laser_Forward");
        laser_front_left = NavSystem.FindChild("Laser_Forward_Left");
        laser_front_right = NavSystem.FindChild("Laser_Forward_Right");
        laser_rear = NavSystem.FindChild("Laser_Rear");
        laser_rear_left = NavSystem.FindChild("Laser_Rear_Left");
        laser_rear_right = NavSystem.FindChild("Laser_Rear_Right");
        laser_side_left = NavSystem.FindChild("Laser_Side_Left");
        laser_side_right = NavSystem.FindChild("Laser_Side_Right");
        turnLaserTrans = NavSystem.FindChild("Laser_Turn");
        laser_turn = turnLaserTrans.FindChild("Laser_TurnStart");

        // The first child of laser_turn is also the aim point firelaserTurn uses, so it follows
        // the turn laser's rotation.
        ForwardsPointTrans = laser_turn.GetChild(0);
        forwardsTrans = NavSystem.FindChild("Forward");

        axels = gameObject.GetComponent<Axles>();
        _CarDynamics = gameObject.GetComponent<CarDynamics>();
		_Drivetrain = gameObject.GetComponent<Drivetrain>();

        thisTransform = transform;
        thisRigidbody = rigidbody;
        
    }

    /// <summary>
    /// Needs axels from Setup; maxTurnMath becomes infinite if the front axle's steering angle is
    /// 0.
    /// </summary>
    void Start()
    {
        tempMaxThrottle = MatchSettings.ThrottleLimit;
        maxTurnAngle = axels.frontAxle.maxSteeringAngle;
        maxTurnMath = 1f/maxTurnAngle;
        //Make some GameObjects to use in the AI calculations.

        GameObject temploc = new GameObject();
        // Helper transform, rotated toward targets so its yaw can be compared with the car's yaw.
        temploc.name = gameObject.name + "SteeringNull";
        newT = temploc.transform;




        //Find InputMgr.
		GameObject inputMgr = GameObject.FindGameObjectWithTag("InputMgr");
		// The AI target is only looked up when an InputMgr-tagged object exists and no target was
		// assigned. Car 1 uses AI_Team1_Agent and car 2 uses Car2_AI_Target.
		GameObject pitch1 = GameObject.FindGameObjectWithTag("PitchZone");
		if(pitch1!=null) pitchZone = pitch1.GetComponent<Zone>();
        if (inputMgr != null)
        {
            if (AiTarget == null)
            {
                if (!SecondCar)
                {
                    GameObject aiT1 = GameObject.Find("AI_Team1_Agent");
                    if (aiT1)
                        AiTarget = GameObject.Find("AI_Team1_Agent").transform;
                }
                else
                {
                    GameObject aiT2 = GameObject.Find("Car2_AI_Target");
                    if (aiT2)
                        AiTarget = GameObject.Find("Car2_AI_Target").transform;
                    else
                        Debug.LogError("Missing Car2_AI_Target");
                }
            }
        }

        // The ball's script is cached only when the match manager and its ball object both exist.
        if (MatchMgr.instance && MatchMgr.instance.BallGO)
        {
        _ballScript = MatchMgr.instance.BallGO.GetComponent<ballScript>();
        }
    }


    /// <summary>
    /// Order matters. An ended match and remote control return early, before Speed is updated. The
    /// disabled branch holds the car with handbrake and clutch. Otherwise AI or human input is
    /// applied, followed by the reverse-turn brake and the turn laser swing.
    /// </summary>
    void Update()
    {
        // End-of-match hold: full steering lock with handbrake and clutch on, and no throttle.
        if (MatchMgr.instance && MatchEnded)
        {
            CarSteering = 1;
            CarThrottle = 0;
            CarBreaking = 0;
            CarHandBreak = 1;
            CarClutch = 1;
            return;
        }
        if (RemotelyControlled)
        {
            if (_RemoteCarInput)
            {
                CarSteering = _RemoteCarInput.CarSteering;
                CarThrottle = _RemoteCarInput.CarThrottle;
                CarBreaking = _RemoteCarInput.CarBreaking;
            }
            return;
        }

		// In gear 0 the sign is flipped so reversing gives a negative Speed.
		if (_Drivetrain.gear == 0)
		{
			Speed = -_CarDynamics.velo;
		}
		else
		{
			Speed = _CarDynamics.velo;
		}
        // Clearing stuck and setting the timer to -2 gives the AI a grace period once it is
        // enabled again.
        if (Disabled)
        {
            stuck = false;
            suckDelta = -2;
            if (!AI)
            {
                CarSteering = 0;
                if (!SecondCar)
                {
                    CarThrottle = InputMgr.instance.Car1Throttle;
                    if (InputMgr.instance._InputTouchSinglePlayer)
                    {
                        if (InputMgr.instance._InputTouchSinglePlayer.WheelSteering)
                        {
                            WheelControls();
                        }
                        else
                        {
                            CarSteering = InputMgr.instance.Car1Steering;
                        }
                    }
                    else
                    {
                        if (InputMgr.instance._InputTouchMultiplayer && InputMgr.instance._InputTouchMultiplayer.WheelMode_P1)
                        {
                            WheelControls();
                        }
                        else
                        {
                            CarSteering = InputMgr.instance.Car1Steering;
                        }
                    }

                    CarBreaking = InputMgr.instance.Car1Breaking;
                }
                else
                {
                    CarThrottle = InputMgr.instance.Car2Throttle;
                    CarSteering = InputMgr.instance.Car2Steering;
                    CarBreaking = InputMgr.instance.Car2Breaking;
                }
                // Matches the end-of-match hold, reached here before MatchEnded is set.
                if (MatchMgr.instance._state == MatchMgr.GameStateID.Ended)
                {
                        CarSteering = 1;
                        CarThrottle = 0;
                        CarBreaking = 0;
                        CarClutch = 1;
                        CarHandBreak = 1;
                }
            }
            else
            {
                // A disabled AI car revs with an oscillating throttle, sin((t + 1.3) * 6), which
                // swings between -1 and 1 about once per 1.05 seconds.
                CarSteering = 0;
                if (MatchMgr.instance._state != MatchMgr.GameStateID.Ended)
                {
                    CarThrottle = Mathf.Sin((Time.time + 1.3f) * 6);
                }
                else
                {
                    CarThrottle = 0;
                    CarBreaking = 0;
                    CarClutch = 1;
                    CarHandBreak = 1;
                }
            }
                // Applied after the inputs above, so a disabled car always ends the frame with
                // handbrake and clutch engaged.
                reverseDelta = 0;
                CarHandBreak = 1;
                CarClutch = 1;
            
            // Scaling by Vector3.up keeps only the vertical velocity, e.g. (3, -1, 4) becomes (0,
            // -1, 0). Kinematic bodies are skipped.
            if (positionLock && !thisRigidbody.isKinematic)
            {
                thisRigidbody.velocity = Vector3.Scale(thisRigidbody.velocity, Vector3.up);
            }
		}
		else
		{
			// Engaged drive while enabled; the branches below may set it to 1 again.
			CarClutch = 0;
        if (AI)
        {
            
            // Outputs are zeroed first, so anything AiControls does not set stays released.
            CarSteering = 0;
            CarBreaking = 0;
            CarThrottle = 0;
            CarHandBreak = 0;

            AiControls();
            

        }else if(InputMgr.instance)
        {
            // Car 1 steering comes from wheel mode in single-player or from player 1's wheel mode
            // in multiplayer. Otherwise it comes from the plain steering axis.
            if(!SecondCar)
            {
                if (InputMgr.instance._InputTouchSinglePlayer)
                {
                    if (InputMgr.instance._InputTouchSinglePlayer.WheelSteering)
                    {
                        WheelControls();
                    }
                    else
                    {
						CarSteering = InputMgr.instance.Car1Steering;
                    }
                }
                else
                {
                    if (InputMgr.instance._InputTouchMultiplayer)
                    {
						if(InputMgr.instance._InputTouchMultiplayer.WheelMode_P1)
						{
                        	WheelControls();
						}
						else
						{
				            CarSteering = InputMgr.instance.Car1Steering;
						}
                    }
                    else
                    {
                        CarSteering = InputMgr.instance.Car1Steering;
                    }
                }
                CarThrottle = InputMgr.instance.Car1Throttle;
                CarBreaking = InputMgr.instance.Car1Breaking;

                // With both pedals under 0.01, the clutch disengages. Below a Speed of 2 the
                // handbrake also holds the car.
                CarHandBreak = InputMgr.instance.Car1HandBrake;
                if (CarThrottle < 0.01f && CarBreaking < 0.01f)
                {
					CarClutch = 1;
                    if (Speed < 2)
                    {
                        CarHandBreak = 1;
                    }
                }
                // Applied last, so the override beats player throttle input.
                if (throttleOverrider)
                {
                    CarThrottle = throttleOverride;
                }
            }
            else
            {
				// Car 2 only checks the multiplayer touch input for player 2's wheel mode.
				if (InputMgr.instance._InputTouchMultiplayer)
				{
					if(InputMgr.instance._InputTouchMultiplayer.WheelMode_P2)
					{
                    	WheelControls();
					}
					else
					{
                        CarSteering = InputMgr.instance.Car2Steering;
					}
				}
				else
				{
                    CarSteering = InputMgr.instance.Car2Steering;
				}
                

                CarThrottle = InputMgr.instance.Car2Throttle;
                CarBreaking = InputMgr.instance.Car2Breaking;
                CarHandBreak = InputMgr.instance.Car2HandBrake;
            }
        }

        // When reversing with more than 0.1 steering at a Speed magnitude above 6, braking is
        // forced to 0.3, replacing any input.
        if (_Drivetrain.gear == 0 && ((Mathf.Abs(CarSteering) > 0.1f && Mathf.Abs(Speed) > 6f)))
        {
            CarBreaking = 0.3f;
        }

        // Swings the turn laser toward steering × 20 degrees, e.g. steering 0.5 aims it 10°. It
        // closes 10 × deltaTime of the gap each frame.
        turnLaserTrans.localRotation = Quaternion.Euler(0, Mathf.LerpAngle(turnLaserTrans.localRotation.eulerAngles.y, CarSteering * 20f, 10f * Time.deltaTime), 0);
		}
    }





    /// <summary>
    /// Alternative human input read: the AI branch does nothing, and a disabled car 1 gets zero
    /// inputs with full handbrake.
    /// </summary>
    void LocalControl2()
    {
        
        if (AI)
        {

        }
        else
        {
            CarHandBreak = 0;
            if (!SecondCar)
            {
                if (!Disabled)
                {

                    steeringTemp = InputMgr.instance.Car1Steering;

                    CarThrottle = InputMgr.instance.Car1Throttle;
                    CarBreaking = InputMgr.instance.Car1Breaking;
                    CarHandBreak = InputMgr.instance.Car1HandBrake;
                    if (throttleOverrider)
                    {
                        print("throttleOverrider ");
                        CarThrottle = throttleOverride;
                    }
                }
                else
                {
                    steeringTemp = 0;
                    CarThrottle = 0;
                    CarBreaking = 0;
                    CarHandBreak = 1;
                }
            }
            else
            {
                steeringTemp = InputMgr.instance.Car2Steering;
                CarThrottle = InputMgr.instance.Car2Throttle;
                CarBreaking = InputMgr.instance.Car2Breaking;
                CarHandBreak = InputMgr.instance.Car2HandBrake;
            }
            CarSteering = steeringTemp;

        }
    }

    void checkWheelsDown()
    {

    }

    /// <summary>
    /// Outside inPlay and OverTime, the AI only centres the wheel and halves its angular velocity
    /// each frame, which damps any spin.
    /// </summary>
    void AiControls()
    {
        if (MatchMgr.instance && MatchMgr.instance._state != MatchMgr.GameStateID.inPlay && MatchMgr.instance._state != MatchMgr.GameStateID.OverTime)
        {
            CarSteering = 0;
            thisRigidbody.angularVelocity = thisRigidbody.angularVelocity * 0.5f;
            return;
        }
        // AiTarget must have been assigned, either in the Inspector or by Start.
        Vector3 sourcePos = AiTarget.position;
        Vector3 currentPos = thisTransform.position;

        sourcePos = Vector3.Scale(sourcePos, flat);
        currentPos = Vector3.Scale(currentPos, flat);

        // The helper is pointed at the target in the horizontal plane, so the yaw comparison below
        // ignores height.
        Quaternion tQ = Quaternion.LookRotation(sourcePos - currentPos, Vector3.forward);
        tQ.x = 0;
        tQ.z = 0;

        newT.rotation = tQ;

        newT.Rotate(0, 0, 0);



        // Example: target yaw 30 and car yaw 350 give DeltaAngle = -40, so anglePoz is 40.
        angleDif = Mathf.DeltaAngle(newT.rotation.eulerAngles.y, thisTransform.rotation.eulerAngles.y);
        anglePoz = 0;
        if (angleDif < 0)
        {
            anglePoz = angleDif * -1;
        }
        else
        {
            anglePoz = angleDif;
        }
        angler = angleDif;

        Quaternion tQ2 = Quaternion.LookRotation(MatchMgr.instance.ball.position - currentPos, Vector3.forward);
        tQ2.x = 0;
        tQ2.z = 0;

        newT.rotation = tQ2;
        newT.Rotate(0, 0, 0);

        float angleDif2 = Mathf.DeltaAngle(newT.rotation.eulerAngles.y, thisTransform.rotation.eulerAngles.y);
        
        //----------


        //near pozitive 1 steering -25
        //neutral 0 steering 0
        //near negative -1 steering 25

        steeringTemp = Mathf.Clamp(anglePoz, 0f, maxTurnAngle);
        // Example with maxTurnAngle 25: anglePoz 40 clamps to 25, then × 0.04 gives 1; anglePoz 10
        // gives 0.4. A positive angler then makes it negative.
        steeringTemp = steeringTemp * maxTurnMath;

        if (angler > 0)
        {
            steeringTemp = steeringTemp * -1f;
        }
        else
        {
            steeringTemp = steeringTemp * 1f;
        }




        CarSteering = steeringTemp;

        // AI throttle for this frame; the checks below cut it to 0, and the cap may reduce it.
        float throttler = 1;
 
        //calculate stuck car

        if (suckDelta < 0)
        {
            // While the timer is negative it counts up every frame, so after a reset the car has
            // about two seconds before stuck detection can fire.
            suckDelta += Time.deltaTime;
        }
        // Stuck is declared after more than 0.5 seconds of accumulated crawling below 0.5 speed,
        // or at once if the short front laser hits while slow.
        if (!stuck)
        {
            if (MatchMgr.instance._state == MatchMgr.GameStateID.inPlay || MatchMgr.instance._state ==  MatchMgr.GameStateID.OverTime)
            {
                if (Mathf.Abs(Speed) < 0.5f)
                {
                    if (MatchMgr.instance._state == MatchMgr.GameStateID.inPlay || MatchMgr.instance._state == MatchMgr.GameStateID.OverTime)
                    {
                        suckDelta += Time.deltaTime;
                    }
                    else
                    {
                        suckDelta = 0;
                    }
                    // Stores where reversing starts and refreshes the block flags for this
                    // position.
                    if (suckDelta > 0.5f || firelaser(laser_front))
                    {
                        ReversePoint = thisTransform.position;
                        suckDelta = 0;
                        stuck = true;
                        checkBlockLasers();
                    }
                }
            }

        }
        else
        {
            // While stuck, throttle is cut and brake held; steering is inverted further down.
            throttler = 0;
            CarBreaking = 1;

            rearBlocked = firelaser(laser_rear);
            if (rearBlocked)
            {
                // A blocked rear moves ReversePoint to (0, 20, 0). Stuck then clears at once
                // unless the car is within ReverseDist of that point.
                ReversePoint = Vector3.up * 20f;
            }
            suckDelta += Time.deltaTime;
            if (Vector3.Distance(thisTransform.position, ReversePoint) > ReverseDist)
            {
                stuck = false;
                suckDelta = -2f;
            }
        }

        // Above Speed 5 the turn laser reaches RayLength + 0.35 × Speed, e.g. 1 + 7 = 8 at Speed
        // 20. A hit closer than 6 at under 20° from the normal is a near head-on wall, and the car
        // brakes.
        if (!stuck)
        {
            if (Speed > 5)
            {
                if (firelaserTurn(laser_turn, Mathf.Abs(Speed*0.35f)))
                {
                    if (turnInfo.y < 20 && turnInfo.x < 6)
                    {
                        throttler = 0;
                        CarBreaking = 1;
                    }
                }
            }
        }


        // At full throttle above Speed 12, the car brakes when above 15 within 8 units of the
        // target, or when dribbling within 2 units.
        if (throttler > 0.9f && Speed > 12)
        {
            //Check if the AI is getting too close to the ball while moving at a high speed and stop it 
            //if it is.
            float dist3 = Vector3.Distance(thisTransform.position, AiTarget.position);
            if (Speed > 15 && (dist3 < 8))
            {
                throttler = 0;
                CarBreaking = 1;
            }
            if (canDribble && dist3 < 2)
            {
                throttler = 0;
                CarBreaking = 1;
            }

        }
        reverseDelta -= Time.deltaTime;

        // Boost needs every condition: inPlay state (OverTime fails), ball no higher than 2, car
        // inside AiBoostZone, and the front ray reaching both the ball (layer 9) and the goal zone
        // (layer 18) within 20 units.
        if (AIBoostCan)
        {
            AIBoost = true;
            if (MatchMgr.instance._state != MatchMgr.GameStateID.inPlay)
            {
                AIBoost = false;
            }
            Vector3 bPos = MatchMgr.instance.ball.position;
            if (bPos.y > 2)
            {
                AIBoost = false;
            }
            if (AIBoost && !MatchMgr.instance.AiBoostZone.isInside(thisTransform))
            {
                AIBoost = false;
            }
            if (AIBoost && !firelaserAtBall(laser_front))
            {
                AIBoost = false;
            }
            if (AIBoost && !firelaserAtGoal(laser_front))
            {
                AIBoost = false;
            }
        }
        else
        {
            AIBoost = false;
        }
        // Hard limit: no stuck spell lasts past 4 seconds of accumulated time.
        if (stuck)
        {
            StuckTimer += Time.deltaTime;
            if (StuckTimer > 4)
            {
                stuck = false;
                StuckTimer = 0;
            }
        }
        if (!stuck)
        {
            CarSteering = steeringTemp;

        }
        else
        {
            // Inverted steering while stuck, so reversing turns the car the opposite way.
            CarSteering = CarSteering = steeringTemp * -1f;
        }

        // For targets more than 100° off at Speed above 10, the handbrake is pulled and steering
        // tripled, up to ±3.
        if (canHandbreak && anglePoz > 100 && Speed > 10)
        {
            CarSteering = steeringTemp * 3f;
            CarHandBreak = 1;
        }
        // A brake override also cuts throttle, though throttle is reassigned from throttler at the
        // end.
        if (brakesOverrider)
        {
            CarThrottle = 0;
            CarBreaking = brakesOverride;
        }
        //Max throttle for easy mode
        if (!DontThrottle && !stuck)
        {
            // Once team 1 leads by two or more, e.g. 3–1, the cap is lifted for good. Otherwise
            // throttle is clamped to tempMaxThrottle, e.g. 1 becomes 0.7.
            if (MatchMgr.instance && MatchMgr.instance.matchScoreTeam1 >= (MatchMgr.instance.matchScoreTeam2 + 2))
            {
                DontThrottle = true;
                tempMaxThrottle = 20f;

            }

            if (throttler > tempMaxThrottle)
            {
                throttler = tempMaxThrottle;
            }

        }
        

        

        // Only here does the throttle computed above reach the output field.
        CarThrottle = throttler;
    }

    /// <summary>
    /// Each early return leaves CarSteering as it was. The disabled path has already zeroed it,
    /// while the live path keeps last frame's value. The spinner's touch angle, offset by 90°,
    /// positions wheelTarget, and steering comes from the yaw toward it, as in AiControls.
    /// </summary>
    void WheelControls()
    {
		if(InputMgr.instance == null)
		{
			return;
		}
		
		if(InputMgr.instance._InputTouchSinglePlayer == null && InputMgr.instance._InputTouchMultiplayer == null)
		{
			return;
		}
		
		if(wheelSpinner == null)
		{
			return;
		}
		if(wheelTarget == null)
		{
			return;
		}
		
		if(_Drivetrain == null)
		{
			return;
		}
		
		if (InputMgr.instance._InputTouchSinglePlayer)
        {
	        // Example: WheelAngle 120 gives a local yaw of -30°. If both touch inputs exist, the
	        // multiplayer assignment below runs last and wins.
	        wheelSpinner.localRotation = Quaternion.Euler(0, -(InputMgr.instance._InputTouchSinglePlayer.WheelAngle - 90f), 0);
        }
        if(InputMgr.instance._InputTouchMultiplayer)
        {
			if(!SecondCar)
			{
				wheelSpinner.localRotation = Quaternion.Euler(0, -(InputMgr.instance._InputTouchMultiplayer.WheelAngleP1 - 90f), 0);
			}
			else
			{
				wheelSpinner.localRotation = Quaternion.Euler(0, -(InputMgr.instance._InputTouchMultiplayer.WheelAngleP2 - 90f), 0);
			}
        }
        
        Vector3 sourcePos = wheelTarget.position;
        Vector3 currentPos = transform.position;

        sourcePos = Vector3.Scale(sourcePos, flat);
        currentPos = Vector3.Scale(currentPos, flat);

        Quaternion tQ = Quaternion.LookRotation(sourcePos - currentPos, Vector3.forward);
        tQ.x = 0;
        tQ.z = 0;
        
        newT.rotation = tQ;
		// When reversing, the helper is turned 180° so a target behind the car reads as straight
		// ahead.
		if(_Drivetrain.gear == 0 && !Disabled)
		{
			newT.Rotate(0, 180, 0);
		}
        
        angleDif = Mathf.DeltaAngle(newT.rotation.eulerAngles.y, thisTransform.rotation.eulerAngles.y);
        anglePoz = 0;
        if (angleDif < 0)
        {
            anglePoz = angleDif * -1;
        }
        else
        {
            anglePoz = angleDif;
        }
		if(_Drivetrain.gear != 0  || Disabled )
		{
			
		}
		else
		{
			// In reverse, readings over 170° count as straight, so a target nearly opposite does
			// not snap to full lock.
			if(anglePoz> 170)
			{
				anglePoz = 0;
			}
		}
        
        angler = angleDif;
        
        //-------------THIS IS THE IMPORTAN BIT-----------------------

        steeringTemp = Mathf.Clamp(anglePoz, 0f, maxTurnAngle);
        
        steeringTemp = steeringTemp * maxTurnMath;
        
        if (angler > 0)
        {
            steeringTemp = steeringTemp * -1f;
            
        }
        else
        {
            steeringTemp = steeringTemp * 1f;
        }
		if(_Drivetrain.gear != 0  || Disabled )
		{
        	CarSteering = steeringTemp;
		}
		else
		{
			// The reverse steering passes through ReverseCurve, which damps small deflections.
			CarSteering = ReverseCurve.Evaluate(steeringTemp);
		}


    }

    /// <summary>
    /// The front-left and front-right lasers count toward both the front flag and their side flag.
    /// </summary>
    void checkBlockLasers()
    {
        frontBlocked = firelaser(laser_front) || firelaser(laser_front_left) || firelaser(laser_front_right);
        rearBlocked = firelaser(laser_rear) || firelaser(laser_rear_left) || firelaser(laser_rear_right);
        leftBlocked = firelaser(laser_side_left) || firelaser(laser_front_left);
        rightBlocked = firelaser(laser_side_right) || firelaser(laser_front_right);


    }
    
    //returns true if land is hit.
    public Ray ray;
    public RaycastHit hit;

    /// <summary>
    /// Hits only layer 15 (mask 1 &lt;&lt; 15 = 32768) within RayLength. Every ray helper writes to
    /// the shared ray and hit fields, so hit holds the latest cast.
    /// </summary>
    bool firelaser(Transform start)
    {
        Vector3 point2 = start.GetChild(0).position;

        ray.origin = start.position;
        ray.direction = point2 - start.position;
        int RayLayer = 15;
            
        int layerMask = 1 << RayLayer;

        if (Physics.Raycast(ray, out hit, RayLength, layerMask))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Ball check on layer 9, up to 20 units along the laser.
    /// </summary>
    bool firelaserAtBall(Transform start)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;

        int RayLayer6 = 9; //ball
        int layerMask = 1 << RayLayer6;

        if (Physics.Raycast(ray, out hit, 20, layerMask))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Goal zone check on layer 18, up to 20 units along the laser.
    /// </summary>
    bool firelaserAtGoal(Transform start)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;

        int RayLayer6 = 18; //goalzone
        int layerMask = 1 << RayLayer6;

        if (Physics.Raycast(ray, out hit, 20, layerMask))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Wall check whose reach grows by Dist. On a hit it stores the distance and the incidence
    /// angle in turnInfo, and draws red and green debug lines.
    /// </summary>
    bool firelaserTurn(Transform start, float Dist)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;

        int RayLayer6 = 15;
        int layerMask = 1 << RayLayer6;

        if (Physics.Raycast(ray, out hit, RayLength + Dist, layerMask))
        {
            Vector3 reflection = hit.point - start.position;
            Vector3 reflection2 = Vector3.Reflect(reflection, hit.normal);
            Debug.DrawLine(start.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, reflection2, Color.green);
            turnInfo.x = hit.distance;
            turnInfo.y = Vector3.Angle(hit.normal, reflection2);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same as firelaserTurn but on the ball layer 9, so turnInfo then describes the ball hit.
    /// </summary>
    bool firelaserTurnLookForBall(Transform start, float Dist)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;

        int RayLayer6 = 9; //ball
        int layerMask = 1 << RayLayer6;

        if (Physics.Raycast(ray, out hit, RayLength + Dist, layerMask))
        {
            Vector3 reflection = hit.point - start.position;
            Vector3 reflection2 = Vector3.Reflect(reflection, hit.normal);
            Debug.DrawLine(start.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, reflection2, Color.green);
            turnInfo.x = hit.distance;
            turnInfo.y = Vector3.Angle(hit.normal, reflection2);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same as firelaser, but draws magenta to the hit or green to the aim point on a miss.
    /// </summary>
    bool debugFirelaser(Transform start)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;
        int RayLayer = 15;

        int layerMask = 1 << RayLayer;

        if (Physics.Raycast(ray, out hit, RayLength, layerMask))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.magenta);
            return true;
        }
        else
        {
            Debug.DrawLine(ray.origin, point2, Color.green);
        }

        return false;
    }
    /// <summary>
    /// Layer 10 check with a fixed 1-unit reach, drawn like debugFirelaser.
    /// </summary>
    bool firelaserCarTest(Transform start)
    {
        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;
        int RayLayer = 10;

        int layerMask = 1 << RayLayer;

        if (Physics.Raycast(ray, out hit, 1, layerMask))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.magenta);
            return true;
        }
        else
        {
            Debug.DrawLine(ray.origin, point2, Color.green);
        }

        return false;
    }

    bool fireSpeedlaser(Transform start)
    {
        //Shoots a laser that gets longer with the speed of the object this script is attached to

        Vector3 point2 = start.GetChild(0).position;
        ray.origin = start.position;
        ray.direction = point2 - start.position;

        int RayLayer = 15;

        int layerMask = 1 << RayLayer;

        //Also hit the simpleCar layer 
        int RayLayer3 = 14;
        int layerMask3 = 1 << RayLayer3;
        layerMask += layerMask3;
		
        // Reach is (0.1 + speed) × 0.75, e.g. 7.575 at speed 10. The added masks for layers 15 and
        // 14 give 49152, since the bits do not overlap.
        if (Physics.Raycast(ray, out hit, (0.1f+thisRigidbody.velocity.magnitude)*0.75f, layerMask))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.blue);
            return true;
        }
        else
        {
            Debug.DrawRay(ray.origin, ray.direction, Color.red);
        }
        return false;
    }
    bool forwardLaser()
    {
        return false;
    }
}
