/*
 * Drives a two-ball cannon in a goal-defence mode. Awake makes two hidden ball copies, and
 * ReladCannon loads them in turn through a tweened cover-and-pusher animation. AimAndFireCannon
 * turns the aimer toward a target and builds one HOTween timeline whose callbacks run LaserOn,
 * ShotWarning, fire and, if asked, ReladCannon. fire pushes the loaded ball out with physics and
 * starts a 3.5 s timer per ball, which ends in CheckSavedBall1/2 reporting a save or miss to
 * LauncherMgr with a popup. FireBall is shared state set by ReladCannon and read by swapParent,
 * fire and WaitAndFire, so a reload has to run before a shot. Pause and Resume freeze every
 * sequence and cache the balls' rigidbody state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Launcher2 : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start by FindObjectOfType, so an inspector value does not last; it supplies
    /// the score board and next targets and receives save/miss reports.
    /// </summary>
    public LauncherMgr _LauncherMgr;
    public Transform pusher;
    public Transform aimer;
    public Transform Cover;

    /// <summary>
    /// Picks which ball ReladCannon loads. It starts false, so the first reload takes the else
    /// branch, sets it true and loads _ball2; the next reload loads _ball1, and so on alternately.
    /// </summary>
    private bool ballPing = false;

    public GameObject textPopup;
    public GameObject textPopupBall1;
    public GameObject textPopupBall2;
    public HUDText HUDtextPopupBall1;

    public HUDText HUDtextPopupBall2;

    public UISprite HUDtextPopupBall1Sprite;

    public UISprite HUDtextPopupBall2Sprite;

    public Transform HUDtextPopupBall1Trans;

    public Transform HUDtextPopupBall2Trans;

    public UIColorAnimator HUDtextPopupBall1col;
    public UIColorAnimator HUDtextPopupBall2col;

    public GameObject ball1;
    public GameObject ball2;
    /// <summary>
    /// Scene copies of the ball1/ball2 prefabs, made in Awake and destroyed in OnDestroy; the
    /// public fields are only the templates.
    /// </summary>
    private GameObject _ball1 ;
    private GameObject _ball2 ;
    private Transform _ball1Trans ;
    private Transform _ball2Trans ;
    private ballScript _ball1_script;
    private ballScript _ball2_script;

    public Transform rotator;
    public Transform pivot;
    public Transform Loader_p1;
    public Transform Loader_p2;
    public Transform Loader_p3;

    public Vector3 target;
    public Transform ball;
    public Transform loaderNull;
    public Transform cannonNull;
    public Transform AimNull;
    public Quaternion rotator_angle;
    public Quaternion pivot_angle;
    /// <summary>
    /// Helper object made in Awake and used only to turn the world-space aim rotation into the
    /// launcher's frame in AimAndFireCannon.
    /// </summary>
    private GameObject launcherAimer;


    public bool canFire = false;

    public LineRenderer laser;
    public MeshRenderer laserDot;
    public Transform LaserAimer;
    private Quaternion newRotation;
    private Quaternion newRotation2;

    /// <summary>
    /// While set, Update snaps the ball to localPosition zero on its parent every frame; swapParent
    /// and fire clear the flag for the ball they move.
    /// </summary>
    public bool ball1_Freeze;
    public bool ball2_Freeze;

    private float popTime = 1.4f;
    private EaseType type = EaseType.EaseOutElastic;

    public CanonScoreBoard _CanonScoreBoard;

    public Vector3 LaserTarget;

    /// <summary>
    /// Angles between the flattened target heading and the aimer's yaw on this frame and the one
    /// before; Update compares them to detect fast swings.
    /// </summary>
    private float prev;
    private float current;

    /// <summary>
    /// Ball currently in the launcher, chosen by ReladCannon; stays null until the first reload.
    /// </summary>
    private GameObject FireBall;

    /// <summary>
    /// Built with AutoKill(false) so the sequence object survives completion and Pause/Resume can
    /// still call Pause/Play on it.
    /// </summary>
    private Sequence sequenceReload;
    /// <summary>
    /// waiter and waiter2 are dummy values tweened only to get timed OnComplete callbacks; HOTween
    /// finds them by the property name string, so renaming them breaks the tweens.
    /// </summary>
    public float waiter;
    public float waiter2;
    Sequence sequence;

    /// <summary>
    /// The balls are created at the scene root and detached again when launched, so they are
    /// destroyed here explicitly rather than with the launcher.
    /// </summary>
    void OnDestroy()
    {
        Destroy(_ball1);
        _ball1 = null;
        Destroy(_ball2);
        _ball2 = null;

    }

    void Awake()
    {
        // Both balls start kinematic, without colliders and unrendered, so they sit inert until
        // ReladCannon shows one and WaitAndFire enables its physics.
        _ball1 = Instantiate(ball1) as GameObject;
        _ball2 = Instantiate(ball2) as GameObject;

        _ball1.name = gameObject.name+"_Ball1";
		_ball2.name = gameObject.name+"_Ball2";
        _ball1.rigidbody.isKinematic = true;
        _ball2.rigidbody.isKinematic = true;
        _ball1.collider.enabled = false;
        _ball2.collider.enabled = false;

        _ball1_script = _ball1.GetComponent<ballScript>();
        _ball2_script = _ball2.GetComponent<ballScript>();

        _ball1Trans = _ball1.transform;
        _ball2Trans = _ball2.transform;

        _ball1_script.goalDefenceMode=true;
        _ball2_script.goalDefenceMode=true;

        // Created at the scene root, so its rotation is a world rotation.
        launcherAimer = new GameObject();
        launcherAimer.name =gameObject.name+"AimingNull";

        _ball1.renderer.enabled = false;
        _ball2.renderer.enabled = false;

        // The laser stays hidden until LaserOn runs at the start of the aim tween.
        laser.enabled = false;
        laserDot.enabled = false;
    }

    void Start()
    {
        _LauncherMgr = FindObjectOfType(typeof(LauncherMgr)) as LauncherMgr;
        // Parks the pusher at the same rest pose ReladCannon resets it to.
        pusher.localPosition = Vector3.up * -3.05f;
        StartCoroutine(secondStart());
    }

    IEnumerator secondStart()
    {
        // Waits 0.1 s, so the popups, GUI camera and score board are set up a few frames after
        // Start rather than during it.
        yield return new WaitForSeconds(0.1f);
        textPopupBall1 = Instantiate(textPopup) as GameObject;
        textPopupBall2 = Instantiate(textPopup) as GameObject;
        GameObject GUICamera = GameObject.FindGameObjectWithTag("GUICamera");
        if (GUICamera == null)
        {
            DDebugger.LogError("GUICamera missing");
        }

        // Popups hang under the GUI camera at scale zero, which keeps them invisible until
        // CheckSavedBall1/2 tweens them up to 40.
        textPopupBall1.transform.parent = GUICamera.transform;
        textPopupBall2.transform.parent = GUICamera.transform;
        textPopupBall1.transform.localScale = Vector3.zero;
        textPopupBall2.transform.localScale = Vector3.zero;
        HUDtextPopupBall1 = textPopupBall1.GetComponent<HUDText>();
        HUDtextPopupBall2 = textPopupBall2.GetComponent<HUDText>();

        HUDtextPopupBall1Trans = textPopupBall1.transform;
        HUDtextPopupBall2Trans = textPopupBall2.transform;
        HUDtextPopupBall1col = textPopupBall1.GetComponent<UIColorAnimator>();
        HUDtextPopupBall2col = textPopupBall2.GetComponent<UIColorAnimator>();
        HUDtextPopupBall1Sprite = textPopupBall1.GetComponent<UISprite>();
        HUDtextPopupBall2Sprite = textPopupBall2.GetComponent<UISprite>();

        // Each popup follows its own ball on screen.
        textPopupBall1.GetComponent<UIFollowTarget>().target = _ball1.transform;
        textPopupBall2.GetComponent<UIFollowTarget>().target = _ball2.transform;

        // Until this runs _CanonScoreBoard is null, which is why Update tests it before filling
        // the aim ring.
        _CanonScoreBoard = _LauncherMgr._MatchGUIMgr._CanonScoreBoard;
    }

    void Update()
    {
        //LaserAimer here
        Quaternion q1 = Quaternion.LookRotation(LaserTarget - LaserAimer.position, Vector3.forward);
        // q2 is the yaw-only heading to the target, and q3 is the aimer's current rotation with
        // its pitch removed.
        Quaternion q2 = Quaternion.LookRotation(new Vector3(LaserTarget.x, 0, LaserTarget.z) - new Vector3(LaserAimer.position.x, 0, LaserAimer.position.z), Vector3.forward);
        Quaternion q3 = Quaternion.Euler(new Vector3(0, LaserAimer.rotation.eulerAngles.y, LaserAimer.rotation.eulerAngles.z));
        prev = current;
        current = Quaternion.Angle(q2, q3);
        float off = Mathf.Abs(current - prev);
        // If the angle gap changed by more than 0.5 degrees since last frame, q1 is pulled toward
        // the flattened heading q4; with t = deltaTime (about 0.017 at 60 fps) the result stays
        // almost entirely q4, so fast swings drop nearly all pitch.
        if (off > 0.5f)
        {
            Quaternion q4 = Quaternion.LookRotation(new Vector3(LaserTarget.x, 0, LaserTarget.z) - new Vector3(LaserAimer.position.x, 0, LaserAimer.position.z), Vector3.forward);
            q1 = Quaternion.Lerp(q4, q1, 1 * Time.deltaTime);
        }

        if (!MatchMgr.instance.isPaused)
        {
            // Eases the aimer a deltaTime fraction of the way each frame, about 1.7 % of the
            // remaining turn at 60 fps; skipped while the match is paused.
            LaserAimer.rotation = Quaternion.Lerp(LaserAimer.rotation, q1, 1 * Time.deltaTime);
        }
        if (ball1_Freeze)
        {
            _ball1Trans.localPosition = Vector3.zero;
        }
        if (ball2_Freeze)
        {
            _ball2Trans.localPosition = Vector3.zero;
        }
        if (!MatchMgr.instance.isPaused)
        {
            // Fills the score board ring as timer / AimTime; with a 1 s Servo2 clip and shotdelay
            // 3, AimTime is 4, so the ring is half full after 2 s. The AimTime > 0 check avoids
            // dividing by zero.
            if (_CanonScoreBoard && laser.enabled)
            {
                timer += Time.deltaTime;

                if (AimTime > 0)
                    _CanonScoreBoard.TimeRing_Bronze_sprite.fillAmount = timer / AimTime;
            }
        }
    }

    /// <summary>
    /// Called by the aim timeline one second before fire, because its tween lasts shotdelay - 1
    /// while the fire tween lasts shotdelay and both start at the same time.
    /// </summary>
    void ShotWarning()
    {
        DDebugger.LogError("ShotWarning");
            _CanonScoreBoard.showWarning();
    }

    void Updat2e()
    {

    }

    /// <summary>
    /// Swaps to the other ball, resets it to a hidden-physics state under loaderNull, and plays the
    /// reload animation that ends with canFire set.
    /// </summary>
    public void ReladCannon()
    {
        DDebugger.LogError("ReladCannon");

        if (ballPing == true)
        {
            ballPing = false;
            FireBall = _ball1;
        }
        else
        {
            ballPing = true;
            FireBall = _ball2;
        }

        // Clears leftover motion from the ball's previous flight before the body is made kinematic
        // again.
        if (!FireBall.rigidbody.isKinematic)
        {
            FireBall.rigidbody.velocity = Vector3.zero;
            FireBall.rigidbody.angularVelocity = Vector3.zero;
        }
        FireBall.GetComponent<ballScript>().CancelSequence();
        FireBall.renderer.material.color = Color.white;
        FireBall.rigidbody.isKinematic = true;
        FireBall.collider.enabled = false;
        FireBall.renderer.enabled = true;
        FireBall.renderer.material.SetFloat("_echoMix", -0.3f);
        FireBall.transform.parent = loaderNull;
        FireBall.transform.localPosition = Vector3.zero;
        FireBall.transform.rotation = Quaternion.Euler(0, 0, 0);
        FireBall.transform.localPosition = Vector3.zero;

        // Puts the pusher and cover back in their start poses so the reload tweens always begin
        // from the same place.
        pusher.localPosition = Vector3.up * -3.05f;
        pusher.rotation = Quaternion.Euler(0, 180, 0);
        Cover.localPosition = new Vector3(1.7f, 0.6f, 0);

        // Timeline with servo1 clip length 0.8 s: cover opens over 0–0.8, pusher rises and turns
        // over 0.8–2.3 (swapParent at 2.3), pusher drops to 2.8, cover closes to 3.3 and calls
        // reLoaded. Append adds after the current end of the sequence.
        sequenceReload = new Sequence(new SequenceParms().AutoKill(false));
        sequenceReload.Insert(0f, HOTween.To(Cover, servo1.clip.length, new TweenParms().Prop("localPosition", new Vector3(4.5f, 0.6f, 0)).Ease(EaseType.EaseInOutQuad).OnStart(servo1Play) ));
        sequenceReload.Insert(servo1.clip.length, HOTween.To(pusher, 1.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutQuad).OnStart(servo2Play) ));
        sequenceReload.Insert(servo1.clip.length, HOTween.To(pusher, 1.5f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 0)).Ease(EaseType.EaseInOutQuad).OnComplete(swapParent) ));
        sequenceReload.Append(HOTween.To(pusher, 0.5f, new TweenParms().Prop("localPosition", Vector3.up * -4).Ease(EaseType.EaseInOutQuad) ));
        sequenceReload.Append(HOTween.To(Cover, 0.5f, new TweenParms().Prop("localPosition", new Vector3(1.7f, 0.6f, 0)).Ease(EaseType.EaseInOutQuad).OnStart(servo3Play).OnComplete(reLoaded)));
        sequenceReload.timeScale = 1;
        sequenceReload.Play();
    }
    void reLoaded()
    {
        DDebugger.LogError("reLoaded");
        canFire = true;
    }

    /// <summary>
    /// Called at the start of AimAndFireCannon to notify the score board.
    /// </summary>
    void reLoading()
    {
        _CanonScoreBoard.Reloaded();
    }
    void LaserOn()
    {
        laser.enabled = true;
        laserDot.enabled = true;
    }
    void LaserOff()
    {
    }
    /// <summary>
    /// Aims at inTarget, then fires after the Servo2 clip length plus shotdelay, and optionally
    /// reloads afterward.
    /// </summary>
    public void AimAndFireCannon(Vector3 inTarget, float power, float shotdelay, bool reload)
    {
        DDebugger.LogWarning("AimAndFireCannon");
        target = inTarget;
        LaserTarget = inTarget;
        newRotation = Quaternion.LookRotation(target - aimer.position, Vector3.up);
        launcherAimer.transform.rotation = newRotation;
        // The helper takes the world look rotation, then is turned by 90 degrees minus the
        // launcher's yaw so the result can be used as the aimer's localRotation.
        launcherAimer.transform.Rotate(0, -transform.rotation.eulerAngles.y + 90, 0);
        newRotation = launcherAimer.transform.rotation;
        // Zeroing x and z leaves only the y and w parts of the quaternion, which carry the turn
        // about the vertical axis.
        newRotation.x = 0;
        newRotation.z = 0;
        // Kills the earlier aim timeline so only one fire sequence drives the aimer and callbacks.
        if (sequence != null) 
            sequence.Kill();
        sequence = new Sequence( new SequenceParms().AutoKill(false) );


        servo2Play();
        reLoading();
        timer = 0;
        // Same span as from the sequence start to the fire callback, so the aim ring fills exactly
        // when the ball launches.
        AimTime = Servo2.clip.length + shotdelay;
        sequence.Append(HOTween.To(aimer, Servo2.clip.length, new TweenParms().Prop("localRotation", newRotation).Ease(EaseType.EaseInOutQuad).OnStart(LaserOn) ));
        // Duration after the first tween is the Servo2 clip length; the warning and fire tweens
        // are both inserted at that point.
        float timeTemp = sequence.duration;
        DDebugger.LogWarning("timeTemp "+ timeTemp);
        sequence.Insert(timeTemp, HOTween.To(this, shotdelay -1, new TweenParms().Prop("tempTime1", 12).Ease(EaseType.EaseInOutQuad).OnComplete(ShotWarning) ));
        sequence.Insert(timeTemp, HOTween.To(this, shotdelay, new TweenParms().Prop("waiter", 12).Ease(EaseType.EaseInOutQuad).OnComplete(fire)));
        // Append goes after the longest part so far, the fire tween. With clip 1 s and shotdelay
        // 3: warning at 3, fire at 4, LaserOff at 4.75, ReladCannon at 4.85.
        sequence.Append(HOTween.To(this, 0.75f, new TweenParms().Prop("waiter2", 1).Ease(EaseType.EaseInOutQuad).OnComplete(LaserOff)));
        if(reload)
            sequence.Append(HOTween.To(this, 0.1f, new TweenParms().Prop("waiter", 1).Ease(EaseType.EaseInOutQuad).OnComplete(ReladCannon)));
        sequence.timeScale = 1;
        sequence.Play();
    }

    public void FireCannon(Vector3 inTarget, float power, float shotdelay)
    {
    }

    /// <summary>
    /// Runs when the pusher finishes rising: moves the loaded ball from the loader to cannonNull
    /// and eases it to the cannon origin over one second.
    /// </summary>
    void swapParent()
    {
        FireBall.transform.parent = cannonNull.transform;
        HOTween.To(FireBall.transform, 1, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutQuad).OnComplete(freezeBall) );

        // Instance IDs tell which of the two copies FireBall is, so the matching freeze flag is
        // cleared.
        if (FireBall.GetInstanceID() == _ball1.GetInstanceID())
        {
            ball1_Freeze = false;
        }
        if (FireBall.GetInstanceID() == _ball2.GetInstanceID())
        {
            ball2_Freeze = false;
        }
    }

    void freezeBall()
    {
    }

    /// <summary>
    /// Launches FireBall and starts its 3.5 s judging timer.
    /// </summary>
    void fire()
    {
        DDebugger.Log("FIRE");
        PlayFireFX();
        StartCoroutine(WaitAndFire());

        if (FireBall.GetInstanceID() == _ball1.GetInstanceID())
        {
            ball1_Freeze = false;
            _ball1_script.goalDefence_hitGoal = false;
            _ball1_script.CancelSequence();
            if(ball1Timer!= null)
            {
                ball1Timer.Kill();

            }
            // The old timer for this ball is killed first, so a re-fired ball is judged only once;
            // the ball script keeps a reference to the timer. The dummy value goes from 0 to 4
            // only to time CheckSavedBall1.
            ball1Timer = new Sequence( new SequenceParms().AutoKill(false) );
            _ball1_script.ballSequence = ball1Timer;
            ball1Timer.timeScale = 1;
            ball1TimerFloater =0.0f;
            ball1Timer.Append(HOTween.To(this,3.5f, new TweenParms().Prop("ball1TimerFloater", 4).OnComplete(CheckSavedBall1) ));
            ball1Timer.Play();

        }

        if (FireBall.GetInstanceID() == _ball2.GetInstanceID())
        {
            ball2_Freeze = false;
            _ball2_script.goalDefence_hitGoal = false;
            _ball2_script.CancelSequence();
            if(ball2Timer!= null)
            {
                ball2Timer.Kill();

            }
            ball2Timer = new Sequence( new SequenceParms().AutoKill(false) );
            _ball2_script.ballSequence = ball2Timer;
            ball2Timer.timeScale = 1;
            ball2TimerFloater =0.0f;
            ball2Timer.Append(HOTween.To(this,3.5f, new TweenParms().Prop("ball2TimerFloater", 4).OnComplete(CheckSavedBall2) ));
            ball2Timer.Play();
        }
        // After 0.75 s the laser target moves to the manager's next target, or stays put if none
        // comes back.
        StartCoroutine(waitAndMove());
    }

    IEnumerator waitAndMove()
    {
        yield return new WaitForSeconds(0.75f);
        LaucherTarget target_ = _LauncherMgr.getNextTarget(1, false);
        if (target_)
            LaserTarget = target_.transform.position;
    }

    /// <summary>
    /// Waits out any pause, then for the next fixed update, so the body becomes non-kinematic and
    /// gets its force on a physics step.
    /// </summary>
    IEnumerator WaitAndFire()
    {
    	while(MatchMgr.instance.isPaused)
    	{
    		yield return null;
    	}

        yield return new WaitForFixedUpdate();
        FireBall.transform.parent = _ball1.transform;
        // Clearing the parent keeps the world position, so the ball flies free of the cannon's
        // movement.
        FireBall.transform.parent = null;
        FireBall.rigidbody.isKinematic = false;
        FireBall.collider.enabled = true;
        // The direction is not normalised, so the force grows with the gap between AimNull and
        // cannonNull; a 0.5-unit gap gives a force of 10000.
        Vector3 temp = AimNull.position- cannonNull.position ;
        FireBall.rigidbody.AddForce(temp * 20000.0f);
    }

    /// <summary>
    /// If the ball never set goalDefence_hitGoal, it counts as a save with a tick; otherwise a miss
    /// with a cross. The popup grows from 0 to 40 over popTime with an elastic ease, then fades
    /// from white to clear over 2 s after a 1 s delay. ballProcessed is called in both cases.
    /// </summary>
    void CheckSavedBall1()
    {
        ballScript ball = _ball1_script;
        DDebugger.Log("BALL1 END = " + MatchSettings.paused);
        if (!ball.goalDefence_hitGoal)
        {
            _LauncherMgr.ballSave();
            ball.hideBall();
            HUDtextPopupBall1Sprite.spriteName = "tick_big";
            HUDtextPopupBall1Trans.localScale = Vector3.zero;
            HOTween.To(HUDtextPopupBall1Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall1col.color = Color.white;
            HOTween.To(HUDtextPopupBall1col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
        }
        else
        {
            _LauncherMgr.ballMissed();
            HUDtextPopupBall1Sprite.spriteName = "cross_big";
            HUDtextPopupBall1Trans.localScale = Vector3.zero;
            HOTween.To(HUDtextPopupBall1Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall1col.color = Color.white;
            HOTween.To(HUDtextPopupBall1col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
            ball.hideBall();
        }
        _LauncherMgr.ballProcessed();
    }

    /// <summary>
    /// Same judging as CheckSavedBall1, for the second ball and its own popup.
    /// </summary>
    void CheckSavedBall2()
    {
        ballScript ball = _ball2_script;
        DDebugger.Log("BALL2 END = " + MatchSettings.paused);
        if (!ball.goalDefence_hitGoal)
        {
            _LauncherMgr.ballSave();
            ball.hideBall();
            HUDtextPopupBall2Sprite.spriteName = "tick_big";
            HUDtextPopupBall2Trans.localScale = Vector3.zero;
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
        }
        else
        {
            _LauncherMgr.ballMissed();
            HUDtextPopupBall2Sprite.spriteName = "cross_big";
            HUDtextPopupBall2Trans.localScale = Vector3.zero;
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
            ball.hideBall();
        }
        _LauncherMgr.ballProcessed();
    }

    /// <summary>
    /// Coroutine form of the judging: it polls once per fixed update while MatchSettings.paused is
    /// set, then waits waitTime before scoring the given ball.
    /// </summary>
    IEnumerator WaitAndCheckSavedBall1(float waitTime, ballScript ball)
    {
        while (MatchSettings.paused)
        {
            DDebugger.Log("PausedBall");
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(waitTime);
        DDebugger.Log("BALL1 END = " + MatchSettings.paused);
        if (!ball.goalDefence_hitGoal)
        {
            _LauncherMgr.ballSave();
            ball.hideBall();
            HUDtextPopupBall2Sprite.spriteName = "tick_big";
            HUDtextPopupBall2Trans.localScale = Vector3.zero;
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
        }
        else
        {
            _LauncherMgr.ballMissed();
            HUDtextPopupBall2Sprite.spriteName = "cross_big";
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
            ball.hideBall();
        }

        _LauncherMgr.ballProcessed();
    }

    /// <summary>
    /// Same as WaitAndCheckSavedBall1, with the second ball's log text.
    /// </summary>
    IEnumerator WaitAndCheckSavedBall2(float waitTime, ballScript ball)
    {
        while (MatchSettings.paused)
        {
            DDebugger.Log("PausedBall2");
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(waitTime);
        DDebugger.Log("BALL2 END = " + MatchSettings.paused);
        if (!ball.goalDefence_hitGoal)
        {
            _LauncherMgr.ballSave();
            ball.hideBall();
            HUDtextPopupBall2Sprite.spriteName = "tick_big";
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));
        }
        else
        {
            ball.hideBall();
            _LauncherMgr.ballMissed();
            HUDtextPopupBall2Sprite.spriteName = "cross_big";
            HOTween.To(HUDtextPopupBall2Trans, popTime, new TweenParms().Prop("localScale", new Vector3(40f, 40f, 40f))
                .Ease(type));
            HUDtextPopupBall2col.color = Color.white;
            HOTween.To(HUDtextPopupBall2col, 2f, new TweenParms().Prop("color", Color.clear)
                .Ease(EaseType.Linear).Delay(1));

        }

        _LauncherMgr.ballProcessed();
    }

    /// <summary>
    /// Pauses every timeline, then records each ball's kinematic flag and velocities before forcing
    /// both kinematic; this order matters because the snapshot must be taken before the flags
    /// change.
    /// </summary>
    public void Pause()
    {
        DDebugger.LogError(gameObject.name + "Paused");
        if (sequence != null)
        {
            sequence.Pause();

        }

        if (sequenceReload != null)
        {
            sequenceReload.Pause();
        }

        if (_ball1_script.sequence != null)
        {
            _ball1_script.sequence.Pause();
        }

        if (_ball2_script.sequence != null)
        {
            _ball2_script.sequence.Pause();
        }

        if (ball1Timer != null)
        {
            ball1Timer.Pause();
        }
        if (ball2Timer != null)
        {
            ball2Timer.Pause();
        }

        ball1KiniState = _ball1.rigidbody.isKinematic;
        ball2KiniState = _ball2.rigidbody.isKinematic;

        ball1Velo = _ball1.rigidbody.velocity;
        ball2Velo = _ball2.rigidbody.velocity;

        ball1VeloAngl = _ball1.rigidbody.angularVelocity;
        ball2VeloAngl = _ball2.rigidbody.angularVelocity;

        _ball1.rigidbody.isKinematic = true;
        _ball2.rigidbody.isKinematic = true;
    }

    /// <summary>
    /// Relies on an earlier Pause for the cached values; otherwise both balls would get false, zero
    /// defaults. Velocities are restored only on bodies that end up non-kinematic, meaning balls
    /// that were in flight.
    /// </summary>
    public void Resume()
    {
        DDebugger.LogError(gameObject.name + "Resume");

        if (sequence != null)
        {
            sequence.Play();
        }
        if (sequenceReload != null)
        {
            sequenceReload.Play();
        }

        if (ball1Timer != null)
        {
            ball1Timer.Play();
        }
        if (ball2Timer != null)
        {
            ball2Timer.Play();
        }

        if (_ball1_script.sequence != null)
        {
            _ball1_script.sequence.Play();
        }

        if (_ball2_script.sequence != null)
        {
            _ball2_script.sequence.Play();
        }

        _ball1.rigidbody.isKinematic = ball1KiniState;
        _ball2.rigidbody.isKinematic = ball2KiniState;

        if (!_ball1.rigidbody.isKinematic)
        {
            _ball1.rigidbody.velocity = ball1Velo;
        }
        if (!_ball2.rigidbody.isKinematic)
        {
            _ball2.rigidbody.velocity = ball2Velo;
        }
        if (!_ball1.rigidbody.isKinematic)
        {
            _ball1.rigidbody.angularVelocity = ball1VeloAngl;
        }
        if (!_ball2.rigidbody.isKinematic)
        {
            _ball2.rigidbody.angularVelocity = ball2VeloAngl;
        }
    }

    //**************************** sound effects

    void PlayFireFX()
    {fireSFX.Play();}
    void servo1Play()
    {servo1.Play();}
    void servo2Play()
    {Servo2.Play();}
    void servo3Play()
    {servo3.Play();}

    /// <summary>
    /// servo1's clip length sets the cover timing in ReladCannon, and Servo2's sets the aim
    /// duration and AimTime.
    /// </summary>
    public AudioSource fireSFX;
    public AudioSource servo1;
    public AudioSource Servo2;
    public AudioSource servo3;

    // Timers
    // Timer 1  // ball 1
    public Sequence ball1Timer;
    public float ball1TimerFloater;

    // Timer 2 // ball 2
    public Sequence ball2Timer;
    public float ball2TimerFloater;

    private Vector3 ball1Velo;
    private Vector3 ball1VeloAngl;

    private bool ball1KiniState;
    private bool ball2KiniState;

    private Vector3 ball2Velo;
    private Vector3 ball2VeloAngl;
    /// <summary>
    /// timer counts up while the laser is on and is reset by AimAndFireCannon; AimTime is the full
    /// aim-to-fire span used for the ring fill.
    /// </summary>
    private float timer;
    private float AimTime;
    /// <summary>
    /// Dummy value tweened by name to time ShotWarning.
    /// </summary>
    public float tempTime1;
}
