/*
 * Drives a start-lights countdown with one HOTween sequence that is built in Start and reused on
 * every run. The sequence slides the lights up, fades in red, amber and then green, and slides the
 * lights back down. When the slide-down completes, it disables the UIPanel. StartLightIn and
 * StartLightInFaster wait the given seconds, then rewind and replay the sequence at time scale 1
 * or 2. Other code can poll greenLit, which turns true when the green fade-in completes. Awake
 * caches the panel and Start creates the sequence, so both must run before either start method is
 * called.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class StartLights : MonoBehaviour
{
	public bool greenLit;
	public GameObject lightsTrans;
	public GameObject light1_Red;
	public GameObject light2_Amber;
	public GameObject light3_Green;
	private UIColorAnimator light1_Red_Color;
	private UIColorAnimator light2_Amber_Color;
	private UIColorAnimator light3_Green_Color;

	private Sequence sequence;

	private UIPanel panel;

	/// <summary>
	/// White with zero alpha, so the colour tweens change only opacity between invisible and fully
	/// white.
	/// </summary>
	private Color clear = new Color(1.0f, 1.0f, 1.0f, 0.0f);	

	public AudioSource beep1;
	public AudioSource beep2;
	public AudioSource beep3;

	public void StartLightIn(float time){		
		greenLit = false;
		StartCoroutine(this.waitAndStartLights(time));
		panel.enabled = true;
		// The time scale is applied at once, not after the wait. A later call to the other start
		// method can change the speed of a run that is already waiting or playing.
		sequence.timeScale = 1.0f;
	}

	public void StartLightInFaster(float time){		
		greenLit = false;
		StartCoroutine(this.waitAndStartLights(time));
		panel.enabled = true;
		sequence.timeScale = 2.0f;
	}

	IEnumerator waitAndStartLights(float time){
		yield return new WaitForSeconds(time);
		panel.enabled = true;
		greenLit = false;
		sequence.Rewind();
		sequence.Play();
	}

	void Awake(){
		panel = gameObject.GetComponent<UIPanel>();
	}

	void Start(){
		light1_Red_Color = light1_Red.GetComponent<UIColorAnimator>();
		light2_Amber_Color = light2_Amber.GetComponent<UIColorAnimator>();
		light3_Green_Color = light3_Green.GetComponent<UIColorAnimator>();

		light1_Red_Color.color = clear;
		light2_Amber_Color.color = clear;
		light3_Green_Color.color = clear;
		lightsTrans.transform.localPosition = new Vector3(0,-120,0);
		
		// AutoKill(false) keeps the sequence alive after it finishes, so waitAndStartLights can
		// Rewind and Play it again on each run.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		// Timeline in sequence seconds: slide up at 0, red on at 1, red off and amber on at 2,
		// amber off and green on at 3, slide down at 5. At time scale 2, the slide-down starts 2.5
		// real seconds after Play.
		sequence.Insert(0.0f, HOTween.To(lightsTrans.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(0,120,0)).Ease(EaseType.EaseOutCirc).OnStart(start)));
		
		sequence.Insert(1.0f, HOTween.To(light1_Red_Color, 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutCirc).OnComplete(playBeep1)));
		sequence.Insert(2.0f, HOTween.To(light1_Red_Color, 0.25f, new TweenParms().Prop("color", clear).Ease(EaseType.EaseOutCirc)));
		
		sequence.Insert(2.0f, HOTween.To(light2_Amber_Color, 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutCirc).OnComplete(playBeep2)));
		sequence.Insert(3.0f, HOTween.To(light2_Amber_Color, 0.25f, new TweenParms().Prop("color", clear).Ease(EaseType.EaseOutCirc)));
	
		// Green is never faded out, so it stays lit until the panel is disabled at the end.
		sequence.Insert(3.0f, HOTween.To(light3_Green_Color, 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutCirc).OnComplete(greenLite)));

		sequence.Insert(5.0f, HOTween.To(lightsTrans.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0,-120,0)).Ease(EaseType.EaseOutCirc).OnComplete(done)));
		// Until a start method sets its own value, the sequence runs at double speed.
		sequence.timeScale = 2.0f;
	}

	void start(){
		panel.enabled = true;
	}

	void done(){
		panel.enabled = false;
	}

	void greenLite(){
		greenLit = true;
		playBeep3();
	}

	void playBeep1(){
	}

	void playBeep2(){
	}

	void playBeep3(){
	}

}
