using UnityEngine;

/// <summary>
/// Publishes this object's local x as the left or right screen edge every LateUpdate.
/// </summary>
public class ScreenScaleSetter : MonoBehaviour
{
	public bool left;
	public bool right;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (left)
			ScreenScaler.left = transform.localPosition.x;
		if (right)
			ScreenScaler.right = transform.localPosition.x;
	}
}
