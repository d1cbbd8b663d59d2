using UnityEngine;

/// <summary>
/// Holds three objects assigned in the Inspector.
/// </summary>
public class AtlasSwapper : MonoBehaviour {

    public GameObject x1;
    public GameObject x2;
    public GameObject x3;

	// Use this for initialization
	void Awake () {
        
	}

    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
