using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Handles the sprites for the multiplayer input
/// </summary>
public class InputTouchMultiplayer : MonoBehaviour
{
	//Public variables
    public bool LeftPressed;
    public bool RightPressed;
    public bool ForwardPressed;
    public bool breakPressed;
    public UIButtonState left;
    public UIButtonState right;
    public UIButtonState go;
    public UIButtonState stop;

    public UIButtonState left2;
    public UIButtonState right2;
    public UIButtonState go2;
    public UIButtonState stop2;

    int hasSavedOnce;

    string saveCode = "TouchInputMulti";

    public float WheelAngleP1; //A temporary variable that tracks the state of the wheel
    public float WheelAngleP2; //A temporary variable that tracks the state of the wheel
	
	//Public variables
    public VCAnalogJoystickBase Wheel_P1;  //Reference to the wheel joystick
    public Transform wheelTrans_P1; //Reference to the wheel transform
    public VCAnalogJoystickBase Wheel_P2; //Reference to the wheel joystick_P2
    public Transform wheelTrans_P2; //Reference to the wheel transform_P2

    public UIPanel wheelPanel_P1;
    public UIPanel wheelPanel_P2;

    public UIColorAnimator leftColor;
    public UIColorAnimator rightColor;
    public UIColorAnimator goColor;
    public UIColorAnimator stopColor;

    public UISprite leftSprite;
    public UISprite rightSprite;
    public UISprite goSprite;
    public UISprite stopSprite;

    public UIColorAnimator leftColor2;
    public UIColorAnimator rightColor2;
    public UIColorAnimator goColor2;
    public UIColorAnimator stopColor2;

    public UISprite leftSprite2;
    public UISprite rightSprite2;
    public UISprite goSprite2;
    public UISprite stopSprite2;

    public bool WheelMode_P1;
    public bool WheelMode_P2;

    public Color showColor;

	public ButtonLayoutMenu _ButtonLayoutMenu;
	
	private bool Init=false;
    public bool GuideOff = false;

    //PRIVATE METODS
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
    void Start()
    {
		//Load the save info
        LOAD();
		
		//Store all the transform savers
        transformSavers = GetComponentsInChildren<TransformSaver>();
        // This must come after transformSavers is filled; with no savers found, nothing is loaded
        // or saved, apart from the flag.
        loadButtons();

		//Find the input mgr
        InputMgr.instance = GameObject.FindGameObjectWithTag("InputMgr").GetComponent<InputMgr>();
		//Hide details in a instance manner
        HideQuick();
    }

	/// <summary>
	/// Restores the defaults.
	/// </summary>
    public void restoreDefaults()
    {
        print("restoreDefaults");
        // Each TransformSaver restores its own default transform. Nothing is saved here;
        // saveButtons must be called to keep the defaults.
        foreach (TransformSaver saver in transformSavers) {
            saver.loadDefaults();
        }
    }
	
    

    public void saveButtons()
    {
        // The flag is set before the savers run, so loadButtons treats the layout as stored from
        // then on.
        DData.SetInt("MplayerControlsSaved", 1);
        print("saveButtons");
        foreach (TransformSaver saver in transformSavers) {
            saver.Save();
        }
    }

    public void loadButtons()
    {
        print("Loading Buttons");
        // When the key is unset it reads as 0. In that case the current transforms are saved as
        // the first layout and the flag is set, so later launches load the stored positions.
        int saved = DData.GetInt("MplayerControlsSaved");
        if (saved == 0) {
            print("No buttons saved");
            saveButtons();
            return;
        }
        print("loadButtons");
        foreach (TransformSaver saver in transformSavers) {
            saver.Load();
        }
    }
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		//Update the controls for car 1
		
		//If the button is being pressed, let the input mgr know
		if (go.pressed == true)
		{
			InputMgr.instance.setCar1Throttle(1);
		}
		else
		{//Otherwise make sure it knows it's not being pressed
			InputMgr.instance.setCar1Throttle(0);
		}
		//If the button is being pressed, let the input mgr know
		if (stop.pressed == true)
		{
			InputMgr.instance.setCar1Breaking(1);
		}
		else
		{//Otherwise make sure it knows it's not being pressed
			InputMgr.instance.setCar1Breaking(0);
		}
		
		
		
