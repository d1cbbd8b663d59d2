/*
 * Places divider markers along a UISlider, one for each upgrade node, removing the earlier markers
 * first.
 */
using UnityEngine;

public class SliderDivider : MonoBehaviour {
	
	public GameObject Divider; 
	 
	
	
	public UISlider slider_;
	
	// Use this for initialization
	void Start () {
		// Replaces any inspector value with the UISlider on this same object.
		slider_ = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void removeDivders(){
		for (int i = 0; i < transform.childCount; i++) {
			// Instantiate names its copies with a (Clone) suffix, so this only removes clones of a
			// Divider object named Div.
			if(transform.GetChild(i).gameObject.name == "Div(Clone)"){
				print("removeDivders");
				Destroy(transform.GetChild(i).gameObject);
			}else{
				print("nofound"+i);
			}
		}
	}

	public void addDividers(upgradeNode[] divs){
		
		removeDivders();
					
		for (int i = 0; i < divs.Length; i++) {
			GameObject newDiv = Instantiate(Divider) as GameObject;
			newDiv.transform.parent = transform;
			newDiv.transform.localScale =  Divider.transform.localScale;
			// x is the node's UpgradePoint as a fraction of the slider width. For example,
			// fullSize.x 300 and UpgradePoint 0.25 give x 75.
			newDiv.transform.localPosition = Vector3.right * slider_.fullSize.x * divs[i].UpgradePoint;
		}
	}

}
