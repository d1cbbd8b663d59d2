/*
 * Holds axle, dynamics, mass-ratio and timer fields but defines no methods.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Path;

public class CarDebugger : MonoBehaviour {

	Axles axles;

	CarDynamics carDynamics;

	public bool ApplyNow;

	public float massRatio = 17;

	float timer;
	bool timerDone;

}
