/*
 * Passes a tutorial step once full throttle has been held long enough. Full throttle adds 1 per
 * second, and anything less drains 0.5 per second down to 0.
 */
using UnityEngine;

public class CheckForRevs : MonoBehaviour
{
	public CarInput _CarInput;
	public TutorialSet tutSet;
	private float delta;
	private float progress;
	private float target = 1f;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (_CarInput == null) {
			CarInput carInput = FindObjectOfType(typeof(CarInput)) as CarInput;
			if (carInput) {
				_CarInput = carInput;
			} else {
				return;
			}
		}
		if (!tutSet._active) {
			return;
		}
		if (_CarInput.CarThrottle == 1f) {
			delta += Time.deltaTime;
		} else {
			delta -= Time.deltaTime * 0.5f;
			if (delta < 0f) {
				delta = 0f;
			}
		}
		// Passing needs more than 1.1, about 1.1 s of continuous full throttle. Progress is
		// written only while the step has not yet passed.
		if (delta > target + 0.1f) {
			tutSet.Pass();
		} else {
			progress = delta;
			tutSet.progress = progress;
		}
	}
}
