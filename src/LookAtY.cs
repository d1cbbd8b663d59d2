using UnityEngine;

public class LookAtY : MonoBehaviour {
	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(target==null){
			return;
		}
		
		// The target's height is replaced with this object's, so it turns only around the vertical
		// axis.
		Vector3 targPos=new Vector3(target.position.x,transform.position.y,target.position.z);
		transform.LookAt(targPos);
	}
}
