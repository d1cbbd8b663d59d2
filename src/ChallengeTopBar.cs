/*
 * Builds and animates a challenge header bar made of a bar, logo, name tab, score tab, time label
 * and three medal sprites, all driven through HOTween. Show plays the entry sequence for the bar
 * and tabs, and ShowMedals pops the medals in afterwards. From then on, either Update (for time
 * modes 1 and 5, while update is set) or UpdateScore/UpdateMedals (for scores) drives each medal's
 * fillAmount. Those fills are measured against GoldTarget, SilverTarget and BronzeTarget. hide
 * fades every element to transparent but does not reset scales or stop running sequences.
 */
using Holoville.HOTween;
using UnityEngine;

public class ChallengeTopBar : MonoBehaviour
{
	public GameObject ChallengeName;
	public GameObject ChallengeName_Lable;
	public GameObject ChallengeName_Tab;
	public GameObject Scores;
	public GameObject Scores_lable;
	public UILabel Scores_lable_lable;
	public GameObject Scores_tab;
	public GameObject Bar;
	public GameObject logo;
	public GameObject Medals;
	public GameObject Medals_Gold;
	public GameObject Medals_Silver;
	public GameObject Medals_Bronze;
	public GameObject TimeLable;
	public UILabel TimeLable_lable;
	public float time;
	public float GoldTarget;
	public float SilverTarget;
	public float BronzeTarget;
	public UIFilledSprite Gold_Sprite;
	public UIFilledSprite Silver_Sprite;
	public UIFilledSprite Bronze_Sprite;
	public bool update;
	public int mode;
	
	private Sequence sequence;
	private Sequence sequenceMedals;
	
	/// <summary>
	/// Replaces any inspector-assigned label and sprite references with components fetched from the
	/// linked GameObjects, so those GameObjects must be assigned before the scene starts.
	/// </summary>
	private void Awake()
	{
		TimeLable_lable = TimeLable.GetComponent<UILabel>();
		Scores_lable_lable = Scores_lable.GetComponent<UILabel>();
		Gold_Sprite = Medals_Gold.GetComponent<UIFilledSprite>();
		Silver_Sprite = Medals_Silver.GetComponent<UIFilledSprite>();
		Bronze_Sprite = Medals_Bronze.GetComponent<UIFilledSprite>();
	}
	
