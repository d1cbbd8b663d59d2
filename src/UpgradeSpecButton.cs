using UnityEngine;

/// <summary>
/// Menu button for one spec class, identified by SpecNumber.
/// </summary>
public class UpgradeSpecButton : MonoBehaviour {

	public UILabel label;
	public UILabel progressLabel;
	public int SpecNumber;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