		//If the button is being pressed, let the input mgr know
		if (left.pressed == true)
		{
			InputMgr.instance.setCar1Steering(-1);
		}
		//If the button is being pressed, let the input mgr know
		if (right.pressed == true)
		{
			InputMgr.instance.setCar1Steering(1);
		}
		//If the buttons are't being pressed, let the input mgr know
		if (left.pressed == false && right.pressed == false)
		{
			InputMgr.instance.setCar1Steering(0);
		}
        // The same per-frame mapping as player 1's, sent to car 2. Every value is written each
        // frame, so a released button is always reported as 0.
        if (go2.pressed == true)
        {
            InputMgr.instance.setCar2Throttle(1);
        }
        else
        {//Otherwise make sure it knows it's not being pressed
            InputMgr.instance.setCar2Throttle(0);
        }
        //If the button is being pressed, let the input mgr know
        if (stop2.pressed == true)
        {
            InputMgr.instance.setCar2Breaking(1);
        }
        else
        {//Otherwise make sure it knows it's not being pressed
            InputMgr.instance.setCar2Breaking(0);
        }



        //If the button is being pressed, let the input mgr know
        if (left2.pressed == true)
        {
            InputMgr.instance.setCar2Steering(-1);
        }
        //If the button is being pressed, let the input mgr know
        if (right2.pressed == true)
        {
            InputMgr.instance.setCar2Steering(1);
        }
        //If the buttons are't being pressed, let the input mgr know
        if (left2.pressed == false && right2.pressed == false)
        {
            InputMgr.instance.setCar2Steering(0);
        }


		
		//Update the wheel rotations
	
		WheelAngleP1 = Wheel_P1.AngleDegrees;
		// Player 1's wheel sprite is offset by +90 degrees and player 2's by -90, so each player's
		// wheel graphic is turned to match how that player's side of the split screen faces.
		// Changing either offset turns that player's wheel graphic away from the joystick angle.
		wheelTrans_P1.localRotation = Quaternion.Euler(0,0,WheelAngleP1 + 90);

