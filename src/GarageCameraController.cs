/*
 * Moves a garage camera between a scripted multi-shot fly-through, an orbit view and an info view.
 * StartAnim builds one HOTween Sequence from AnimationSet's children: each child is a shot, its
 * first child holds the start pose and its second the end pose, and a cover sprite fades to black
 * between shots. The orbit and info views pause that sequence and reparent the main camera onto a
 * hook, then tween its local pose to zero. _state records the active view and selects what Update
 * does.
 */
using Holoville.HOTween;
using UnityEngine;

public class GarageCameraController : MonoBehaviour
{

	public Camera mainCamera;
	public Transform cameraTransform;

	public Transform AnimationSet;
	public UISprite cover;
	/// <summary>
	/// Fully transparent black, the target of every fade-in of the cover.
	/// </summary>
	Color clearBlack;

	public Transform SpinCamHook;
	public Transform SpinCamHookZoom;
	public Transform SpinCamHookH2H;
	Sequence sequence;


	public state _state;
	public bool disableSpinCam;

	public Transform InfoCamTrans;

	public enum state
	{
		animating,
		spinning,
		switching,
		InfoCam
	}

	public Transform spinX;
	
	/// <summary>
	/// Each shot's length in seconds while StartAnim builds the sequence. In the spinning state,
	/// Update reuses it as a seconds counter. Tweens that are already built keep the durations they
	/// were given.
	/// </summary>
	public float timer = 10;
	public bool ShouldLoop = true;

	// Use this for initialization
	void Start()
	{
		StartAnim();
	}

	void StartAnim()
	{
		_state = state.animating;
		clearBlack = new Color(0, 0, 0, 0);

		// At career stage 0, the intro path plays once instead of looping.
		if (CareerMgr.instance && CareerMgr.instance.careerStage == 0)
			ShouldLoop = false;

		if (ShouldLoop)
			sequence = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
		else
			sequence = new Sequence(new SequenceParms());


		int i = 0;
		float coverSpeed = 1;
		if (CareerMgr.instance && CareerMgr.instance.careerStage == 0)
		{
			DDebugger.LogWarning("SET NEW CAM");
            AnimationSet = GameObject.Find("IntroCameraAnim").transform;
			disableSpinCam = true;
			// Doubles the playback speed, so with timer 10 each intro shot takes 5 real seconds.
			sequence.timeScale = 2f;
		}

        DDebugger.LogWarning("LOAD NEW CAM");
        // The first shot's start pose is applied here and its tweens are added before the loop,
        // which therefore skips index 0. The child's world position is written to localPosition.
        cameraTransform.localPosition = AnimationSet.transform.GetChild(0).GetChild(0).position;
        cameraTransform.localRotation = AnimationSet.transform.GetChild(0).GetChild(0).localRotation;
        cover.color = Color.black;
        // The cover starts solid black, clears between 0.75 s and 1.75 s, and fades back to black
        // over the shot's last coverSpeed seconds, which is 9 s to 10 s when timer is 10.
        sequence.Insert(0.75f, HOTween.To(cover, 1f, new TweenParms().Prop("color", clearBlack).Ease(EaseType.Linear)));
        sequence.Insert(0, HOTween.To(cameraTransform,
				timer, new TweenParms().Prop("localPosition", AnimationSet.transform.GetChild(0).GetChild(1).position)
				.Ease(EaseType.Linear))
			);
		sequence.Insert(0, HOTween.To(cameraTransform,
				timer, new TweenParms().Prop("rotation", AnimationSet.transform.GetChild(0).GetChild(1).rotation)
				.Ease(EaseType.Linear))
			);
		sequence.Insert(timer-coverSpeed, HOTween.To(cover,
				coverSpeed, new TweenParms().Prop("color", Color.black)
				.Ease(EaseType.Linear))
			);
		foreach (Transform t in AnimationSet.transform)
		{
			if (i > 0)
			{
				// Shot i begins at timer * i. A zero-length tween snaps the camera to the start
				// pose and the cover clears over 1 s. The move to the end pose begins 0.01 s after
				// the snap. With timer 10, shot 2 snaps at 20 s, moves from 20.01 s and fades to
				// black from 29 s.
				sequence.Insert((timer * i),
									HOTween.To(cameraTransform, 0, new TweenParms().
										Prop("localPosition", t.GetChild(0).position).
										Ease(EaseType.Linear)));

				sequence.Insert((timer * i),
									HOTween.To(cameraTransform, 0, new TweenParms().
										Prop("rotation", t.GetChild(0).rotation).
										Ease(EaseType.Linear)));

				sequence.Insert((timer * i), HOTween.To(cover,
										1, new TweenParms().Prop("color", clearBlack)
										.Ease(EaseType.Linear)));

				if (ShouldLoop)
				{
					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("localPosition", t.GetChild(1).position).
										Ease(EaseType.Linear)));

					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("rotation", t.GetChild(1).rotation).
										Ease(EaseType.Linear)));

