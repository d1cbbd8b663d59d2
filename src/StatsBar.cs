/*
 * Shows one chosen statistic as a localized name label and a value label, both filled once in
 * Start. The name comes from Language.Get, with the enum member's name as the key in the "STATS"
 * section. The value is read from the matching static property of StatsTracker. The labels are not
 * refreshed later, so a change made while the bar is shown does not appear.
 */
using UnityEngine;

public class StatsBar : MonoBehaviour {
	/// <summary>
	/// Numbering starts at 1. A stat value of 0 matches no case in Start, so both labels keep their
	/// existing text.
	/// </summary>
	public enum Stats {
		GoalDif = 1,
		GoalsScored = 2,
		GoalsAgainst = 3,
		MatchWins=4,
		MatchLoses = 5,
		MatchDraws = 6,
		GoalsScoredExtraTime = 7,
		GoldenGoalsScored = 8,
		TwoXGoalsScored=9,
		BoostUsed = 10,
		CashEarnt = 11,
		CashSpent = 12,
		BallsEarnt = 13,
		BallsSpent = 14
	}
	/// <summary>
	/// Picks both the translation key and the StatsTracker property that Start displays.
	/// </summary>
	public Stats stat;
	public UILabel NameLabel;
	public UILabel StatLabel;

	// Use this for initialization
	void Start () {
		switch (stat){
		case Stats.GoalDif:
			// The key is the enum member's name, so renaming a member changes which translation is
			// looked up.
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.GoalDif.ToString();
			// Only positive differences get a sign added, so 3 shows "+3". Negative values already
			// carry "-" from ToString, and 0 shows as "0".
			if (StatsTracker.GoalDif >0){
				StatLabel.text = "+"+StatLabel.text;	
			}
			break;
		case Stats.GoalsScored:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.GoalsScored.ToString();																		
			break;
		case Stats.GoalsAgainst:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.GoalsAgainst.ToString();																		
			break;
		// The enum name and the property name differ here: the key is "MatchWins" while the value
		// comes from Wins. MatchLoses and MatchDraws work the same way.
		case Stats.MatchWins:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.Wins.ToString();																		
			break;
		case Stats.MatchLoses:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.Loses.ToString();																		
			break;
		case Stats.MatchDraws:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.Draws.ToString();																		
			break;
		case Stats.GoalsScoredExtraTime:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.GoalsScoredExtraTime.ToString();																		
			break;
		case Stats.GoldenGoalsScored:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.GoldenGoalsScored.ToString();																		
			break;
		case Stats.TwoXGoalsScored:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.TwoXGoalsScored.ToString();																		
			break;	
		case Stats.BoostUsed:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.BoostUsed.ToString();																		
			break;		
		case Stats.CashEarnt:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.CashEarnt.ToString();																		
			break;
		case Stats.CashSpent:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.CashSpent.ToString();																		
			break;
		case Stats.BallsEarnt:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.BallsEarnt.ToString();																		
			break;
		case Stats.BallsSpent:
			NameLabel.text = Language.Get(stat.ToString(), "STATS");
			StatLabel.text = StatsTracker.BallsSpent.ToString();																		
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
