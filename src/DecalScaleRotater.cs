using UnityEngine;

/// <summary>
/// This component has no behaviour; both methods are empty.
/// </summary>
public class DecalScaleRotater : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
