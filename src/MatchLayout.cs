/*
 * Unity-serializable layout data holding names, camera zone and goal position and scale, text and
 * grass flags, and grip factors.
 */
using UnityEngine;

[System.Serializable]
public class MatchLayout {
	public string name;
	public string[] names;
	
	public Vector3 CameraZonePos;
	public Vector3 CameraZoneScale;
	public Vector3 GoalPos;
	public Vector3 GoalScale;
	
	public bool useBlackText;
	public bool isGrass;
	/// <summary>
	/// Both grip factors start at 1 unless serialized data sets them.
	/// </summary>
	public float surfaceSideGrip = 1f;
	public float surfaceForwardGrip = 1f;
}
