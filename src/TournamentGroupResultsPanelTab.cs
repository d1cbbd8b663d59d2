/*
 * Shows one row of a group results table, with goals for, goals against, goal difference and
 * points, and animates each column from an old value to a new one with a HOTween sequence. Callers
 * set each *_ScoreValue and *_ScoreValueNew pair and then call runUpdate. runUpdate fills the
 * labels with the old values and the signed changes, then schedules tween callbacks that swap in
 * the new values. KnockOut tints the row dark red, Pass tints its bar dark green, and
 * FindPlayerName turns the name green when it matches the player's custom team name.
 */
using UnityEngine;
using Holoville.HOTween;

public class TournamentGroupResultsPanelTab : MonoBehaviour {

    public TournamentTeams team;
    public UISprite flagSprite;
    public UILabel teamName;
    public GameObject backBar;
    public UILabel GoalFor_Score;
    public UILabel GoalFor_ScoreAdd;
    /// <summary>
    /// Old value, shown first by runUpdate and used as the base of the change; the New value below
    /// is written to the label later by a tween callback, and the Add value is New minus old.
    /// </summary>
    public int GoalFor_ScoreValue;
    public int GoalFor_ScoreValueNew;
    public int GoalFor_ScoreAddValue;
    
    /// <summary>
    /// The against, difference and points groups follow the same old, new and change pattern as
    /// goals for.
    /// </summary>
    public UILabel GoalAgainst_Score;
    public UILabel GoalAgainst_ScoreAdd;
    public int GoalAgainst_ScoreValue;
    public int GoalAgainst_ScoreValueNew;
    public int GoalAgainst_ScoreAddValue;

    public UILabel GoalDif_Score;
    public UILabel GoalDif_ScoreAdd;
    public int GoalDif_ScoreValue;
    public int GoalDif_ScoreValueNew;
    public int GoalDif_ScoreAddValue;

    public UILabel GoalPts_Score;
    public UILabel GoalPts_ScoreAdd;
    public int GoalPts_ScoreValue;
    public int GoalPts_ScoreValueNew;
    public int GoalPts_ScoreAddValue;

    public LagPosition lag;

    /// <summary>
    /// The custom name comes from the inter-team name when the selected tournament has isWC set,
    /// and from the team name otherwise; the comparison is exact and case-sensitive.
    /// </summary>
    public void FindPlayerName() {
        string pn = string.Empty;

        if (TournamentMgr.instance.SelectedTournament.isWC) {
            pn = TournamentMgr.instance.customPlayersInterTeam;
        } else {
            pn = TournamentMgr.instance.customPlayersTeamName;
        }

        if(teamName.text == pn) {
            // The colour is set directly, not tweened, so it applies at once; a row that does not
            // match is left unchanged.
            teamName.GetComponent<UIColorAnimator>().color = Color.green;
        }
    }
    
    public void Start() {
        
    }

