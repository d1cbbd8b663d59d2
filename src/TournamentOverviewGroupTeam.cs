/*
 * Animates one team's row in a group table across four columns: goals for, goals against, goal
 * difference and points. A caller sets each column's shown value and new value, then calls
 * runUpdate. runUpdate writes the signed change into that column's Add label, fades the label in,
 * then slides it left while fading it out. Tween callbacks then swap the main label to the new
 * number. KnockOut and Pass tint the row red or green four seconds after they are called.
 */
using UnityEngine;
using Holoville.HOTween;

public class TournamentOverviewGroupTeam : MonoBehaviour {

	public TournamentTeams      team;

	public UILabel              teamName;
	/// <summary>
	/// Background bar whose UIColorAnimator colour KnockOut and Pass tween.
	/// </summary>
	public GameObject           backBar;
	
	/// <summary>
	/// Each column repeats this group of five: the main label, the Add label for the signed change,
	/// the shown value, the target value, and the difference runUpdate computes from the two
	/// values.
	/// </summary>
	public UILabel              GoalFor_Score;
	public UILabel              GoalFor_ScoreAdd;
	/// <summary>
	/// Value the main label currently stands for; runUpdate subtracts it from GoalFor_ScoreValueNew
	/// and does not change it.
	/// </summary>
	public int                  GoalFor_ScoreValue;
	/// <summary>
	/// Target value that updateGoalFor_Score writes into GoalFor_Score once the change has been
	/// shown.
	/// </summary>
	public int                  GoalFor_ScoreValueNew;
	/// <summary>
	/// Set by runUpdate; for example, a shown 3 and a new 5 give 2.
	/// </summary>
	public int                  GoalFor_ScoreAddValue;
	public UILabel              GoalAgainst_Score;
	public UILabel              GoalAgainst_ScoreAdd;
	public int                  GoalAgainst_ScoreValue;
	public int                  GoalAgainst_ScoreValueNew;
	public int                  GoalAgainst_ScoreAddValue;
	public UILabel              GoalDif_Score;
	public UILabel              GoalDif_ScoreAdd;
	public int                  GoalDif_ScoreValue;
	public int                  GoalDif_ScoreValueNew;
	public int                  GoalDif_ScoreAddValue;
	public UILabel              GoalPts_Score;
	public UILabel              GoalPts_ScoreAdd;
	public int                  GoalPts_ScoreValue;
	public int                  GoalPts_ScoreValueNew;
	public int                  GoalPts_ScoreAddValue;

	public LagPosition          lag;
	
	/// <summary>
	/// Both values of every column must be set before this is called. The differences and Add texts
	/// are computed straight away, but the main labels only change later, from tween callbacks.
	/// Each Add label and main label needs a UIColorAnimator component for the colour tweens.
	/// </summary>
	public void runUpdate() {
		// Each difference is New minus old and can be negative; a drop from 7 points to 6 gives
		// -1.
		GoalFor_ScoreAddValue       = GoalFor_ScoreValueNew-GoalFor_ScoreValue;
		GoalAgainst_ScoreAddValue   = GoalAgainst_ScoreValueNew-GoalAgainst_ScoreValue;
		GoalDif_ScoreAddValue       = GoalDif_ScoreValueNew-GoalDif_ScoreValue;
		GoalPts_ScoreAddValue       = GoalPts_ScoreValueNew-GoalPts_ScoreValue;

		// Positive changes get an explicit plus sign. Zero shows as "0", and negatives keep the
		// minus that ToString already gives, so 2 becomes "+2" and -1 stays "-1".
		if (GoalFor_ScoreAddValue > 0) {
			GoalFor_ScoreAdd.text = "+" + GoalFor_ScoreAddValue.ToString();
		} else {
			GoalFor_ScoreAdd.text = "" +   GoalFor_ScoreAddValue.ToString();
		}
		if (GoalAgainst_ScoreAddValue > 0) {
			GoalAgainst_ScoreAdd.text = "+" + GoalAgainst_ScoreAddValue.ToString();
		} else {
			GoalAgainst_ScoreAdd.text = "" +   GoalAgainst_ScoreAddValue.ToString();
		}
		if (GoalDif_ScoreAddValue > 0) {
			GoalDif_ScoreAdd.text = "+" + GoalDif_ScoreAddValue.ToString();
		} else {
			// Gives the same text as the other columns, just without the empty-string prefix.
			GoalDif_ScoreAdd.text = GoalDif_ScoreAddValue.ToString();
		}
		if (GoalPts_ScoreAddValue > 0) {
			GoalPts_ScoreAdd.text = "+" + GoalPts_ScoreAddValue.ToString();
		} else {
			GoalPts_ScoreAdd.text = "" +   GoalPts_ScoreAddValue.ToString();
		}



		// One sequence holds every column's tweens at absolute start times, so the columns overlap
		// rather than run one after another.
		Sequence _mySequence = new Sequence(
			new SequenceParms()
				.AutoKill(false)
				);

		// time is the base delay before the Add labels fold away. stagger shifts each column and
		// drops by 0.1 per column, from 0.4 for goals-for to 0.1 for points, so points moves first
		// and goals-for last.
		float time = 1f;
		float stagger = 0.4f;


		// FOR
		_mySequence.Insert(0.25f+stagger, HOTween.To(GoalFor_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
                                                     new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutElastic)));

