/*
 * Drives a stat bar made of two UISliders and labels that compares a current value with a proposed
 * new one. Values become slider positions by scaling linearly between Min and Max. UpdateBar sets
 * both sliders and the amount label at once. UpdateBarNew2 builds a HOTween sequence whose tweens
 * run together: ExtraBar reaches the larger of the two values, so the stretch beyond TopBar marks
 * the change. Colour animators, which Start fetches, tint the difference label and extra bar green
 * or red.
 */
using UnityEngine;

public class CarStatsBar : MonoBehaviour 
{
	public UILabel title;
	public UILabel Amount;
	public UILabel AmountDif;

	public UIColorAnimator AmountDifAnimator;

	public UISlider TopBar;
	public UISlider ExtraBar;
	public UISlicedSprite ExtraBarSprite;
	public UIColorAnimator ExtraBarAnimator;

	public int amount;
	public int newAmount;

	public float Min;
	public float Max;

	Holoville.HOTween.Sequence sequence;

	// Use this for initialization
	void Start () 
	{
		// Overwrites any animators set in the inspector with the UIColorAnimator found on the
		// difference label and on the extra bar sprite; if either object has none, the field
		// becomes null.
		AmountDifAnimator = AmountDif.gameObject.GetComponent<UIColorAnimator>();
		ExtraBarAnimator = ExtraBarSprite.gameObject.GetComponent<UIColorAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void UpdateBar(int inValue)
	{
		// Linear map with no clamping: Min 0, Max 200 and inValue 150 give 0.75. Values outside
		// the range give positions below 0 or above 1, and equal Min and Max make the divisor
		// zero.
		float percentage = (inValue - Min) / (Max - Min);
		TopBar.sliderValue = percentage;
		ExtraBar.sliderValue = percentage;
		Amount.text = inValue.ToString();
	}

	public void UpdateBarNew2(float currentValue, float NewValue, bool lowerBetter)
	{
		// Each call creates a new sequence, and the field keeps only the latest one;
		// AutoKill(false) keeps it alive after it finishes.
		sequence = new Holoville.HOTween.Sequence( new Holoville.HOTween.SequenceParms().AutoKill(false) );


		float difValue = NewValue-currentValue;
		// Only exactly equal values take the reset branch below; any nonzero change, however
		// small, gets a coloured difference.
		if(difValue != 0)
		{
			if(difValue > 0)
			{
				// Example: Min 0, Max 100, current 40 and new 55 give "+15", with TopBar moving to
				// 0.4 and ExtraBar to 0.55, so the extra bar extends 0.15 past the top bar.
				AmountDif.text = "+" + difValue.ToString();
				
				float percentageTop = (currentValue - Min) / (Max - Min);
				sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: TopBar, 
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentageTop).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));
				
				float percentage2 = (NewValue - Min) / (Max - Min);
				sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentage2).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));
				
				Amount.text = NewValue.ToString();
				
				// Logs the change as a fraction of the range, 0.15 in the example above.
				print("Extra %" + difValue/(Max - Min));
				
				// A rise is green when higher is better; when lowerBetter is set, the else branch
				// paints it red.
				if (lowerBetter == false)
				{
				sequence.Insert(0, 
				                Holoville.HOTween.HOTween.To(neededProp: AmountDifAnimator,
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				
				sequence.Insert(0, 
				                Holoville.HOTween.HOTween.To(neededProp: ExtraBarAnimator,
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );
				}
				else
				{
				sequence.Insert(0, 
				                Holoville.HOTween.HOTween.To(neededProp: AmountDifAnimator,
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
				
				sequence.Insert(0, 
				                Holoville.HOTween.HOTween.To(neededProp: ExtraBarAnimator,
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );
				}
				
			}
			else
			{
				// The negative number already carries its minus sign, so no prefix is added.
				AmountDif.text = difValue.ToString();

				// The roles swap when the value falls: TopBar moves to the new, smaller value and
				// ExtraBar stays at the old one, so the extra stretch shows what is lost.
				float percentageTop = (NewValue - Min) / (Max - Min);
				sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: TopBar, 
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentageTop).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

				
				float percentage2 = (currentValue - Min) / (Max - Min);
				sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
				                duration: 0.75f, 
				                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentage2).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

				Amount.text = NewValue.ToString();

				
				print("Extra %" + difValue/(Max - Min));

				// A fall is green only for stats where lower is better.
				if (lowerBetter == true)
				{
					sequence.Insert(0, 
					                Holoville.HOTween.HOTween.To(neededProp: AmountDifAnimator,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));

					sequence.Insert(0, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarAnimator,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.green ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );
				}
				else
				{
					sequence.Insert(0, 
					                Holoville.HOTween.HOTween.To(neededProp: AmountDifAnimator,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));

					sequence.Insert(0, 
					                Holoville.HOTween.HOTween.To(neededProp: ExtraBarAnimator,
					                duration: 0.75f, 
					                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.red ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );
				}
			}
		}
		else
		{
			Amount.text = currentValue.ToString();

			// With no change, both sliders target the same position. ExtraBar arrives sooner, in
			// 0.5 s, and its colour fades to clear from 0.3 s, so the highlight disappears.
			float percentage = (currentValue - Min) / (Max - Min);

			sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: TopBar, 
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

			sequence.Insert(0, Holoville.HOTween.HOTween.To(neededProp: ExtraBar, 
			                duration: 0.5f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("sliderValue", percentage).Ease(Holoville.HOTween.EaseType.EaseOutCirc)));

			sequence.Insert(0.3f, 
			                Holoville.HOTween.HOTween.To(neededProp: ExtraBarAnimator,
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.clear ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ) );

			sequence.Insert(0, 
			                Holoville.HOTween.HOTween.To(neededProp: AmountDifAnimator,
			                duration: 0.75f, 
			                parms: new Holoville.HOTween.TweenParms().Prop("color", Color.clear ).Ease(Holoville.HOTween.EaseType.EaseOutCirc) ));
		}
		sequence.Play();
	}
}
