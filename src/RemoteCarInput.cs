/*
 * Holds the current and the last values of five car control channels (steering, throttle, braking,
 * handbrake, clutch) beside a CarInput reference. Start and Update are empty, so nothing in this
 * class reads or writes them.
 */
using UnityEngine;

public class RemoteCarInput : MonoBehaviour {

    public CarInput _CarInput;

    public float CarSteering     ;
    public  float CarThrottle     ;
    public  float CarBreaking     ;
    public  float CarHandBreak    ;
    public  float CarClutch       ;

    public  float CarSteeringLast     ;
    public  float CarThrottleLast     ;
    public  float CarBreakingLast     ;
    public  float CarHandBreakLast    ;
    public  float CarClutchLast       ;

    public void Start () {
	
	}
	
	// Update is called once per frame
    public void Update()
    {

    }
}
