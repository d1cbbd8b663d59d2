using UnityEngine;

public class AudioTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Logs as an error on every trigger entry, whatever collider enters.
    /// </summary>
    void OnTriggerEnter(Collider other)
    { 
        DDebugger.LogError("NOW");
    }
}
