/*
 * disableNow and enableNow switch each non-null listed object itself inactive or active.
 */
using UnityEngine;

public class DisableList : MonoBehaviour {

	public GameObject[] list;

	void Start () {
	
	}
	
	public void disableNow () {

		foreach(GameObject _obj in list)
		{
			if(_obj!=null){
				_obj.SetActive(false );
			}
		}
	}

	public void enableNow () {

		foreach(GameObject _obj in list)
		{
			if(_obj!=null){
				_obj.SetActive(true);
			}
		}
	}
}
