using UnityEngine;

/// <summary>
/// The head-to-head end screen: the match end screen plus each team's count of round wins.
/// </summary>
public class H2HMatchWinScreen : MatchWinScreen {

	public UILabel Team1Total;
	public UILabel Team2Total;
	public UITable totalTable;
}
