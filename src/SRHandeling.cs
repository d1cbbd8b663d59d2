/*
 * Changes the car's front-axle steering lock and sideways grip every frame while its CarInput is
 * enabled, then pushes the new values to the wheels. Start takes all four components from the same
 * GameObject, and Update uses them without null checks.
 */
using UnityEngine;

public class SRHandeling : MonoBehaviour
{
    public CarDynamics _CarDynamics;
    public CarInput _CarInput;
    public Axles _Axles;
    public Drivetrain _Drivetrain;

	void Start() 
    {
        _CarInput = gameObject.GetComponent<CarInput>();
        _Axles = gameObject.GetComponent<Axles>();
        _CarDynamics = gameObject.GetComponent<CarDynamics>();
        _Drivetrain = gameObject.GetComponent<Drivetrain>();

	}
	
	void Update() 
    {
        if (_CarInput.enabled)
        {
            // Gear 0 takes the wider 50-degree lock branch; any other gear uses 45 degrees with
            // grip 1.2.
            if(_Drivetrain.gear == 0)
            {
                //if driving backwards
                _Axles.frontAxle.maxSteeringAngle = 50;

                //if driving backwards at low speed (parking) increase sidways grip
                if (_Drivetrain.velo > 5)
                {
                    // Above 5 in Drivetrain.velo units, front grip drops to 0.4; at 5 or below it
                    // stays at 1.2.
                    _Axles.frontAxle.sidewaysGripFactor = 0.4f;
                }
                else
                {
                    _Axles.frontAxle.sidewaysGripFactor = 1.2f;
                }
            }
            else
            {
                //if driving forwards
                _Axles.frontAxle.maxSteeringAngle = 45;
                _Axles.frontAxle.sidewaysGripFactor = 1.2f;
            }


            // Runs every frame after the axle fields change, so the wheels pick up the current
            // values.
            _CarDynamics.SetWheelsParams();
        }
	
	}
}
