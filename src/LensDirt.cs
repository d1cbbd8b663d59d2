using UnityEngine;

/// <summary>
/// Holds the parent transform and light prefab that LensDirtSpawn instances use.
/// </summary>
public class LensDirt : MonoBehaviour {
	public Transform lighthook;
	public GameObject lightPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
