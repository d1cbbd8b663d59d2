/*
 * Turns fixed keyboard keys into driving input for two cars and writes it to InputMgr.instance
 * every frame. Keyboard reads W/S for car 1 throttle and brake, E for car 1 boost and A/D for
 * steering, and the arrow keys for car 2, each as 0 or 1. Controller is the gamepad path: it maps
 * the throttle and brake axes from -1..1 to 0..1, ignores each axis until it leaves the value
 * recorded in Start, and applies deadzones before writing the same InputMgr values.
 * InputMgr.instance must be set before Start, which InputMgr does in Awake.
 */
using UnityEngine;

public class InputKeyBoard : MonoBehaviour
{
    /// <summary>
    /// Latest per-car values, each 0 or 1 from Keyboard or between 0 and 1 from Controller.
    /// </summary>
    public float Car1LeftPressed;
    public float Car1RightPressed;
    public float Car1ForwardPressed;
    public float Car1breakPressed;
    public float Car1HandbreakPressed;
    public float Car1BoostPressed;

    public float Car2LeftPressed;
    public float Car2RightPressed;
    public float Car2ForwardPressed;
    public float Car2breakPressed;
    public float Car2HandbreakPressed;
    public float Car2BoostPressed;
    private float screenScaleFactor;
    private bool isiPad;
    /// <summary>
    /// Axis readings taken in Start, used by Controller to detect the first real movement of each
    /// axis.
    /// </summary>
    public float Car1ForwardPressedStart;
    public float Car1breakPressedStart;
    public float Car1HandbreakPressedStart;
    /// <summary>
    /// Latch true at the first reading that differs from the start value and are never reset.
    /// </summary>
    bool Car1ForwardPressedStarted;
    bool Car1breakPressedStarted;

    public float Car2ForwardPressedStart;
    public float Car2breakPressedStart;

    bool Car2ForwardPressedStarted;
    bool Car2breakPressedStarted;
    void Start()
    {
        // (axis + 1) * 0.5 maps -1..1 onto 0..1, so an axis reading 0 at startup is stored as 0.5.
        Car1ForwardPressedStart = (Input.GetAxis("Throttle") + 1) * .5f;
        Car1breakPressedStart = (Input.GetAxis("Brake") + 1) * .5f;

        Car2ForwardPressedStart = (Input.GetAxis("Throttle2") + 1) * .5f;
        Car2breakPressedStart = (Input.GetAxis("Brake2") + 1) * .5f;

        // Called here as well as in Update so InputMgr has values from the first frame.
        Keyboard();
    }


    void Update()
    {
        Keyboard();

    }
    void Controller()
    {
        float CarOnerawVertical = 0;
        float CarOnerawHorizontal = 0;
        float CarTworawVertical = 0;
        float CarTworawHorizontal = 0;

        CarOnerawVertical = ((Input.GetAxis("Throttle") + 1) * .5f);
        // Until the axis has moved, a reading equal to the start value is forced to 0. Example:
        // start 0.5 and current 0.5 gives 0; current 0.7 gives 0.7 and sets the latch, after which
        // 0.5 passes through unchanged.
        if (Car1ForwardPressedStarted == false) if (Car1ForwardPressedStart == CarOnerawVertical) CarOnerawVertical = 0; else Car1ForwardPressedStarted = true;

        CarOnerawHorizontal = ((Input.GetAxis("Brake") + 1) * .5f);
        if (Car1breakPressedStarted == false) if (Car1breakPressedStart == CarOnerawHorizontal) CarOnerawHorizontal = 0; else Car1breakPressedStarted = true;



        // Values of 0.1 or less count as released, so 0.08 becomes 0 and 0.6 stays 0.6.
        if (CarOnerawVertical > .1f) { Car1ForwardPressed = CarOnerawVertical; } else { Car1ForwardPressed = 0; }
        if (CarOnerawHorizontal > .1f) { Car1breakPressed = CarOnerawHorizontal; } else { Car1breakPressed = 0; }

        // Steering inside ±0.25 is sent as 0; beyond it the raw axis value passes, so 0.2 gives 0
        // and -0.4 gives -0.4.
        if (Input.GetAxis("Horizontal") > 0.25f)
        {
            InputMgr.instance.setCar1Steering(Input.GetAxis("Horizontal"));
        }
        else if (Input.GetAxis("Horizontal") < -0.25f)
        {
            InputMgr.instance.setCar1Steering(Input.GetAxis("Horizontal"));
        }
        else
        {
            InputMgr.instance.setCar1Steering(0);
        }
        InputMgr.instance.setCar1Throttle(Car1ForwardPressed);
        InputMgr.instance.setCar1Breaking(Car1breakPressed);
        // Button 17 acts as a held handbrake: 1 from the press frame until the release frame.
        if (Input.GetKeyDown(KeyCode.Joystick1Button17))
        {
            Car1HandbreakPressed = 1;
        }

        if (Input.GetKeyUp(KeyCode.Joystick1Button17))
        {
            Car1HandbreakPressed = 0;
        }
        InputMgr.instance.Car1HandBrake = Car1HandbreakPressed;


        // Car 2 reads GetAxisRaw, which skips Unity's input smoothing, while car 1 uses GetAxis.
        CarTworawVertical = ((Input.GetAxisRaw("Throttle2") + 1) * .5f);
        if (Car2ForwardPressedStarted == false) if (Car2ForwardPressedStart == CarTworawVertical) CarTworawVertical = 0; else Car2ForwardPressedStarted = true;

        CarTworawHorizontal = ((Input.GetAxisRaw("Brake2") + 1) * .5f);
        if (Car2breakPressedStarted == false) if (Car2breakPressedStart == CarTworawHorizontal) CarTworawHorizontal = 0; else Car2breakPressedStarted = true;



        if (CarTworawVertical > .1f) { Car2ForwardPressed = CarTworawVertical; } else { Car2ForwardPressed = 0; }
        if (CarTworawHorizontal > .1f) { Car2breakPressed = CarTworawHorizontal; } else { Car2breakPressed = 0; }
        if (Input.GetAxis("Horizontal2") > 0.25)
        {
            InputMgr.instance.setCar2Steering(Input.GetAxis("Horizontal2"));
        }
        else if (Input.GetAxis("Horizontal2") < -0.25)
        {
            InputMgr.instance.setCar2Steering(Input.GetAxis("Horizontal2"));
        }
        else
        {
            InputMgr.instance.setCar2Steering(0);
        }



        if (Input.GetKeyDown(KeyCode.Joystick2Button17))
        {
            Car2HandbreakPressed = 1;
        }
        if (Input.GetKeyUp(KeyCode.Joystick2Button17))
        {
            Car2HandbreakPressed = 0;
        }

        InputMgr.instance.Car2HandBrake = Car2HandbreakPressed;

        InputMgr.instance.setCar2Throttle(Car2ForwardPressed);

        InputMgr.instance.setCar2Breaking(Car2breakPressed);


    }

