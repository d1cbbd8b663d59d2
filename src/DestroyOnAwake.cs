using UnityEngine;

/// <summary>
/// Removes its GameObject as soon as it wakes, along with every component on it.
/// </summary>
public class DestroyOnAwake : MonoBehaviour {

	// Use this for initialization
	private void Awake () 
	{
		Destroy(gameObject);
	}

	// Update is called once per frame
	private void Update () 
	{
	}
}
