/*
 * Drives a menu camera through a timed cinematic built as one HOTween Sequence, then lets a key
 * press hand over to a spinning camera. Each child of AnimationSet is a shot whose child 0 is the
 * start pose and child 1 the end pose. A black cover sprite fades in and out around each cut. The
 * _state field decides what Update polls.
 */
using UnityEngine;
using Holoville.HOTween;

public class MenuCameraController : MonoBehaviour
{
	public Camera mainCamera;
	public Transform cameraTransform;
	public Transform AnimationSet;
	
	public UISprite cover;
	/// <summary>
	/// Black with zero alpha, so tweening the cover's color to it fades the cover out.
	/// </summary>
	Color clearBlack;
	
	//camera positions
	public Transform SpinCamHook;
	public Transform SpinCamHookH2H;
	
	Sequence sequence;
	public enum state{animating,spinning,switching}
	/// <summary>
	/// Only animating and spinning are read by Update.
	/// </summary>
	public state _state;
	
	public bool disableSpinCam;
	
	/// <summary>
	/// Read once by StartAnim as the length of each shot, then reused while spinning as seconds
	/// since the last mouse press.
	/// </summary>
	public float timer = 10f;
	
	public bool ShouldLoop = true;
	
	
	void Start(){
		StartAnim();
	}
	void StartAnim(){
		_state=state.animating;
		clearBlack = new Color(0f,0f,0f,0f);
		SequenceParms seqParams = new SequenceParms();
		// Minus one makes HOTween repeat the sequence without end.
		seqParams.Loops(ShouldLoop ? -1 : 1);
		sequence = new Sequence(seqParams);
		int n=0;
		float dynamicTime = 1f;
		// Start pose of shot 0 is set directly, and the cover starts opaque and fades out from
		// 0.75s over one second.
		cameraTransform.localPosition = AnimationSet.transform.GetChild(0).GetChild(0).position;
		cameraTransform.localRotation = AnimationSet.transform.GetChild(0).GetChild(0).localRotation;
		cover.color=Color.black;
		sequence.Insert(0.75f,HOTween.To(cover,1,new TweenParms().Prop("color",clearBlack).Ease(EaseType.Linear)));
		
		sequence.Insert(0f,HOTween.To(cameraTransform,timer,new TweenParms().Prop("localPosition",AnimationSet.transform.GetChild(0).GetChild(1).position).Ease(EaseType.Linear)));
		sequence.Insert(0f,HOTween.To(cameraTransform,timer,new TweenParms().Prop("rotation",AnimationSet.transform.GetChild(0).GetChild(1).rotation).Ease(EaseType.Linear)));
		// Fade to black begins one second before the shot ends, e.g. at 9s when timer is 10.
		sequence.Insert(timer-dynamicTime,HOTween.To(cover,dynamicTime,new TweenParms().Prop("color",Color.black).Ease(EaseType.Linear)));
		foreach(Transform Anim in AnimationSet.transform){
			if(n>0){
				// Zero-length tweens cut the camera to this shot's start at timer*n, e.g. 10s and
				// 20s for the 2nd and 3rd shots with timer 10.
				sequence.Insert(timer*n,HOTween.To(cameraTransform,0,new TweenParms().Prop("localPosition",Anim.GetChild(0).position).Ease(EaseType.Linear)));
				sequence.Insert(timer*n,HOTween.To(cameraTransform,0,new TweenParms().Prop("rotation",Anim.GetChild(0).rotation).Ease(EaseType.Linear)));
				sequence.Insert(timer*n,HOTween.To(cover,1,new TweenParms().Prop("color",clearBlack).Ease(EaseType.Linear)));
				if(ShouldLoop){
					// The move starts 0.01s after the cut so it begins from the start pose.
					sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("localPosition",Anim.GetChild(1).position).Ease(EaseType.Linear)));
					sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("rotation",Anim.GetChild(1).rotation).Ease(EaseType.Linear)));
					sequence.Insert(((timer*n)+(timer-dynamicTime)),HOTween.To(cover,dynamicTime,new TweenParms().Prop("color",Color.black).Ease(EaseType.Linear)));
				}else{
					// When not looping, the last shot eases out and keeps no closing fade, so the
					// camera rests at its end pose.
					if(n!=AnimationSet.transform.childCount-1){
						sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("localPosition",Anim.GetChild(1).position).Ease(EaseType.Linear)));
						sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("rotation",Anim.GetChild(1).rotation).Ease(EaseType.Linear)));
						sequence.Insert(((timer*n)+(timer-dynamicTime)),HOTween.To(cover,dynamicTime,new TweenParms().Prop("color",Color.black).Ease(EaseType.Linear)));
					}else{
						sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("localPosition",Anim.GetChild(1).position).Ease(EaseType.EaseOutQuad)));
						sequence.Insert(((timer*n)+0.01f),HOTween.To(cameraTransform,timer,new TweenParms().Prop("rotation",Anim.GetChild(1).rotation).Ease(EaseType.EaseOutQuad)));
					}
				}
			}
			n++;
		}
		sequence.Play();
	}
	
	void Update () {
		if(_state==state.animating){
			if(Input.GetKeyUp("o")){
				SwitchToSpinCam();
			}
		}else if(_state==state.spinning){
			if(Input.GetMouseButton(0)){
				// Holding the left mouse button keeps the count at zero.
				timer=0f;
			}
			timer += Time.deltaTime;
		}
	}

	void SwitchToAnimation(){
		HOTween.To(cover,1,new TweenParms().Prop("color",Color.black).Ease(EaseType.Linear).OnComplete(SwitchToAnimationNow));
	}
	
	void SwitchToAnimationNow(){
		_state=state.animating;
		// Rewind restarts the sequence from its first shot before playing.
		sequence.Rewind();
		sequence.Play();
	}
	
	void SwitchToSpinCam(){
		timer=0f;
		_state=state.spinning;
		sequence.Pause();
		// Aims from the origin toward the camera's position, with world forward as up.
		Quaternion desiredRotation = Quaternion.LookRotation(mainCamera.transform.position, Vector3.forward); 
		if(cover.enabled){
			HOTween.To(cover,1,new TweenParms().Prop("color",clearBlack).Ease(EaseType.Linear));
		}
		if(SpinCamHook.parent.parent!=null){
			SpinCamHook.parent.parent.rotation = desiredRotation;
			// Keeps only the yaw so the hook's grandparent stays level.
			SpinCamHook.parent.parent.rotation =  Quaternion.Euler (0, SpinCamHook.parent.parent.rotation.eulerAngles.y, 0);
		}
	}
}
