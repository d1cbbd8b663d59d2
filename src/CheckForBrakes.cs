/*
 * Passes a tutorial step once the brake has been held fully long enough. Holding it raises the
 * measure by 2 per second, and releasing it lowers the measure by 0.5 per second, down to 0.
 */
using UnityEngine;

public class CheckForBrakes : MonoBehaviour
{
	public CarInput _CarInput;
	public TutorialSet tutSet;
	private float delta;
	private float target = 1.1f;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		// Waits until a CarInput exists in the scene, caching it once found.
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
		if (_CarInput.CarBreaking == 1f) {
			delta += Time.deltaTime * 2f;
		} else {
			delta -= Time.deltaTime * 0.5f;
			if (delta < 0f) {
				delta = 0f;
			}
		}
		tutSet.progress = delta;
		// Passing needs more than 1.1, which is about 0.55 s of continuous full braking starting
		// from 0.
		if (delta > target) {
			tutSet.Pass();
		}
	}
}
