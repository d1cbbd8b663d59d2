/*
 * Turns on-screen touch controls and any connected game controller into car 1's throttle, brake,
 * boost and steering on InputMgr, and fades those controls in and out. Awake loads the
 * steering-mode flags from DData, writes defaults on first run, and starts a once-a-second poll
 * that sets the connected flag. Start loads the saved button layouts and hides the panels. Each
 * Update writes the touch values first and, when a controller is connected, overwrites them with
 * controller input, so within a frame the controller's values are the ones left standing. Show and
 * Hide rebuild one shared HOTween sequence and kill the previous one, so a new fade replaces the
 * running one.
 */
using UnityEngine;
using System.Collections;

public class InputTouchSinglePlayer : MonoBehaviour
{
	
	public UICamera _UICamera;

	public bool LeftPressed = false;
	public bool RightPressed = false;
	public bool ForwardPressed = false;
	public bool breakPressed = false;

	public UIButtonState left;
	public UIButtonState right;
	public UIButtonState go;
	public UIButtonState stop;
	public UIButtonState boost;

	public UIPanel buttonsPanel;
	public UIPanel GoPanel;
	public UIPanel StopPanel;
	public UIPanel BoostPanel;
	
	
	
	/// <summary>
	/// Written only by CheckForControllers and read in Update; true while Input.GetJoystickNames
	/// reports at least one entry.
	/// </summary>
	bool connected = false;
	
	/// <summary>
	/// Maps the slider's X axis to steering; the default three-key curve is linear, so an AxisX of
	/// 0.5 steers 0.5 and -1 steers -1.
	/// </summary>
	public AnimationCurve Curve = new AnimationCurve(new Keyframe(-1,-1),new Keyframe(0,0),new Keyframe(1,1));
	
	/// <summary>
	/// Every show and hide method checks WheelSteering before RelativeSteering, so with both true
	/// the wheel panel is the one used; with both false the left and right buttons steer.
	/// </summary>
	public bool RelativeSteering = false;
	public bool WheelSteering = false;

	public Transform RelativeSteeringTrans;
	public VCAnalogJoystickBase joy;

	public VCAnalogJoystickBase Wheel;
	public Transform wheelTrans;
	public Transform wheelMainTrans;
	public Transform wheelMainTransMoving;
	public Transform wheelMainTransBase;
	public float WheelAngle = 0;
	
	public UIColorAnimator goGlow;
	public UIColorAnimator stopGlow;
	public UIColorAnimator steerGlow;
	public UIPanel WheelPanel;
	public UIPanel SliderPanel;
	
	/// <summary>
	/// When true, Update pins the wheel at WheelPos every frame; when false, the wheel appears
	/// where the touch lands.
	/// </summary>
	public bool WheelLocked = true;
	public Vector3 WheelPos = new Vector3(0,-140,0);
	
	/// <summary>
	/// Passed straight to joy.positionAtTouchLocation: true lets the slider follow the touch, false
	/// holds it at sliderPos every frame.
	/// </summary>
	public bool SliderLocked = false;
	public Vector3 sliderPos = new Vector3(0,-140,0);
	
	/// <summary>
	/// Prefix for every DData key in SAVE and LOAD, e.g. "TouchInputSingleWheelSteering".
	/// </summary>
	string saveCode = "TouchInputSingle";
	
	/// <summary>
	/// Set true by ShowGo, ShowStop, ShowSteer and ShowBoost, and false by Hide and HideQuick; Show
	/// itself leaves it unchanged.
	/// </summary>
	public bool Shown = false;
	
	public Color showColor = new Color(1,1,1,0.9f);
	
	/// <summary>
	/// Shared by Show and Hide; each kills the previous sequence before building a new one.
	/// </summary>
	Holoville.HOTween.Sequence MainControlsSequence;
	Holoville.HOTween.Sequence goGlowSequence;
	Holoville.HOTween.Sequence stopGlowSequence;
	Holoville.HOTween.Sequence steerGlowSequence;
	
	public ButtonLayoutMenu _ButtonLayoutMenu;
	
