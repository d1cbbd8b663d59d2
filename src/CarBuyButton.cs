/*
 * Buy-button widget whose open and closed states switch every descendant object on or off, leaving
 * the root itself active. Show and Hide have empty bodies, so ReShow and the delayed show end in
 * no visible change.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Path;

public class CarBuyButton : MonoBehaviour {
	
	public state _state = state.Closed;
	
	public UILabel Price;
	public int costCash;

	Sequence sequence;
	public bool hidden;

	void updateInfo(){
		// Formats the cost, e.g. 250 gives "$ 250".
		Price.text = ("$ " + costCash);
	}

	void Awake () {

	}

	void Start () {

	}

	void setOpen(){
		OnOff(gameObject,true);
		_state = state.Open;
	}
	
	void setClosed(){
		OnOff(gameObject,false);
		_state = state.Closed;
	}
	
	public void Show(string title,string message){

	}
	
	public void Show(){
		
	}
	
	public void Hide(){

	}

	IEnumerator ReShow(){
		// Polls each frame until the state reads Closed.
		while(_state != state.Closed){
			yield return null;
		}
		Show();
	}

	void OnOff(GameObject obj, bool active){
		// Depth-first: a child's descendants are switched before the child itself.
		foreach(Transform child in obj.transform){

			OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}

	IEnumerator waitAndHide(float delay){
		yield return new WaitForSeconds(delay);
		// Only sets the flag after the delay; nothing is hidden here.
		hidden = true;
	}

	public void ShowWithDelay(float delay){
		StartCoroutine(waitAndShow(delay));
	}

	IEnumerator waitAndShow(float delay){
		yield return new WaitForSeconds(delay);
		Show();
	}

	public enum state{
		Closed,
		Moving,
		Open
	}
}
