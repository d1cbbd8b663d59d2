/*
 * Turns this object to a fixed yaw of 15 or -15 degrees, following the parent's CarInput steering;
 * Start needs a CarInput on the parent.
 */
using UnityEngine;

public class RotateWithSteering : MonoBehaviour {

    CarInput _carInput;
    UnityEngine.Transform   thisTransform;

	// Use this for initialization
	void Start () {
        thisTransform = transform;
        _carInput = thisTransform.parent.GetComponent<CarInput>();
	}
	
	// Update is called once per frame
	void Update () {
        float newRot = 0;
        // Steering between -0.1 and 0.1 is treated as straight; for example, 0.05 gives 0 degrees.
        if (_carInput.CarSteering > 0.1)
        {
            newRot = 15;
        }
        if (_carInput.CarSteering < -0.1)
        {
            newRot = -15;
        }

        thisTransform.localRotation = Quaternion.Euler(0f, newRot, 0f);

	}
}