					sequence.Insert((timer * i) + (timer - coverSpeed), HOTween.To(cover,
											coverSpeed, new TweenParms().Prop("color", Color.black)
											.Ease(EaseType.Linear))
										);
				}
				else if (i != AnimationSet.transform.childCount - 1)
				{
					
					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("localPosition", t.GetChild(1).position).
										Ease(EaseType.Linear)));

					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("rotation", t.GetChild(1).rotation).
										Ease(EaseType.Linear)));

					sequence.Insert((timer * i) + (timer - coverSpeed), HOTween.To(cover,
											coverSpeed, new TweenParms().Prop("color", Color.black)
											.Ease(EaseType.Linear))
										);

				}
				else
				{
					
					// The final shot of a non-looping run eases out and gets no fade to black, so
					// the camera settles on its end pose with the scene still visible.
					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("localPosition", t.GetChild(1).position).
										Ease(EaseType.EaseOutQuad)));

					sequence.Insert((timer * i) + 0.01f,
									HOTween.To(cameraTransform, timer, new TweenParms().
										Prop("rotation", t.GetChild(1).rotation).
										Ease(EaseType.EaseOutQuad)));


				}
			}
			i++;
		}
		mainCamera.transform.localPosition = Vector3.zero;
		mainCamera.transform.localRotation = Quaternion.identity;
		sequence.Play();
	}


	// Update is called once per frame
	void Update()
	{
		switch (_state)
        {
            case state.animating:
                    if (Input.GetKeyUp("o"))
                        SwitchToSpinCam();
                    break;
			case state.spinning:

				if (Input.GetMouseButton(0))
					timer = 0; 

				// While the left button is held, the counter is reset to 0 every frame, so it
				// measures seconds since the button was last down.
				timer += Time.deltaTime;

					break;
		}


	}


	public void SwitchToAnimation()
	{
		// The switch happens only once the cover reaches black, so the cut back to the fly-through
		// is hidden.
		HOTween.To(cover, 1f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear).OnComplete(SwitchToAnimationNow));
	}


	public void SwitchToAnimationNow()
	{
		_state = state.animating;
		mainCamera.transform.parent = cameraTransform;
		mainCamera.transform.localPosition = Vector3.zero;
		mainCamera.transform.localRotation = Quaternion.identity;
		// Rewind returns the sequence to time 0, so the fly-through restarts from the first shot
		// instead of where it was paused.
		sequence.Rewind();
		sequence.Play();
	}

	public void SwitchToInfoCam()
	{
		// The switching state lasts only for this call, because SwitchToInfoCamNow immediately
		// sets InfoCam.
		_state = state.switching;
        SwitchToInfoCamNow();
	}

	void SwitchToInfoCamNow()
	{
		_state = state.InfoCam;
		// Assigning parent keeps the camera's world pose. Tweening its local pose to zero over
		// 1.01 s then glides it onto InfoCamTrans.
		mainCamera.transform.parent = InfoCamTrans;
		sequence.Pause();
		if (cover.enabled)
			HOTween.To(cover, 1f, new TweenParms().Prop("color", clearBlack).Ease(EaseType.Linear));
		
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo));
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localRotation", Quaternion.identity).Ease(EaseType.EaseInOutExpo));

	}

	public void SwitchToSpinCam()
	{

        // Calls made while already orbiting are ignored, so the hook offset and timer are not
        // reset.
        if (_state == state.spinning)
            return;

        SpinCamHook.localPosition = new Vector3(0, 1.75f, 4.33f);
		print("SwitchToSpinCam");

		timer = 0;
		_state = state.spinning;
		sequence.Pause();
		if (cover.enabled)
			HOTween.To(cover, 1f, new TweenParms().Prop("color", clearBlack).Ease(EaseType.Linear));
		mainCamera.transform.parent = SpinCamHookZoom.transform;
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutQuad));
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localRotation", Quaternion.identity).Ease(EaseType.EaseInOutQuad));

	}
	public void SwitchToSpinCamStatsOpen()
	{

		// Same as SwitchToSpinCam, but the hook is raised from 1.75 to 2.48 in y and there is no
		// early return, so it also applies while already spinning.
		SpinCamHook.localPosition = new Vector3(0, 2.48f, 4.33f);
        print("SwitchToSpinCamStatsOpen");

		timer = 0;
		_state = state.spinning;
		sequence.Pause();
		if (cover.enabled)
			HOTween.To(cover, 1f, new TweenParms().Prop("color", clearBlack).Ease(EaseType.Linear));
		mainCamera.transform.parent = SpinCamHookZoom.transform;
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutQuad));
		HOTween.To(mainCamera.transform, 1.01f, new TweenParms().Prop("localRotation", Quaternion.identity).Ease(EaseType.EaseInOutQuad));
	}

}