		// Timing for goals-for, with time 1 and stagger 0.4: the Add label fades to white from
		// 0.65s to 1.15s. At 2.4s it slides 20 units left and fades to clear by 2.9s, when
		// updateGoalFor_Score writes the new total.
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalFor_ScoreAdd.transform, 0.5f, 
		                                                   new TweenParms().Prop("localPosition", GoalFor_ScoreAdd.transform.localPosition + (Vector3.left*20)).Ease(EaseType.EaseOutElastic)));

		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalFor_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                                   new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutElastic).OnComplete(updateGoalFor_Score)));


		// The main label fades out from 2.5s to 2.9s and back in from 2.9s to 3.15s, so the text
		// swap lands while the label is invisible.
		_mySequence.Insert(time + 1.1f + stagger, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), 0.4f, 
		                                                    new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));

		_mySequence.Insert(time + 1.5f + stagger, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), 0.25f, 
		                                                     new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));



		// AGAINST
		stagger = 0.3f;

		// Goals-against repeats the same steps 0.1s earlier, with its Add label fading in from
		// 0.55s.
		_mySequence.Insert(0.25f+stagger, HOTween.To(GoalAgainst_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                             new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalAgainst_ScoreAdd.transform, 0.5f, 
		                                                   new TweenParms().Prop("localPosition", GoalAgainst_ScoreAdd.transform.localPosition + (Vector3.left*20)).Ease(EaseType.EaseOutElastic)));
		
		// This column's text swap comes from updateGoalAgainst, when the Add label finishes fading
		// out at 2.8s.
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalAgainst_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                                   new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutElastic).OnComplete(updateGoalAgainst)));
		
		
		_mySequence.Insert(time + 1.1f + stagger, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), 0.4f, 
		                                                     new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
		
		_mySequence.Insert(time + 1.5f + stagger, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), 0.25f, 
		                                                     new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

		// Unlike goals-for, this column also pulses: localScale grows to 32 over 1s from 2.3s,
		// then eases to 28 over 2.5s from 3.3s. Both are absolute sizes, so whatever scale the
		// label had before ends as 28.
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalAgainst_Score.transform, 1, 
		                                                   new TweenParms().Prop("localScale", new Vector3(32,32,32)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + 2f + stagger, HOTween.To(GoalAgainst_Score.transform, 2.5f, 
		                                                   new TweenParms().Prop("localScale", new Vector3(28,28,28)).Ease(EaseType.EaseOutElastic)));



		// DIFF
		stagger = 0.2f;
		
		// Difference column at stagger 0.2; updateGoalDif_Score writes its text at 2.7s.
		_mySequence.Insert(0.25f+stagger, HOTween.To(GoalDif_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                             new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalDif_ScoreAdd.transform, 0.5f, 
		                                                   new TweenParms().Prop("localPosition", GoalDif_ScoreAdd.transform.localPosition + (Vector3.left*20)).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalDif_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                                   new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutElastic).OnComplete(updateGoalDif_Score)));
		
		
		_mySequence.Insert(time + 1.1f + stagger, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), 0.4f, 
		                                                     new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
		
		_mySequence.Insert(time + 1.5f + stagger, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), 0.25f, 
		                                                     new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		
		// Same scale pulse as goals-against, 0.1s earlier.
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalDif_Score.transform, 1, 
		                                                   new TweenParms().Prop("localScale", new Vector3(32,32,32)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + 2f + stagger, HOTween.To(GoalDif_Score.transform, 2.5f, 
		                                                   new TweenParms().Prop("localScale", new Vector3(28,28,28)).Ease(EaseType.EaseOutElastic)));




		// PTS
		stagger = 0.1f;
		
		// Points column at stagger 0.1, the first to start; updateGoalPts_Score fires at 2.6s.
		_mySequence.Insert(0.25f+stagger, HOTween.To(GoalPts_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                             new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalPts_ScoreAdd.transform, 0.5f, 
		                                                   new TweenParms().Prop("localPosition", GoalPts_ScoreAdd.transform.localPosition + (Vector3.left*20)).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalPts_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, 
		                                                   new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutElastic).OnComplete(updateGoalPts_Score)));
		
		
		_mySequence.Insert(time + 1.1f + stagger, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), 0.4f, 
		                                                     new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
		
		_mySequence.Insert(time + 1.5f + stagger, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), 0.25f, 
		                                                     new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		
		_mySequence.Insert(time + 1f + stagger, HOTween.To(GoalPts_Score.transform, 1, 
		                                                   new TweenParms().Prop("localScale", new Vector3(32,32,32)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + 2f + stagger, HOTween.To(GoalPts_Score.transform, 2.5f, 
		                                                   new TweenParms().Prop("localScale", new Vector3(28,28,28)).Ease(EaseType.EaseOutElastic)));







		// Playing starts the clock that every Insert offset above is measured from.
		_mySequence.Play();
	}

	/// <summary>
	/// Four seconds after the call, tints all four main score labels and the team name dark red and
	/// the back bar a deeper red, each over 0.5s with an elastic ease. It does not touch the Add
	/// labels or any text.
	/// </summary>
	public void KnockOut() {
		print("KNock Out");
		
		Sequence _mySequence = new Sequence(
			new SequenceParms()
			.AutoKill(false)
			);
		
		float time = 0f;
		// With time at 0, stagger is the whole delay, so every tween here starts at 4s.
		float stagger = 4f;
		

		_mySequence.Insert(time + stagger, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.1f,0.1f)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + stagger, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.1f,0.1f)).Ease(EaseType.EaseOutElastic)));

		_mySequence.Insert(time + stagger, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.1f,0.1f)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + stagger, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.1f,0.1f)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + stagger, HOTween.To(teamName.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.2f,0.2f)).Ease(EaseType.EaseOutElastic)));
		_mySequence.Insert(time + stagger, HOTween.To(backBar.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.5f,0.0f,0f)).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Play();
	}

	/// <summary>
	/// Same 4s delay as KnockOut, but only the back bar turns green; the labels keep their colours.
	/// </summary>
	public void Pass() {
		print("Pass");
		
		Sequence _mySequence = new Sequence(
			new SequenceParms()
			.AutoKill(false)
			);
		
		float time = 0f;
		float stagger = 4f;

		_mySequence.Insert(time + stagger, HOTween.To(backBar.GetComponent<UIColorAnimator>(), 0.5f, 
		                                              new TweenParms().Prop("color", new Color(0.0f,0.5f,0f)).Ease(EaseType.EaseOutElastic)));
		
		_mySequence.Play();
	}

	private void updateMainScore() {
	}

	/// <summary>
	/// Tween callbacks that copy a column's target value into its main label. They ignore the shown
	/// values, so calling one twice gives the same text.
	/// </summary>
	private void updateGoalFor_Score() {
		GoalFor_Score.text = GoalFor_ScoreValueNew.ToString();
	}
	private void updateGoalAgainst() {
		GoalAgainst_Score.text = GoalAgainst_ScoreValueNew.ToString();
	}
	private void updateGoalDif_Score() {
		GoalDif_Score.text = GoalDif_ScoreValueNew.ToString();
	}
	private void updateGoalPts_Score() {
		GoalPts_Score.text = GoalPts_ScoreValueNew.ToString();
	}
}
