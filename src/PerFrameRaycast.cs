using UnityEngine;

/// <summary>
///  Use this script when a raycast is needed frequently per frame.
/// </summary>

public class PerFrameRaycast : MonoBehaviour {

	private RaycastHit hitInfo;
	private Transform tr;
	private int layermask;

	void Awake () 
	{
		tr = transform;
	}
	void Start () 
	{
		// Bit 15 selects physics layer 15 only.
		layermask = 1<<15;
	}
	
	void Update () 
	{
		Ray ray = new Ray(tr.position, tr.forward);
		// Casts every frame from this transform along its forward axis; GetHitInfo returns the
		// last result.
		Physics.Raycast(ray, out hitInfo, Mathf.Infinity, layermask);
		
		
	}
	
	
	public RaycastHit GetHitInfo()
	{
		return hitInfo;
	}
	
}
