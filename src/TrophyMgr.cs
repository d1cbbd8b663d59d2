/*
 * Shows a trophy by spawning a prefab under a spinner, turning on a dedicated camera and tweening
 * trophyAlpha up. Hide tweens it back down, and DisableCamera then deactivates every spinner child
 * and turns the camera off. While either sequence is set and unpaused, Update copies trophyAlpha
 * into trophyMat's _RimPower.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class TrophyMgr : MonoBehaviour 
{
	public Trophy[] trophys;
	public Transform spinnerTrans;
	public Camera trophyCam;
	public Material trophyMat;
	
	public float trophyAlpha;
	
	
	public Transform spinner;
	
	public bool showNow;
	
	public  ParticleSystem pfx;
	
	
	
	
	GameObject trophyNew;
	
	Sequence sequence;
	Sequence sequenceHide;
	
	void Start () 
	{
		trophyCam.enabled = false;
		
	}
	
	public void Show(int trophyID)
	{
		// An unfinished hide is cut short and its cleanup is run at once, so older trophies are
		// deactivated before the new one appears.
		if(sequenceHide != null && !sequenceHide.isComplete)
		{
			sequenceHide.Kill();
			DisableCamera();
		}
		sequenceHide = null;
		
		trophyNew = Instantiate(trophys[trophyID].TrophyPrefab) as GameObject;
		
		Transform _newTransform = trophyNew.transform;
		
		_newTransform.parent = spinner;
		_newTransform.localPosition = Vector3.zero;
		_newTransform.localScale = Vector3.one;
		_newTransform.rotation = Quaternion.identity;
		
		
		// Rotation is forced back to identity at the end of this frame and again at the end of the
		// next.
		StartCoroutine(noRotate(_newTransform));
		
		
		
		
		trophyNew.layer = 26;
		trophyNew.renderer.useLightProbes = true;
		
		
		if(sequence != null) sequence.Kill();
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		
		trophyCam.fieldOfView = 20;
		trophyAlpha = 0;
		
		pfx.Play();
		
		trophyCam.enabled = true;
		sequence.Insert(	0.2f, HOTween.To(	this, 1.5f, new TweenParms().Prop("trophyAlpha", 1).Ease(EaseType.EaseOutExpo)));
		
		
		
		sequence.Play();
		
		
		
	}
	
	IEnumerator noRotate(Transform trans)
	{
		yield return new WaitForEndOfFrame();
		
		
		trans.rotation = Quaternion.identity;
		
		yield return new WaitForEndOfFrame();
		
		trans.rotation = Quaternion.identity;
		
	}
	
	void OnDestroy()
	{
		// Only the most recently spawned trophy is destroyed here; earlier ones stay under the
		// spinner, deactivated.
		if(trophyNew)
			Destroy(trophyNew.renderer.material);
		if(trophyNew)
			Destroy(trophyNew);
		
	}
	
	
	
	
	// Update is called once per frame
	void Update()
	{
		// showNow is a one-shot trigger: setting it shows trophy 0 once and then clears itself.
		if(showNow)
		{
			showNow = false;
			Show(0);
		}
		
		if(sequenceHide != null && !sequenceHide.isPaused && trophyMat != null)
			trophyMat.SetFloat("_RimPower", trophyAlpha);
		
		if(sequence != null && !sequence.isPaused && trophyMat != null)
			trophyMat.SetFloat("_RimPower", trophyAlpha);
	
	}
	
	public void Hide()
	{
		DDebugger.Log("Trophy Hide");
		if(sequenceHide != null) sequenceHide.Kill();
		
		sequenceHide = new Sequence(new SequenceParms().AutoKill(true));
		
		sequenceHide.Insert(	0, HOTween.To(	this, 1f, new TweenParms().Prop("trophyAlpha", 0).Ease(EaseType.EaseInOutExpo).OnComplete(DisableCamera)));
		
		sequenceHide.Play();
	}
	
	void DisableCamera()
	{
		foreach(Transform child in spinner)
		{
			child.gameObject.SetActive(false);
		}
		trophyCam.enabled = false;
	}
	
	
	
	
}