    void Keyboard()
    {
        //Car1

        if (Input.GetKey("w"))
        { Car1ForwardPressed = 1; }
        else
        { Car1ForwardPressed = 0; }


        if (Input.GetKey("s"))
        { Car1breakPressed = 1; }
        else
        { Car1breakPressed = 0; }

        if (Input.GetKey("e"))
        { Car1BoostPressed = 1; }
        else
        { Car1BoostPressed = 0; }




        // Holding both steering keys cancels out to no steering.
        if (Input.GetKey("a") || Input.GetKey("d"))
        {
            if (Input.GetKey("a") && Input.GetKey("d"))
            {
                Car1LeftPressed = 0;
                Car1RightPressed = 0;
            }
            else
            {

                if (Input.GetKey("a"))
                {
                    Car1LeftPressed = 1;
                    Car1RightPressed = 0;
                }

                if (Input.GetKey("d"))
                {
                    Car1LeftPressed = 0;
                    Car1RightPressed = 1;

                }

            }
        }
        else
        {
            Car1LeftPressed = 0;
            Car1RightPressed = 0;

        }


        InputMgr.instance.setCar1Throttle(Car1ForwardPressed);

        InputMgr.instance.setCar1Breaking(Car1breakPressed);

        // Exactly one of these three steering writes happens, since at most one of Left and Right
        // is 1.
        if (Car1LeftPressed > .1f)
        {
            InputMgr.instance.setCar1Steering(-1);
        }


        if (Car1RightPressed > .1f)
        {
            InputMgr.instance.setCar1Steering(1);

        }


        if (Car1LeftPressed < .1f && Car1RightPressed < .1f)
        {
            InputMgr.instance.setCar1Steering(0);

        }

        // Only car 1 has a boost key, and neither handbrake value is written from this method.
        InputMgr.instance.Car1Boost = Car1BoostPressed;



        //Car2

        if (Input.GetKey("up"))
        { Car2ForwardPressed = 1; }
        else
        { Car2ForwardPressed = 0; }


        if (Input.GetKey("down"))
        { Car2breakPressed = 1; }
        else
        { Car2breakPressed = 0; }






        // Same rules as car 1, using the arrow keys.
        if (Input.GetKey("left") || Input.GetKey("right"))
        {
            if (Input.GetKey("left") && Input.GetKey("right"))
            {
                Car2LeftPressed = 0;
                Car2RightPressed = 0;
            }
            else
            {

                if (Input.GetKey("left"))
                {
                    Car2LeftPressed = 1;
                    Car2RightPressed = 0;
                }

                if (Input.GetKey("right"))
                {
                    Car2LeftPressed = 0;
                    Car2RightPressed = 1;

                }

            }
        }
        else
        {
            Car2LeftPressed = 0;
            Car2RightPressed = 0;

        }


        InputMgr.instance.setCar2Throttle(Car2ForwardPressed);

        InputMgr.instance.setCar2Breaking(Car2breakPressed);

        if (Car2LeftPressed > .1f)
        {
            InputMgr.instance.setCar2Steering(-1);
        }


        if (Car2RightPressed > .1f)
        {
            InputMgr.instance.setCar2Steering(1);

        }


        if (Car2LeftPressed < .1f && Car2RightPressed < .1f)
        {
            InputMgr.instance.setCar2Steering(0);

        }


    }
}
