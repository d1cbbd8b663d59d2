/*
 * Drives an expandable news post with a reusable HOTween sequence, played forward to open and
 * backwards to close, whose completion and rewind callbacks set the state. Show toggles from
 * either resting state and ignores calls while Moving. A coroutine separately sizes the background
 * to the measured content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class NewsPost : MonoBehaviour
{
	public enum state {Closed, Moving, Open};
	public GameObject PostTitle;
	public Transform PostContentHandle;
	public Transform Background;
	private Sequence sequence;

	public state _state = state.Closed;
	public UIDraggablePanel _panel;

	public bool hidden = false;

	void Awake()
	{
		// The state leaves Moving only through these callbacks, once the sequence finishes in
		// either direction.
		sequence = new Sequence(new SequenceParms().AutoKill(false).OnComplete(setOpen).OnRewinded(setClosed));
	}
	
	private void setOpen()
	{
		_state = state.Open;
	}
	
	private void setClosed()
	{
		_state = state.Closed;
	}

	//PUBLIC: to show
	public void Show()
	{
		if(_state == state.Closed)
		{ 
			updateInfo();
			_state = state.Moving;
			sequence.PlayForward(); 
		}
		else if(_state == state.Open) 
		{
			// Hide leaves the state alone, so it stays Moving until the rewind callback sets
			// Closed.
			_state = state.Moving;
			Hide();
		}   
	}
	
	//PUBLIC: to hide
	public void Hide()
	{
		sequence.PlayBackwards(); 
	}
	
	private IEnumerator ReShow()
	{
		while(_state != state.Closed) { yield return null; }
		Show();
	}
	
	private void toggle()
	{
		
	}

	private void updateInfo()
	{
	}

	public void UpdateBackround()
	{
		Debug.LogError("UpdateBackround");
		StartCoroutine(UpdateBackroundAfter());
	}

	public IEnumerator UpdateBackroundAfter()
	{
		Debug.LogError("UpdateBackroundAfter");
		yield return new WaitForEndOfFrame();
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(PostContentHandle);
		// The height is the content height plus 93 units of padding, so content 200 tall gives a y
		// scale of 293, while x is kept.
		Vector3 newScale = new Vector3(Background.transform.localScale.x, bounds.size.y + 41 + 52, 1);
		Background.transform.localScale = newScale;
		NGUITools.AddWidgetCollider(this.gameObject);
		this.gameObject.AddComponent<UIDragPanelContents>();
	}

	private void OnOff(GameObject obj, bool active)
	{
		foreach(Transform child in obj.transform)
		{
			OnOff(child.gameObject, active);
			child.gameObject.SetActive(active);
		}
	}

	private IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		hidden = true;
	}
}
