/*
 * Runs the popup's intro and outro as HOTween Sequences whose tweens overlap at fixed offsets.
 * Play loads the grade or FIA textures and then starts PlayNow. After a one-second wait, PlayNow
 * turns on the emitters and builds the intro. The last intro tween sets Open, and only then does
 * Update react to a touch ending or a space key release by calling hide. hide's outro ends in
 * setClosed, which sets done, so callers can poll done or _state to learn when the popup is gone.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Popup for an approval badge (FIA) or a spec grade change. State goes Closed, then Moving (Play),
/// then Open (intro done), then Moving (hide), then Closed (hide done). Input is read only while Open.
/// </summary>
public class FIAApproved : MonoBehaviour {

	public enum state {
		Closed,
		Moving,
		Open
	}
	
	public UISprite cover;
	public UILabel textLable;
	public UILabel NewLable;
	public UILabel tapToContinue;
	public UISprite badgeSprite;
	public UISprite Dot;
	public UITexture texture1;
	public UITexture texture2;
	
	public Transform LogoEmitter;
	public Transform TextEmitter;
	
	public Transform badgeScaler;
	
	public ParticleSystem pfx;
	public ParticleEmitter emiter1;
	public ParticleEmitter emiter2;
	
	/// <summary>
	/// Holds the Sequence currently playing. PlayNow and hide each assign a new one, and
	/// AutoKill(false) keeps it alive after it completes.
	/// </summary>
	Sequence sequence;
	
	/// <summary>
	/// Set to false by Play and to true only when hide's outro completes.
	/// </summary>
	public bool done;
	
	public state _state = state.Closed;
	
	/// <summary>
	/// Every fading element starts fully transparent and the badge starts at 0.8 scale, because the
	/// intro tweens animate from these values toward white and toward scale 1.
	/// </summary>
	void Start () {
		transform.localPosition = Vector3.zero;
		emiter1.emit = false;
		emiter2.emit = false;
		badgeScaler.localScale = Vector3.one * 0.8f;
		textLable.color = Color.clear;
		NewLable.color = Color.clear;
		
		Dot.color = Color.clear;
		tapToContinue.color = Color.clear;
		
		texture1.color = Color.clear;
		texture2.color = Color.clear;
	}
	
	/// <summary>
	/// current and Next are grade indexes 0 to 5, which map to the letters F to A. For example,
	/// current 2 and Next 3 show D and then crossfade to C. When FIA is true, only texture1 is
	/// loaded and textLable keeps its existing text.
	/// </summary>
	public void Play (bool FIA, int current, int Next, bool maxed) {
	
		if (FIA) {
			string CarSpec = "GUIExtras/CarSpec_FIA";
            texture1.mainTexture = Resources.Load(CarSpec) as Texture2D;
			// The displayed size is set through localScale: 282 by 160 for the FIA art, and 360 by
			// 153 for each grade letter.
			texture1.transform.localScale = new Vector3(282, 160, 0);
		}
		else {
			// Any index outside 0 to 5 matches no case below, and its path stays empty.
			string CarSpec1 = "";
			string CarSpec2 = "";
			
			texture1.transform.localScale = new Vector3(360, 153, 0);
			texture2.transform.localScale = new Vector3(360, 153, 0);
			
			switch (current) {
				case 0:
					CarSpec1 = "GUIExtras/CarSpec_F";
					break;
				case 1:
					CarSpec1 = "GUIExtras/CarSpec_E";
					break;
				case 2:
					CarSpec1 = "GUIExtras/CarSpec_D";
					break;
				case 3:
					CarSpec1 = "GUIExtras/CarSpec_C";
					break;
				case 4:
					CarSpec1 = "GUIExtras/CarSpec_B";
					break;
				case 5:
					CarSpec1 = "GUIExtras/CarSpec_A";
					break;
			}
			
			switch (Next) {
				case 0:
					CarSpec2 = "GUIExtras/CarSpec_F";
					break;
				case 1:
					CarSpec2 = "GUIExtras/CarSpec_E";
					break;
				case 2:
					CarSpec2 = "GUIExtras/CarSpec_D";
					break;
				case 3:
					CarSpec2 = "GUIExtras/CarSpec_C";
					break;
				case 4:
					CarSpec2 = "GUIExtras/CarSpec_B";
					break;
				case 5:
					CarSpec2 = "GUIExtras/CarSpec_A";
					break;
			}
			
			textLable.text = "CAR SPEC IMPROVED";
			
            texture1.mainTexture = Resources.Load(CarSpec1) as Texture2D;
            texture2.mainTexture = Resources.Load(CarSpec2) as Texture2D;
		}
		
		done = false;
		// Moving is set before the one-second wait, so Update ignores input for the whole time
		// until the intro finishes.
		_state = state.Moving;
		
		StartCoroutine(PlayNow(FIA, current, Next, maxed));
	}
	
	IEnumerator PlayNow (bool FIA, int current, int Next, bool maxed) {
		// Nothing animates and no particles emit for the first second after Play.
		yield return new WaitForSeconds(1f);
		emiter1.emit = true;
		emiter2.emit = true;
		
		// Insert takes an offset from the start of the sequence, so tweens with nearby offsets run
		// at the same time rather than one after another.
		sequence = new Sequence(new SequenceParms().AutoKill(false));
        sequence.Insert(0.0f, HOTween.To(cover, 1.0f, new TweenParms().Prop("color", new Color(0, 0, 0, 0.9f)).Ease(EaseType.Linear)));

        if (!FIA) {
			sequence.Insert(0.0f, HOTween.To(texture1, 1.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		}

        if (FIA) {
            // The emitters slide 6000 units along x. hide slides them back by the same amount from
            // wherever they are at that moment.
            sequence.Insert(1.2f, HOTween.To(LogoEmitter, 0.6f, new TweenParms().Prop("localPosition", LogoEmitter.localPosition + new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));

            sequence.Insert(1.6f, HOTween.To(texture1, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnStart(playPFX)));
            sequence.Insert(1.6f, HOTween.To(badgeScaler, 2.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutExpo)));

            sequence.Insert(2.0f, HOTween.To(TextEmitter, 0.6f, new TweenParms().Prop("localPosition", TextEmitter.localPosition - new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));
            sequence.Insert(2.4f, HOTween.To(textLable, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

            sequence.Insert(3.0f, HOTween.To(NewLable, 0.9f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            // setOpen fires at 3.4 + 0.9 = 4.3 s into the sequence, which is about 5.3 s after
            // Play was called.
            sequence.Insert(3.4f, HOTween.To(tapToContinue, 0.9f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(setOpen)));
        }
        else {
            // Everything except the cover fade and texture1's 1.5 s fade-in is shifted by 0.7 s.
            // texture1 is therefore fully shown at 1.5 s, crossfades at 2.3 s, and Open is reached
            // at 5.0 s into the sequence.
            float delayThing = 0.7f;

            sequence.Insert(1.2f + delayThing, HOTween.To(LogoEmitter, 0.6f, new TweenParms().Prop("localPosition", LogoEmitter.localPosition + new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));
            // texture1 fades out while texture2 fades in over the same 0.2 s, so the old grade
            // letter is replaced by the new one.
            sequence.Insert(1.6f + delayThing, HOTween.To(texture1, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnStart(playPFX)));
            sequence.Insert(1.6f + delayThing, HOTween.To(texture2, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

            sequence.Insert(1.6f + delayThing, HOTween.To(badgeScaler, 2.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutExpo)));

            sequence.Insert(2.0f + delayThing, HOTween.To(TextEmitter, 0.6f, new TweenParms().Prop("localPosition", TextEmitter.localPosition - new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));
            sequence.Insert(2.4f + delayThing, HOTween.To(textLable, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

            sequence.Insert(3.0f + delayThing, HOTween.To(NewLable, 0.9f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3.4f + delayThing, HOTween.To(tapToContinue, 0.9f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(setOpen)));
        }

		sequence.Play();
	}
	
	void setOpen () {
		_state = state.Open;
	}
	
	void setClosed () {
		done = true;
		_state = state.Closed;
	}
	
	void Update () {
		if (_state == state.Open) {
			// Any finger lifting closes the popup.
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					hide();
				}
			}
			
			if (Input.GetKeyUp("space")) {
				hide();
			}
		}
	}
	
	/// <summary>
	/// The longest tween, the TextEmitter slide, ends 0.7 s in. setClosed is attached to a 0.5 s
	/// tween, so done becomes true and the state becomes Closed before that slide finishes.
	/// </summary>
	void hide () {
		_state = state.Moving;
		emiter1.emit = false;
		emiter2.emit = false;
		
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		// White with zero alpha is used, so labels and textures fade to transparent without
		// darkening first. The cover and Dot fade to transparent black instead.
		Color end = new Color(1f, 1f, 1f, 0f);
		
		sequence.Insert(0f, HOTween.To(cover, 0.5f, new TweenParms().Prop("color", new Color(0, 0, 0, 0f)).Ease(EaseType.Linear)));
		sequence.Insert(0f, HOTween.To(Dot, 0.5f, new TweenParms().Prop("color", new Color(0, 0, 0, 0f)).Ease(EaseType.Linear)));
		
		sequence.Insert(0.1f, HOTween.To(LogoEmitter, 0.3f, new TweenParms().Prop("localPosition", LogoEmitter.localPosition - new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));
		sequence.Insert(0.1f, HOTween.To(TextEmitter, 0.6f, new TweenParms().Prop("localPosition", TextEmitter.localPosition + new Vector3(6000, 0, 0)).Ease(EaseType.Linear)));
		
		sequence.Insert(0f, HOTween.To(textLable, 0.5f, new TweenParms().Prop("color", end).Ease(EaseType.Linear)));
		sequence.Insert(0f, HOTween.To(NewLable, 0.5f, new TweenParms().Prop("color", end).Ease(EaseType.Linear)));
		
		sequence.Insert(0f, HOTween.To(texture1, 0.5f, new TweenParms().Prop("color", end).Ease(EaseType.Linear)));
		sequence.Insert(0f, HOTween.To(texture2, 0.5f, new TweenParms().Prop("color", end).Ease(EaseType.Linear)));
		
		sequence.Insert(0f, HOTween.To(tapToContinue, 0.5f, new TweenParms().Prop("color", end).Ease(EaseType.Linear).OnComplete(setClosed)));
		
		sequence.Play();
	}
	
	/// <summary>
	/// Used as the OnStart callback of the texture tween, so the particles start together with the
	/// badge reveal.
	/// </summary>
	void playPFX () {
		pfx.Play();
	}
}
