using UnityEngine;

/// <summary>
/// Plain display values for one car; nothing here updates them.
/// </summary>
public class CarStats : MonoBehaviour {

	public float TopSpeed;
	public float ZeroToSixty;
	public float Weight;
	public float BreakingDistance;
	public float Grip;
	
	public Color color;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