	void Awake()
	{
		// LOAD must run first so Init reflects storage; unless the stored Init value is exactly 1,
		// a locked wheel becomes the default and SAVE writes back all six flags.
		LOAD();	
		if(!Init)
		{
			WheelSteering = true;
			WheelLocked = true;
			Init = true;
			SAVE();
		}
		
		StartCoroutine (CheckForControllers());
	}
	
	
	/// <summary>
	/// Polls once a second for the life of the coroutine and flips connected only on a change, so
	/// each transition is logged once; an empty name array counts as no controller.
	/// </summary>
	IEnumerator CheckForControllers () {
		while (true) {
			string[] controllers = Input.GetJoystickNames();
			if (!connected && controllers.Length > 0) {
				connected = true;
				Debug.Log("Connected");
			} else if (connected && controllers.Length == 0) {
				connected = false;
				Debug.Log("Disconnected");
			}
			yield return new WaitForSeconds (1);
		}
	}
	
	
	// Use this for initialization
	void Start ()
	{
		
		// The savers must be gathered before loadButtons, which iterates this array.
		transformSavers = gameObject.GetComponentsInChildren<TransformSaver>();
		loadButtons();
		InputMgr.instance = GameObject.FindGameObjectWithTag("InputMgr").GetComponent<InputMgr>();
		
		// Controls start transparent until a Show or ShowX call fades them in.
		HideQuick();
	}
	
	
	
	/// <summary>
	/// Resets each TransformSaver through loadDefaults; nothing is written to storage until
	/// saveButtons runs.
	/// </summary>
	public void restoreDefaults()
	{
		print("restoreDefaults");
		foreach (TransformSaver ts in transformSavers)
		{
			ts.loadDefaults();
		}
	}
	
	
	public void saveButtons()
	{
		// Sets the flag that loadButtons checks, then has each saver store its transform.
		DData.SetInt("SplayerControlsSaved", 1);
		print("saveButtons");
		foreach (TransformSaver ts in transformSavers)
		{
			ts.Save();
		}
	}
	
	
	public void loadButtons()
	{
		print("Loading Buttons");
		
		// On first run nothing is stored yet, so the current layout is saved as the baseline and
		// loading is skipped.
		if(DData.GetInt("SplayerControlsSaved") == 0)
		{
			print("No buttons saved");
			saveButtons();
			return;
		}
		foreach (TransformSaver ts in transformSavers)
		{
			ts.Load();
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		
		// Locked: the wheel sits at WheelPos with its moving parts at zero, and its delta is
		// measured about that fixed centre. Unlocked: the joystick positions itself at each touch.
		if(WheelLocked)
		{
			wheelMainTrans.localPosition = WheelPos;
			wheelMainTransMoving.localPosition = Vector3.zero;
			
			wheelMainTransBase.localPosition = Vector3.zero;
			
			Wheel._movingPartOrigin = Vector3.zero;
			Wheel.positionAtTouchLocation = false;
			Wheel.measureDeltaRelativeToCenter = true;
		}
		else
		{
			Wheel.positionAtTouchLocation = true;
			Wheel.measureDeltaRelativeToCenter = false;
		}
		
		joy.positionAtTouchLocation = SliderLocked;
		
		// Reassigned every frame, so while SliderLocked is false the slider is held at sliderPos.
		if(!SliderLocked)
		{
			RelativeSteeringTrans.localPosition = sliderPos;
		}
		
		// Touch values are written every frame, so releasing a button returns that input to 0.
		if(go.pressed)
		{
			InputMgr.instance.setCar1Throttle(1);	
		}
		else
		{
			InputMgr.instance.setCar1Throttle(0);
		}
		
		if(stop.pressed)
		{
			InputMgr.instance.setCar1Breaking(1);	
		}
		else
		{
			InputMgr.instance.setCar1Breaking(0);
		}
		
		
		
		if(boost.pressed)
		{
			InputMgr.instance.Car1Boost = 1f;
		}
		else
		{
			InputMgr.instance.Car1Boost = 0f;
		}
		
		
		// Left and right are applied in order, so with both held the later call wins and steering
		// is 1.
		if(!RelativeSteering && !WheelSteering)
		{
			if (left.pressed)
				InputMgr.instance.setCar1Steering(-1);
			
			if (right.pressed)
				InputMgr.instance.setCar1Steering(1);
			
			if(!left.pressed && !right.pressed)
			{
				InputMgr.instance.setCar1Steering(0);
			}
		}
		else
		{
			// Input is read only while the panel is more than half visible, so a hidden or
			// fading-out slider cannot steer.
			if(RelativeSteering && joy!=null && SliderPanel.alpha > 0.5f && joy.enabled)
			{
				InputMgr.instance.setCar1Steering( Curve.Evaluate(joy.AxisX));
			}
			
			// Records the wheel angle and turns the graphic by AngleDegrees - 90; an angle of 90
			// gives no rotation and 120 gives 30 degrees.
			if(WheelSteering && Wheel!=null && WheelPanel.alpha > 0.5f && Wheel.enabled)
			{
				WheelAngle = Wheel.AngleDegrees;
				wheelTrans.localRotation = Quaternion.Euler(0,0,Wheel.AngleDegrees-90);
			}
		}
		
		// Runs after the touch code, so controller steering and throttle replace the touch values
		// each frame. Braking is set here only while Brake is held; otherwise the touch value
		// stands.
		if(connected)
		{
			InputMgr.instance.setCar1Steering(Input.GetAxis("Horizontal"));
			
			if (Input.GetButton("Throttle"))
			{
				InputMgr.instance.setCar1Throttle(1);
			}
			else
			{
				InputMgr.instance.setCar1Throttle(0);
			}
			
			
			
			if (Input.GetButton("Brake"))
			{
				InputMgr.instance.setCar1Breaking(1);
				// Holding Brake also zeroes throttle, overriding a Throttle press in the same
				// frame.
				InputMgr.instance.setCar1Throttle(0);
			}
			
			
			
		}
	}


	public void Hide()
	{
		Shown = false;
		Debug.LogWarning("Hide");
		// Killing the old sequence stops a half-finished Show from fighting this fade;
		// AutoKill(false) keeps the new sequence alive after it ends, so the next call can still
		// kill it.
		if (MainControlsSequence != null) { MainControlsSequence.Kill(); }
		MainControlsSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));

