/*
 * Animates a round stat dial built from filled sprites, whose fillAmount holds a value scaled
 * between Min and Max. The displayed number is kept in amountFloat: tweens move it, and Update
 * writes it into the title label every frame with the Unit suffix. UpdateBar tweens the dial
 * straight to one value using separate tweens. UpdateBarNew builds a sequence that compares a
 * baseline with a new value, shows the change on the extra bar and colours it with this class's
 * own green or red, with every tween starting 0.4 s into the sequence.
 */
using UnityEngine;

public class CarStatsRing : MonoBehaviour 
{
	public UILabel title;
	public UILabel Amount;
	public string Unit;
	public Transform AmountTrans;
	public UILabel AmountDif;

	public UIFilledSprite TopBar;
	public UIFilledSprite ExtraBar;
	public UIFilledSprite ExtraBarSprite;

	public int amount;
	public int newAmount;

	public float Min;
	public float Max;

	public float amountFloat;
	public bool wholeNumber;

	/// <summary>
	/// Darker than Color.green and Color.red: a single channel at 200 of 255, fully opaque.
	/// </summary>
	Color green = new Color32(0,200,0, 255);
	Color red = new Color32(200,0,0, 255);
	Holoville.HOTween.Sequence sequence;
	// Use this for initialization
	void Start () 
	{
		
	}

	void Update () 
	{

		if(wholeNumber)
		{
			// Rounds for display only. amountFloat 12.34 with Unit "s" reads "12 s" here and "12.3
			// s" in the other branch, while amountFloat itself stays unrounded.
			title.text = (amountFloat).ToString("f0") + " " + Unit;
		}
		else
		{
			title.text = (amountFloat).ToString("f1") + " " + Unit;
		}
	}

	public void UpdateBar(float inValue)
	{
		print("UpdateBar" + inValue);
		// Unclamped linear map: Min 0, Max 200 and inValue 50 give a quarter fill, 0.25.
		float percentage = (inValue - Min) / (Max - Min);

		// These tweens are not added to the sequence field; they start at once and each lasts 0.75
		// s.
		Holoville.HOTween.HOTween.To(neededProp: TopBar, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc));
		Holoville.HOTween.HOTween.To(neededProp: ExtraBar, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc));

		Holoville.HOTween.HOTween.To(neededProp: this, 
				                             duration: 0.75f, 
				                             parms: new Holoville.HOTween.TweenParms().Prop("amountFloat", inValue).Ease(Holoville.HOTween.EaseType.Linear));

		// Resets the comparison look: the extra highlight and the difference label fade to clear,
		// the title turns white, and the amount moves to its resting offset.
		Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("color", Color.clear ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) );
		Holoville.HOTween.HOTween.To(neededProp: AmountDif, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("color", Color.clear ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) );
		Holoville.HOTween.HOTween.To(neededProp: title, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("color", Color.white ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) );
		Holoville.HOTween.HOTween.To(neededProp: AmountTrans, duration: 0.75f, parms: new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0,-1.2f,0) ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) );

	}

	public void UpdateBarNew(float currentValue, float NewValue, bool lowerBetter)
	{
		// Each call replaces the previous sequence; AutoKill(false) keeps the new one after it
		// completes.
		sequence = new Holoville.HOTween.Sequence( new Holoville.HOTween.SequenceParms().AutoKill(false) );

		float difValue = NewValue-currentValue;
		// Delay in seconds before any tween in this sequence starts; the unchanged branch adds a
		// further delay to one fade on top of it.
		float timeIn = 0.4f;
		if(difValue != 0)
		{
			if(difValue > 0)
			{
					// Rising case: TopBar keeps the old value and ExtraBar grows to the new one.
					// With Min 0, Max 100 and 40 going to 55, the fills are 0.40 and 0.55, leaving
					// a 0.15 band for the gain.
					float percentage = (currentValue - Min) / (Max - Min);
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: TopBar, 
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));
					
					float percentage2 = (NewValue - Min) / (Max - Min);
					sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage2).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));


					// Linear easing makes the shown number count steadily from whatever
					// amountFloat holds toward the new value.
					sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: this, 
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("amountFloat", NewValue).Ease(Holoville.HOTween.EaseType.Linear)));


				print("Extra %" + difValue/(Max - Min));
				
				// A gain is green unless lowerBetter is set, in which case the title and extra
				// sprite turn red.
				if (lowerBetter == false)
				{
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: title,
					                                duration: 0.75f, 
					                                parms: new Holoville.HOTween.TweenParms().Prop("color", green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));

					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite,
					             duration: 0.75f, 
					             parms: new Holoville.HOTween.TweenParms().Prop("color", green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				}
				else
				{
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: title,
					                                duration: 0.75f, 
					                                parms: new Holoville.HOTween.TweenParms().Prop("color", red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
						
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite,
					             duration: 0.75f, 
					             parms: new Holoville.HOTween.TweenParms().Prop("color",red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				}
				
			}
			else
			{
					// The falling case swaps targets: TopBar drops to the new value while ExtraBar
					// holds the old one, so the band shows the loss.
					float percentage = (NewValue - Min) / (Max - Min);
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: TopBar, 
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));
					
					float percentage2 = (currentValue - Min) / (Max - Min);
					sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
					                              duration: 0.75f, 
					                              parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage2).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

					sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: this, 
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("amountFloat", NewValue).Ease(Holoville.HOTween.EaseType.Linear)));
				
				
				print("Extra %" + difValue/(Max - Min));
				
				// A fall reads as good only for lower-is-better stats, such as those CarStatsPanel
				// flags true.
				if (lowerBetter == true)
				{
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: title,
					                                duration: 0.75f, 
					                                parms: new Holoville.HOTween.TweenParms().Prop("color", green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
					
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				}
				else
				{
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: title,
					                                duration: 0.75f, 
					                                parms: new Holoville.HOTween.TweenParms().Prop("color", red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
					
					sequence.Insert(timeIn, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				}
			}
		}
		else
		{
			// No change: the number, both fills and the colours settle on the current value,
			// undoing any earlier comparison.
			sequence.Insert(timeIn, 
			                Holoville.HOTween.HOTween.To(neededProp: this, 
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("amountFloat", currentValue).Ease(Holoville.HOTween.EaseType.Linear)));

			float percentage = (currentValue - Min) / (Max - Min);
			
			sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: TopBar, 
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

			// ExtraBar arrives in 0.5 s, before TopBar, and its sprite starts fading to clear at
			// 0.7 s, 0.3 s after the other tweens.
			sequence.Insert(timeIn, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
			                duration: 0.5f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("fillAmount", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

			sequence.Insert(timeIn  + 0.3f, 
			                Holoville.HOTween.HOTween.To(neededProp: ExtraBarSprite,
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.clear ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );

			sequence.Insert(timeIn, 
			                Holoville.HOTween.HOTween.To(neededProp: title,
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.white ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );

			// Moves the amount transform back to the same offset that UpdateBar uses.
			sequence.Insert(timeIn, 
			                Holoville.HOTween.HOTween.To(neededProp: AmountTrans,
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0,-1.2f,0) ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );
		}
		sequence.Play();
	}
}
