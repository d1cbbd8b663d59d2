/*
 * Deactivates the descendants of configured objects in three waves: DeActivate at once in Awake,
 * DeActivateAfterTime after 10 seconds and DeActivateAfterTimeLonger after 20, each delayed object
 * through its own coroutine. Null entries are skipped.
 */
using UnityEngine;
using System.Collections;

public class Deactivator : MonoBehaviour {

	public GameObject[] DeActivate;
	public GameObject[] DeActivateAfterTime;
	public GameObject[] DeActivateAfterTimeLonger;
	
	// Use this for initialization
	private void Awake ()  {
		
		foreach(GameObject _obj in DeActivate){
			if(_obj!=null){
				Traverse( _obj,false );
			}
		}
		
		foreach(GameObject _obj in DeActivateAfterTime){
			if(_obj!=null){
				StartCoroutine(waitAndDeactivate(10.0f,_obj,false ));
			}
		}
		
		foreach(GameObject _obj in DeActivateAfterTimeLonger){
			if(_obj!=null){
				StartCoroutine(waitAndDeactivate(20.0f,_obj,false ));
			}
		}
	}

	/// <summary>
	/// Recurses before switching each child, so the deepest objects change first, while the object
	/// passed in keeps its own active state.
	/// </summary>
	private void Traverse( GameObject obj , bool active)
	{
		foreach(Transform child in obj.transform) 
		{
			Traverse(child.gameObject,active);
			child.gameObject.SetActive(active );
		}
	}

	private IEnumerator waitAndDeactivate(float waitTime, GameObject obj,bool active) {
		yield return new WaitForSeconds(waitTime);
		Traverse(obj,active);
	}
}
