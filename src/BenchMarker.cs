/*
 * Editor-time timing aid: ticking test1, test2 or test3 in the inspector runs 10000 lookups by
 * name, by tag or by type once, then clears the flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BenchMarker : MonoBehaviour {
	
	public bool test1, test2, test3; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (test1) {
			test1 = false;
			for (int i=0; i < 10000; i++) {
				GameObject.Find ("DAVBE");
			}
		}
		
		if (test2) {
			test2 = false;
			for (int i=0; i < 10000; i++) {
				GameObject.FindGameObjectWithTag("ball");
			}
		}
		if (test3) {
			test3 = false;
			for (int i=0; i < 10000; i++) {
				FindObjectOfType(typeof(PaintMgr));
			}
		}
	}
}
