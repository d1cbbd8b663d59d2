using UnityEngine;

/// <summary>
/// Holds scene references only; its methods are empty.
/// </summary>
public class EndMatchSet : MonoBehaviour 
{
	public GameObject _set;
	
	public Transform camera1;
	public Transform camera2;
	public Transform camera3;
	
	public Transform Win_spawn;
	public Transform Lose_spawn;
	
	public GameObject plane;
	public GameObject dome;
	
	public Camera mainCamera;
	
	public LayerMask masks;
	public LayerMask masks2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