    public void runUpdate() {
        // Changes are worked out before any label is touched; for example, points of 4 old and 7
        // new give 3, later shown as +3.
        GoalFor_ScoreAddValue = GoalFor_ScoreValueNew - GoalFor_ScoreValue;
        GoalAgainst_ScoreAddValue = GoalAgainst_ScoreValueNew - GoalAgainst_ScoreValue;
        GoalDif_ScoreAddValue = GoalDif_ScoreValueNew - GoalDif_ScoreValue;
        GoalPts_ScoreAddValue = GoalPts_ScoreValueNew - GoalPts_ScoreValue;
        // Main labels start on the old values, and the tween callbacks replace them with the New
        // values partway through the sequence.
        GoalFor_Score.text = GoalFor_ScoreValue.ToString();
        GoalAgainst_Score.text = GoalAgainst_ScoreValue.ToString();
        GoalDif_Score.text = GoalDif_ScoreValue.ToString();
        GoalPts_Score.text = GoalPts_ScoreValue.ToString();

        // Clearing first leaves the label empty when the change is zero; a negative value already
        // gets its minus sign from ToString, so only positives need a '+'.
        GoalFor_ScoreAdd.text = string.Empty;
        if (GoalFor_ScoreAddValue > 0) {
            GoalFor_ScoreAdd.text = "+" + GoalFor_ScoreAddValue.ToString();
        } else if(GoalFor_ScoreAddValue<0) {
            GoalFor_ScoreAdd.text = GoalFor_ScoreAddValue.ToString();
        }

        GoalAgainst_ScoreAdd.text = string.Empty;
        if (GoalAgainst_ScoreAddValue > 0) {
            GoalAgainst_ScoreAdd.text = "+" + GoalAgainst_ScoreAddValue.ToString();
        } else if (GoalAgainst_ScoreAddValue < 0) {
            GoalAgainst_ScoreAdd.text = GoalAgainst_ScoreAddValue.ToString();
        }

        GoalDif_ScoreAdd.text = string.Empty;
        if (GoalDif_ScoreAddValue > 0) {
            GoalDif_ScoreAdd.text = "+" + GoalDif_ScoreAddValue.ToString();
        } else if (GoalDif_ScoreAddValue < 0) {
            GoalDif_ScoreAdd.text = GoalDif_ScoreAddValue.ToString();
        }

        GoalPts_ScoreAdd.text = string.Empty;
        if (GoalPts_ScoreAddValue > 0) {
            GoalPts_ScoreAdd.text = "+" + GoalPts_ScoreAddValue.ToString();
        } else if (GoalPts_ScoreAddValue < 0) {
            GoalPts_ScoreAdd.text = GoalPts_ScoreAddValue.ToString();
        }

        // AutoKill(false) keeps the sequence after it ends. Tweens go in at absolute times from
        // Play, and delay stays 0. Each column has its own delayOffset, so the columns start 0.1s
        // apart: points at 3.1, difference 3.2, against 3.3 and for 3.4.
        Sequence sq = new Sequence(new SequenceParms().AutoKill(false));
        float delay = 0.0f;
        float delayOffset = 3.4f;
        // A zero change also takes the red branch, but its label is empty, so nothing coloured
        // shows.
        if (GoalFor_ScoreAddValue > 0) {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalFor_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.green).Ease(EaseType.EaseInOutExpo)));
        } else {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalFor_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInOutExpo)));
        }
        // The slide target is 20 units left of where the label is when runUpdate runs, so a second
        // call starts from wherever the first one left it.
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalFor_ScoreAdd.transform, 0.5f, new TweenParms().Prop("localPosition", GoalFor_ScoreAdd.transform.localPosition + (Vector3.left * 20)).Ease(EaseType.EaseInOutExpo)));
        // The change label fades from 1.0 to 1.5s past the offset, and its OnComplete writes the
        // new value into the main label.
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalFor_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo).OnComplete(updateGoalFor_Score)));

        // The main label fades over a window that also ends 1.5s past the offset. The number is
        // therefore swapped while the label is clear, then faded back to white over 0.25s.
        sq.Insert(delay + 1.1f + delayOffset, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
        sq.Insert(delay + 1.5f + delayOffset, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

        delayOffset = 3.3f;
        if (GoalAgainst_ScoreAddValue > 0) {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalAgainst_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.green).Ease(EaseType.EaseInOutExpo)));
        } else {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalAgainst_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInOutExpo)));
        }
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalAgainst_ScoreAdd.transform, 0.5f, new TweenParms().Prop("localPosition", GoalAgainst_ScoreAdd.transform.localPosition + (Vector3.left * 20)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalAgainst_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo).OnComplete(updateGoalAgainst)));

        sq.Insert(delay + 1.1f + delayOffset, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
        sq.Insert(delay + 1.5f + delayOffset, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        // Against, difference and points also get two scale tweens on the main label: one over
        // 1.0s from 1.0s past the offset, then one over 2.5s from 2.0s past it; goals for has
        // none.
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalAgainst_Score.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 22.0f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 2.0f + delayOffset, HOTween.To(GoalAgainst_Score.transform, 2.5f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 2.0f)).Ease(EaseType.EaseInOutExpo)));

        delayOffset = 3.2f;
        if (GoalDif_ScoreAddValue > 0) {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalDif_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.green).Ease(EaseType.EaseInOutExpo)));
        } else {
            sq.Insert(0.25f + delayOffset, HOTween.To(GoalDif_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInOutExpo)));
        }
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalDif_ScoreAdd.transform, 0.5f, new TweenParms().Prop("localPosition", GoalDif_ScoreAdd.transform.localPosition + (Vector3.left * 20)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalDif_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo).OnComplete(updateGoalDif_Score)));

        sq.Insert(delay + 1.1f + delayOffset, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
        sq.Insert(delay + 1.5f + delayOffset, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalDif_Score.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 22.0f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 2.0f + delayOffset, HOTween.To(GoalDif_Score.transform, 2.5f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 22.0f)).Ease(EaseType.EaseInOutExpo)));

        delayOffset = 3.1f;
        // The points change label is tweened to green with no sign check. The timeline at offset
        // 3.1: colour 3.35 to 3.85s, slide and fade 4.1 to 4.6s, main label clear 4.2 to 4.6s,
        // back to white 4.6 to 4.85s, and scale 4.1 to 5.1s, then 5.1 to 7.6s.
        sq.Insert(0.25f + delayOffset, HOTween.To(GoalPts_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.green).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalPts_ScoreAdd.transform, 0.5f, new TweenParms().Prop("localPosition", GoalPts_ScoreAdd.transform.localPosition + (Vector3.left * 20)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalPts_ScoreAdd.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo).OnComplete(updateGoalPts_Score)));

        sq.Insert(delay + 1.1f + delayOffset, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).OnComplete(updateGoalFor_Score)));
        sq.Insert(delay + 1.5f + delayOffset, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), 0.25f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sq.Insert(delay + 1.0f + delayOffset, HOTween.To(GoalPts_Score.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 22.0f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + 2.0f + delayOffset, HOTween.To(GoalPts_Score.transform, 2.5f, new TweenParms().Prop("localScale", new Vector3(22.0f, 22.0f, 22.0f)).Ease(EaseType.EaseInOutExpo)));
        

        sq.Play();
        
    }
    
    /// <summary>
    /// Tints the row dark red in 0.1s steps: points at 0.2s, then difference, against, for, the
    /// name at 0.6s and the back bar at 0.7s. Each tween runs 1s, and the bar gets a deeper shade.
    /// </summary>
    public void KnockOut() {
        print("KNock Out");
        Sequence sq = new Sequence(new SequenceParms().AutoKill(false));
        float delay = 0.0f;
        float offset = 0.1f;
        float time = 1.0f;
        sq.Insert(delay + offset + 0.1f, HOTween.To(GoalPts_Score.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + offset + 0.2f, HOTween.To(GoalDif_Score.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + offset + 0.3f, HOTween.To(GoalAgainst_Score.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + offset + 0.4f, HOTween.To(GoalFor_Score.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + offset + 0.5f, HOTween.To(teamName.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutExpo)));
        sq.Insert(delay + offset + 0.6f, HOTween.To(backBar.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.5f, 0.0f, 0.0f)).Ease(EaseType.EaseInOutExpo)));
        sq.Play();
    }

    /// <summary>
    /// Waits 4s after Play, then tints only the back bar dark green over 0.5s; the score labels
    /// keep their colours.
    /// </summary>
    public void Pass() {
        print("Pass");
        Sequence sq = new Sequence(new SequenceParms().AutoKill(false));
        float delay = 0.0f;
        float offset = 4.0f;
        float time = 0.5f;
        sq.Insert(delay + offset, HOTween.To(backBar.GetComponent<UIColorAnimator>(), time, new TweenParms().Prop("color", new Color(0.0f, 0.5f, 0.0f)).Ease(EaseType.EaseInOutExpo)));
        sq.Play();
    }

    private void updateMainScore() {

    }

    /// <summary>
    /// Each tween callback writes one column's New value into its main label. They leave the stored
    /// old values as they are, so a later runUpdate still measures the change from them unless the
    /// caller updates them.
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
