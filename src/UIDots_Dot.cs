/*
 * Animates one dot's scale with HOTween: 0.4 s tweens to zero when hidden, to full size when
 * selected and to half size otherwise. selected holds the current state, so Select and Deselect
 * tween only on a real change, and Show reads it to choose the target size.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UIDots_Dot : MonoBehaviour 
{
	Sequence sequence;
	private Transform thisTrans;
	public bool selected = false;
	// Use this for initialization
	void Awake () 
	{
		thisTrans = transform;
	}
	
	public void Hide()
	{
		sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(thisTrans ,0.4f,new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInExpo)));
		sequence.Play();
	}
	
	public void Show()
	{
		if(selected){
		sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(thisTrans ,0.4f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutExpo)));
		sequence.Play();
		}
		else{
		sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(thisTrans ,0.4f,new TweenParms().Prop("localScale", Vector3.one * 0.5f).Ease(EaseType.EaseOutExpo)));
		sequence.Play();
		}
	}
	
	public void Select()
	{
		if(!selected)
		{
			selected = true;
		sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(thisTrans ,0.4f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutExpo)));
		sequence.Play();
		}
	}
	
	public void Deselect()
	{
		if(selected)
		{
			selected = false;
		sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(thisTrans ,0.4f,new TweenParms().Prop("localScale", Vector3.one * 0.5f).Ease(EaseType.EaseOutExpo)));
		sequence.Play();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