		// In wheel or slider mode the button panel is snapped to 0 rather than faded, and only the
		// active steering panel fades.
		if(WheelSteering)
		{
			buttonsPanel.alpha = 0f;
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(WheelPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		else if(RelativeSteering)
		{
			buttonsPanel.alpha = 0f;
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(SliderPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		else
		{
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(buttonsPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		// Every tween is inserted at time 0, so all the panels fade in parallel over 0.5 seconds.
		MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(GoPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Ease(Holoville.HOTween.EaseType.Linear)));
		MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(StopPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Ease(Holoville.HOTween.EaseType.Linear)));
		MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(BoostPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Ease(Holoville.HOTween.EaseType.Linear)));
		
		MainControlsSequence.Play();
	}
	
	/// <summary>
	/// Sets the alphas directly, without tweens, and does not kill MainControlsSequence, so a
	/// running sequence can still change them afterwards.
	/// </summary>
	public void HideQuick()
	{
		Shown = false;
		Debug.LogWarning("HideQuick");
		
		SliderPanel.alpha = 0f;
		WheelPanel.alpha = 0f;
		buttonsPanel.alpha = 0f;
		StopPanel.alpha = 0f;
		BoostPanel.alpha = 0f;
	}
	
	
	
	void hideDone()
	{
		
	}
	
	public void Show()
	{
		Debug.LogWarning("Show");
		print("Show");
		if (MainControlsSequence != null) { MainControlsSequence.Kill(); }
		
		// Before the wheel fades in, its drag is stopped using car 1's current yaw from MatchMgr.
		if(WheelSteering)
		{
			Debug.Log("WheelSteering");
			float angle = MatchMgr.instance.car1Transform.rotation.eulerAngles.y;
			Wheel.StopDraggingSafe(angle);
		}
		
		MainControlsSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));

		if(WheelSteering)
		{
			buttonsPanel.alpha = 0f;
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(WheelPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		else if(RelativeSteering)
		{
			buttonsPanel.alpha = 0f;
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(SliderPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		else
		{
			print("Steering");
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(buttonsPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(GoPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear)));
		MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(StopPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear)));
		// The boost panel fades in only when boost is enabled for the match; otherwise it keeps
		// its current alpha.
		if(MatchSettings.boostEnabled)
		{
			MainControlsSequence.Insert(0f, Holoville.HOTween.HOTween.To(BoostPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 1).Ease(Holoville.HOTween.EaseType.Linear)));
		}
		
		MainControlsSequence.Play();
	}
	
	
	
	/// <summary>
	/// A standalone tween outside MainControlsSequence, so Hide does not cancel it; it starts after
	/// 0.5 s and reaches full alpha at 2 s.
	/// </summary>
	public void ShowBoost()
	{
		Shown = true;
		Holoville.HOTween.HOTween.To(BoostPanel, 1.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(0.5f) );
	}
	
	public void ShowGo()
	{
		Shown = true;
		Holoville.HOTween.HOTween.To(GoPanel, 1.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(0.5f) );
	}
	
	public void HideGo()
	{
		Holoville.HOTween.HOTween.To(GoPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear) );
	}
	
