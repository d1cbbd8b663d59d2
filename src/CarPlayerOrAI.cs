/*
 * At Start, AI cars lose the axis controller; other cars switch dynamics to axis input.
 */
using UnityEngine;

public class CarPlayerOrAI : MonoBehaviour {
	
	public bool AI;
	
	public CarDynamics dynamics;
	public AxisCarController axis;
	
	// Use this for initialization
	void Start () {
		if (AI)
		{
			Destroy(axis);
		}
		else
		{
			dynamics.controller = CarDynamics.Controller.axis;
		}
	}
	
}