        WheelAngleP2 = Wheel_P2.AngleDegrees;
        wheelTrans_P2.localRotation = Quaternion.Euler(0, 0, WheelAngleP2 -90);
		
		
	}

	

	public void Hide()
	{
        //P1
		left.gameObject.SetActive(false);
		right.gameObject.SetActive(false);
		go.gameObject.SetActive(false);
		stop.gameObject.SetActive(false);
		
		leftColor.color = leftSprite.color;
		rightColor.color = rightSprite.color;
		goColor.color = goSprite.color;
		stopColor.color = stopSprite.color;
		leftColor.enabled = true;
		rightColor.enabled = true;
		goColor.enabled = true;
		stopColor.enabled = true;

		// The buttons were deactivated above, so input stops at once while the colors fade out.
		// The animators start from the sprites' current colors so the fade has no visible jump.
		HOTween.To(goColor, 0.5f,new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));
		HOTween.To(stopColor, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));
		
		HOTween.To(leftColor, 0.5f,new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));
		HOTween.To(rightColor, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));

        HOTween.To(wheelPanel_P1, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutExpo));


        //P2
        left2.gameObject.SetActive(false);
        right2.gameObject.SetActive(false);
        go2.gameObject.SetActive(false);
        stop2.gameObject.SetActive(false);

        leftColor2.color = leftSprite2.color;
        rightColor2.color = rightSprite2.color;
        goColor2.color = goSprite2.color;
        stopColor2.color = stopSprite2.color;
        leftColor2.enabled = true;
        rightColor2.enabled = true;
        goColor2.enabled = true;
        stopColor2.enabled = true;
		
		HOTween.To(leftColor2, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));
        HOTween.To(rightColor2, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));

        HOTween.To(wheelPanel_P2, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutExpo));

        HOTween.To(goColor2, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));
        HOTween.To(stopColor2, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo));     

    }

    public void HideQuick()
    {
        //P1
        left.gameObject.SetActive(false);
        right.gameObject.SetActive(false);
        go.gameObject.SetActive(false);
        stop.gameObject.SetActive(false);

        // This is the instant version of Hide: no tweens are started, so anything that should take
        // effect at once, such as the first frame after Start, does not wait on HOTween.
        leftColor.color = Color.clear;
        rightColor.color = Color.clear;
        goColor.color = Color.clear;
        stopColor.color = Color.clear;
        leftColor.enabled = true;
        rightColor.enabled = true;
        goColor.enabled = true;
        stopColor.enabled = true;

        wheelPanel_P2.alpha = 0;
        wheelPanel_P1.alpha = 0;

        //P2
        left2.gameObject.SetActive(false);
        right2.gameObject.SetActive(false);
        go2.gameObject.SetActive(false);
        stop2.gameObject.SetActive(false);

        leftColor2.color = Color.clear;
        rightColor2.color = Color.clear;
        goColor2.color = Color.clear;
        stopColor2.color = Color.clear;
        leftColor2.enabled = true;
        rightColor2.enabled = true;
        goColor2.enabled = true;
        stopColor2.enabled = true;


    }

    void hideDone()
    {
    }


    public void Show()
    {
		//P1

		if(!WheelMode_P1)
		{
			HOTween.To (leftColor, 0.5f,new TweenParms().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
			HOTween.To (rightColor, 0.5f, new TweenParms ().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
		}
		else
		{
            HOTween.To(wheelPanel_P1, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo).Delay(0.1F));
		}

		HOTween.To (goColor, 0.5f,new TweenParms().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
		// Only player 1's brake tween calls showDone, and showDone reactivates the buttons of both
		// players. Show therefore relies on this single callback to make all eight buttons
		// pressable again, about 0.6 s after the call (0.1 s delay plus 0.5 s tween).
		HOTween.To (stopColor, 0.5f, new TweenParms ().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F).OnComplete(showDone));


		//P2

		if(!WheelMode_P2)
		{
			HOTween.To (leftColor2, 0.5f,new TweenParms().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
			HOTween.To (rightColor2, 0.5f, new TweenParms ().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
		}
		else
		{
            HOTween.To(wheelPanel_P2, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo).Delay(0.1F));
		}

		HOTween.To (goColor2, 0.5f,new TweenParms().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));
		HOTween.To (stopColor2, 0.5f, new TweenParms ().Prop ("color", showColor).Ease (EaseType.EaseOutExpo).Delay(0.1F));




		

    }

    /// <summary>
    /// A player value of 1 edits player 1, and any other value edits player 2.
    /// </summary>
    public void Edit(int player)
    {
        if (player == 1)
        {
            _ButtonLayoutMenu.showP1();
            if (!WheelMode_P1)
            {
                HOTween.To(leftColor, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
                HOTween.To(rightColor, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            }
            else
            {
                HOTween.To(wheelPanel_P1, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            }

            HOTween.To(goColor, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            // Editing either player ends in showDone, which turns on both players' buttons and
            // stops their color animators.
            HOTween.To(stopColor, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F).OnComplete(showDone));
        }
        else
        {
            _ButtonLayoutMenu.showP2();
            if (!WheelMode_P2)
            {
                HOTween.To(leftColor2, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
                HOTween.To(rightColor2, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            }
            else
            {
                HOTween.To(wheelPanel_P2, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            }

            HOTween.To(goColor2, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F));
            HOTween.To(stopColor2, 0.5f, new TweenParms().Prop("color", showColor).Ease(EaseType.EaseOutExpo).Delay(0.1F).OnComplete(showDone));
        }



    }

    void showDone()
    {
        //P1
        left.gameObject.SetActive(true);
        right.gameObject.SetActive(true);
        go.gameObject.SetActive(true);
        stop.gameObject.SetActive(true);

        // The color animators are switched off once the fade-in finishes, so they stop writing to
        // the sprites. Hide and HideQuick switch them back on before tweening them.
        leftColor.enabled = false;
        rightColor.enabled = false;
        goColor.enabled = false;
        stopColor.enabled = false;

        //P2
        left2.gameObject.SetActive(true);
        right2.gameObject.SetActive(true);
        go2.gameObject.SetActive(true);
        stop2.gameObject.SetActive(true);

        leftColor2.enabled = false;
        rightColor2.enabled = false;
        goColor2.enabled = false;
        stopColor2.enabled = false;
    }

    /// <summary>
    /// Saves all the settings
    /// </summary>
	public void SAVE()
    {
        // Stored as 1 or 0 under keys prefixed with saveCode. LOAD reads the same keys.
        DData.SetInt(saveCode + "WheelMode_P1", bool2int(WheelMode_P1));
        DData.SetInt(saveCode + "WheelMode_P2", bool2int(WheelMode_P2));
    }

    /// <summary>
    /// Loads all the save settings
    /// </summary>
    public void LOAD()
    {     
        WheelMode_P1 = int2bool(DData.GetInt(saveCode + "WheelMode_P1"));
        WheelMode_P2 = int2bool(DData.GetInt(saveCode + "WheelMode_P2"));
    }

    int bool2int(bool _bool)
    {
        int returnme = 0;

        if(_bool == true)
        {
            returnme = 1;
        }


        return returnme;
    }
    bool int2bool(int _int)
    {
        bool returnme = false;

        // Only exactly 1 maps to true. An unset key (read as 0) or any other number gives button
        // mode.
        if (_int == 1)
        {
            returnme = true;
        }


        return returnme;
    }

    public TransformSaver[] transformSavers;
}