	public void HideGoGlow()
	{
		
	}
	
	void GoOn()
	{
		
	}
	
	
	
	
	/// <summary>
	/// Waits 3.1 s, then fades over 0.5 s, reaching full alpha 3.6 s after the call.
	/// </summary>
	public void ShowStop()
	{
		Shown = true;
		Holoville.HOTween.HOTween.To(StopPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(3.1f) );
	}
	
	public void HideStop()
	{
		Holoville.HOTween.HOTween.To(StopPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear));
	}
	
	public void HideStopGlow()
	{
		
	}
	
	void StopOn()
	{
		
	}
	
	/// <summary>
	/// Uses the same mode order as Show (wheel, then slider, then buttons); in wheel and slider
	/// modes the delayed tween calls SteerOn when it completes.
	/// </summary>
	public void ShowSteer()
	{
		Shown = true;
		
		if(WheelSteering)
		{
			buttonsPanel.alpha = 0f;
			Holoville.HOTween.HOTween.To(WheelPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(3.1f).OnComplete(SteerOn) );
		}
		else if(RelativeSteering)
		{
			buttonsPanel.alpha = 0f;
			Holoville.HOTween.HOTween.To(SliderPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(3.1f).OnComplete(SteerOn) );
		}
		else
		{
			Holoville.HOTween.HOTween.To(buttonsPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",1).Ease(Holoville.HOTween.EaseType.Linear).Delay(3.1f) );
		}
	}
	
	/// <summary>
	/// Fades out only the panel for the current mode, so if the mode changed after ShowSteer, the
	/// panel shown earlier stays visible.
	/// </summary>
	public void HideSteer()
	{
		
		if(WheelSteering)
		{
			buttonsPanel.alpha = 0f;
			Holoville.HOTween.HOTween.To(WheelPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear) );
		}
		else if(RelativeSteering)
		{
			buttonsPanel.alpha = 0f;
			Holoville.HOTween.HOTween.To(SliderPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear) );
		}
		else
		{
			Holoville.HOTween.HOTween.To(buttonsPanel, 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha",0).Ease(Holoville.HOTween.EaseType.Linear) );
		}
	}
	
	public void HideSteerGlow()
	{
		
	}
	
	void SteerOn()
	{
		
	}
	
	
	public void Edit()
	{
		_ButtonLayoutMenu.Show();
	}
	
	void showDone()
	{
	}
	


	/// <summary>
	/// Writes each flag as 0 or 1 under saveCode plus the field name. LOAD reads the same six keys,
	/// so a new setting must be added to both methods.
	/// </summary>
	public void SAVE()
	{
		DData.SetInt(saveCode + "Init", bool2int(Init));
		DData.SetInt(saveCode + "RelativeSteering", bool2int(RelativeSteering));
		DData.SetInt(saveCode + "WheelSteering", bool2int(WheelSteering));
		DData.SetInt(saveCode + "WheelLocked", bool2int(WheelLocked));
		DData.SetInt(saveCode + "SliderLocked", bool2int(SliderLocked));
		DData.SetInt(saveCode + "GuideOff", bool2int(GuideOff));
	}
	
	public void LOAD()
	{
		Init = int2bool(DData.GetInt(saveCode + "Init"));
		RelativeSteering = int2bool(DData.GetInt(saveCode + "RelativeSteering"));
		WheelSteering = int2bool(DData.GetInt(saveCode + "WheelSteering"));
		WheelLocked = int2bool(DData.GetInt(saveCode + "WheelLocked"));
		SliderLocked = int2bool(DData.GetInt(saveCode + "SliderLocked"));
		GuideOff = int2bool(DData.GetInt(saveCode + "GuideOff"));
	}
	
	int bool2int(bool _bool)
	{
		int state = 0;
		if(_bool)
		{
			state = 1;
		}
		return state;
	}
	
	bool int2bool(int _int)
	{
		// Only exactly 1 reads as true; 0, 2 and -1 all give false.
		bool state = false;
		if(_int == 1)
		{
			state = true;
		}
		return state;
	}
	
	public bool GuideOff;
	/// <summary>
	/// Read by Awake after LOAD; stays false until the first-run defaults have been saved.
	/// </summary>
	bool Init = false;
	/// <summary>
	/// Filled in Start with the active TransformSaver components on this object and its children,
	/// replacing any value set in the inspector.
	/// </summary>
	public TransformSaver[] transformSavers;
}