	public void Show()
	{
		// When the stored H2HMode value is 1, the bar stays in whatever state it was in and no
		// sequence is built.
		if (DData.GetInt("H2HMode") == 1) {
			return;
		}
		print("ShowShowShowShowShowShowShow");
		// Scales are reset first so that every tween in the sequence starts from a known state,
		// even if Show runs more than once.
		Bar.transform.localScale = new Vector3(70f, 50f, 0f);
		ChallengeName_Tab.transform.localScale = new Vector3(5f, 36f, 0f);
		ChallengeName_Tab.transform.localScale = new Vector3(5f, 36f, 0f);
		Scores_tab.transform.localScale = new Vector3(5f, 36f, 0f);
		logo.transform.localScale = Vector3.zero;
		sequence = new Sequence(new SequenceParms());
		// This tweens to the scale just set, so it acts as a 0.4 s pause before the bar widens in
		// the next appended step.
		sequence.Append(HOTween.To(Bar.transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(70f, 50f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Append(HOTween.To(Bar.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(587f, 50f, 0f)).Ease(EaseType.EaseInOutExpo)));
		// Insert times are absolute offsets from the start of the sequence, so these overlap the
		// appended bar steps instead of following them.
		sequence.Insert(0.3f, HOTween.To(Bar.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.1f, HOTween.To(logo.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(114f, 31f, 0f)).Ease(EaseType.EaseOutBack)));
		sequence.Insert(0f, HOTween.To(logo.GetComponent<UIColorAnimator>(), 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.5f, HOTween.To(ChallengeName_Tab.transform, 0.7f, new TweenParms().Prop("localScale", new Vector3(246f, 32f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.5f, HOTween.To(ChallengeName_Tab.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.8f, HOTween.To(ChallengeName_Lable.GetComponent<UIColorAnimator>(), 0.75f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.5f, HOTween.To(Scores_tab.transform, 0.7f, new TweenParms().Prop("localScale", new Vector3(116f, 32f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.5f, HOTween.To(Scores_tab.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.8f, HOTween.To(Scores_lable.GetComponent<UIColorAnimator>(), 0.75f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.8f, HOTween.To(TimeLable.GetComponent<UIColorAnimator>(), 0.75f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		// The logo fades in at 0 s and pops at 0.1 s, then fades out from 1.1 s, ending at about
		// 1.6 s.
		sequence.Insert(1.1f, HOTween.To(logo.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInExpo)));
		sequence.Play();
	}
	
	/// <summary>
	/// Pops the three medals in after the header animation, starting them either full or empty
	/// depending on startFullMedals.
	/// </summary>
	public void ShowMedals(bool startFullMedals)
	{
		Medals_Gold.transform.localScale = Vector3.zero;
		Medals_Silver.transform.localScale = Vector3.zero;
		Medals_Bronze.transform.localScale = Vector3.zero;
		// Base offset of 1.2 s, so gold appears at 1.3 s, silver at 1.4 s and bronze at 1.5 s.
		float delay = 1.2f;
		if (startFullMedals) {
			Gold_Sprite.fillAmount = 1f;
			Silver_Sprite.fillAmount = 1f;
			Bronze_Sprite.fillAmount = 1f;
		} else {
			Gold_Sprite.fillAmount = 0f;
			Silver_Sprite.fillAmount = 0f;
			Bronze_Sprite.fillAmount = 0f;
		}
		sequenceMedals = new Sequence(new SequenceParms());
		sequenceMedals.Insert(delay + 0.3f, HOTween.To(Medals_Bronze.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequenceMedals.Insert(delay + 0.3f, HOTween.To(Medals_Bronze.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(62f, 62f, 0f)).Ease(EaseType.EaseOutBack)));
		sequenceMedals.Insert(delay + 0.2f, HOTween.To(Medals_Silver.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequenceMedals.Insert(delay + 0.2f, HOTween.To(Medals_Silver.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(62f, 62f, 0f)).Ease(EaseType.EaseOutBack)));
		sequenceMedals.Insert(delay + 0.1f, HOTween.To(Medals_Gold.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequenceMedals.Insert(delay + 0.1f, HOTween.To(Medals_Gold.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(62f, 62f, 0f)).Ease(EaseType.EaseOutBack)));
		sequenceMedals.Play();
	}
	
	/// <summary>
	/// Time-based fill, where less time is better: gold empties as time approaches GoldTarget, then
	/// silver empties, then bronze. Each target must be larger than the one before it, and
	/// GoldTarget must be nonzero.
	/// </summary>
	private void Update()
	{
		if (!update) {
			return;
		}
		if (mode == 1) {
			// Example: GoldTarget 30 and time 15 give (30-15)/30 = 0.5.
			Gold_Sprite.fillAmount = (GoldTarget - time) / GoldTarget;
			// Simplifies to (SilverTarget - time)/(SilverTarget - GoldTarget). With SilverTarget
			// 45 and GoldTarget 30, time 40 gives 5/15 ≈ 0.33; results outside 0..1 are passed
			// through unchanged.
			Silver_Sprite.fillAmount = (SilverTarget - GoldTarget + -(time - GoldTarget)) / (SilverTarget - GoldTarget);
			Bronze_Sprite.fillAmount = (BronzeTarget - SilverTarget + -(time - SilverTarget)) / (BronzeTarget - SilverTarget);
		}
		if (mode == 5) {
			Gold_Sprite.fillAmount = (GoldTarget - time) / GoldTarget;
			Silver_Sprite.fillAmount = (SilverTarget - GoldTarget + -(time - GoldTarget)) / (SilverTarget - GoldTarget);
			Bronze_Sprite.fillAmount = (BronzeTarget - SilverTarget + -(time - SilverTarget)) / (BronzeTarget - SilverTarget);
		}
	}
	
	public void UpdateScore(string score)
	{
		Scores_lable_lable.text = score;
	}
	
	/// <summary>
	/// Score-based fill, where more is better and the thresholds rise from bronze to silver to
	/// gold. It also writes the score into the label.
	/// </summary>
	public void UpdateScore(int score)
	{
		print("UpdateScore" + score);
		Scores_lable_lable.text = score.ToString();
		if (score != 0) {
			float time = 0.4f;
			// BronzeTarget is a float, so this is float division. Example with targets 10/20/30
			// and score 15: bronze 1.5, silver 0.5, gold -0.5, with no clamping here.
			HOTween.To(Bronze_Sprite, time, new TweenParms().Prop("fillAmount", score / BronzeTarget).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Silver_Sprite, time, new TweenParms().Prop("fillAmount", (score - BronzeTarget) / (SilverTarget - BronzeTarget)).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Gold_Sprite, time, new TweenParms().Prop("fillAmount", (score - SilverTarget) / (GoldTarget - SilverTarget)).Ease(EaseType.EaseInOutExpo));
		} else {
			HOTween.To(Bronze_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Silver_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Gold_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
		}
	}
	
	/// <summary>
	/// Uses the same medal fill rule as UpdateScore(int) but leaves the score label untouched.
	/// </summary>
	public void UpdateMedals(int score)
	{
		print("UpdateMedals" + score);
		if (score != 0) {
			float time = 0.4f;
			HOTween.To(Bronze_Sprite, time, new TweenParms().Prop("fillAmount", score / BronzeTarget).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Silver_Sprite, time, new TweenParms().Prop("fillAmount", (score - BronzeTarget) / (SilverTarget - BronzeTarget)).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Gold_Sprite, time, new TweenParms().Prop("fillAmount", (score - SilverTarget) / (GoldTarget - SilverTarget)).Ease(EaseType.EaseInOutExpo));
		} else {
			HOTween.To(Bronze_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Silver_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
			HOTween.To(Gold_Sprite, 1f, new TweenParms().Prop("fillAmount", 0f).Ease(EaseType.EaseInOutExpo));
		}
	}
	
	/// <summary>
	/// Fades every element to transparent over 0.75 s; scales and fill amounts keep their current
	/// values.
	/// </summary>
	public void hide()
	{
		print("PLAYBACK");
		float time = 0.75f;
		HOTween.To(Bar.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo));
		HOTween.To(logo.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo));
		HOTween.To(ChallengeName_Tab.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo));
		HOTween.To(ChallengeName_Lable.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(Scores_tab.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInOutExpo));
		HOTween.To(Scores_lable.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(Medals_Bronze.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(Medals_Silver.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(Medals_Gold.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
		HOTween.To(TimeLable.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo));
	}
	
	/// <summary>
	/// Splits seconds into minutes and seconds without zero padding, so 125 gives "2:5".
	/// </summary>
	private string floatToTime(float time)
	{
		// The multiplier is 1/60.
		int minutes = Mathf.FloorToInt(time * 0.016666668f);
		int seconds = Mathf.FloorToInt(time - minutes * 60f);
		return minutes.ToString() + ":" + seconds.ToString();
	}
}
