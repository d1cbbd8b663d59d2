using UnityEngine;
using System.Collections;

////////////////////////////////////////////////////////////
////////////////////// TOURNAMENT OVERVIEW CARD SCRIPT
////////////////////////////////////////////////////////////
public class TournamentOverViewCard : MonoBehaviour {

	// the row prefabs: one divider a round, one match row a fixture
	public             TournamentOverViewCardSetup Setup = new TournamentOverViewCardSetup();

	// the table the rows are instantiated into
	public             Transform hook;

	// what the overview menu last opened this card for
	public             string TitleLable;
	public             Tournament __Tournament;
	public             int stage;
	public             int groupID;

	//////////////////////////////////////////
	///   lists every round of the tournament with its fixtures, after delay seconds
	///
	public void SetupFixtures(Tournament _Tournament, float delay) {
		__Tournament = _Tournament;
		StartCoroutine(SetupFixturesAfter(delay));
	}

	IEnumerator SetupFixturesAfter(float delay) {
		yield return new WaitForSeconds(delay);

		// close ALL rows; Destroy takes effect at the end of the frame, so the new rows wait for it
		for (int i = 0; i < hook.childCount; i++) {
			Destroy(hook.GetChild(i).gameObject);
		}
		yield return new WaitForEndOfFrame();

		// rows are named round then match number, so the table keeps them in schedule order
		int roundNumber = 0;
		foreach (GameObject _MatchScheduleGO in __Tournament._MatchSchedule) {
			// the end node holds no fixtures
			if (_MatchScheduleGO.GetComponent<TournamentEndNode>() != null) {
				continue;
			}
			TournamentMatchDetails _TournamentMatchDetails = _MatchScheduleGO.GetComponent<TournamentMatchDetails>();
			TournamentOverviewCardDivider divider = AddRow(Setup.DividerPrefab, roundNumber.ToString("00")).GetComponent<TournamentOverviewCardDivider>();
			if (_TournamentMatchDetails.roundNameOverride) {
				divider.lable.text = _TournamentMatchDetails.nameOverride;
			} else {
				divider.lable.text = Language.Get("ROUND_LOW", "MAIN_MENU") + " " + (roundNumber + 1);
			}

			int matchNumber = 0;
			foreach (Transform _TournamentMatchGO in _MatchScheduleGO.transform) {
				TournamentMatch _TournamentMatch = _TournamentMatchGO.GetComponent<TournamentMatch>();
				TournamentOverviewCardMatch row = AddRow(Setup.MatchPrefab, roundNumber.ToString("00") + "_" + matchNumber.ToString("00")).GetComponent<TournamentOverviewCardMatch>();

				row.Team1Lable.text = TeamName(_TournamentMatch.Team1);
				row.Team2Lable.text = TeamName(_TournamentMatch.Team2);
				row.team1Sprite.spriteName = _TournamentMatch.Team1 ? "FlagBadges_" + _TournamentMatch.Team1.name_long : string.Empty;
				row.team2Sprite.spriteName = _TournamentMatch.Team2 ? "FlagBadges_" + _TournamentMatch.Team2.name_long : string.Empty;

				// scores only once played
				row.Score1Lable.text = _TournamentMatch.played ? _TournamentMatch.team1Goals.ToString() : string.Empty;
				row.Score2Lable.text = _TournamentMatch.played ? _TournamentMatch.team2Goals.ToString() : string.Empty;
				matchNumber++;
			}
			roundNumber++;
		}
		hook.GetComponent<UITable>().repositionNow = true;
	}

	GameObject AddRow(GameObject prefab, string rowName) {
		GameObject _go = Instantiate(prefab) as GameObject;
		_go.name                    = rowName;
		_go.transform.parent        = hook;
		_go.transform.localPosition = Vector3.zero;
		_go.transform.localScale    = Vector3.one;
		return _go;
	}

	// a team not decided yet reads "??"; names follow the other tournament screens (the player's own
	// name, translated national teams, AltTeam for a namesake of the player's team)
	string TeamName(TournamentTeams team) {
		if (team == null) {
			return "??";
		}
		if (team.playersTeam) {
			if (__Tournament.isWC) {
				return Language.Get(TournamentMgr.instance.customPlayersInterTeam, "INTER_TEAMS");
			}
			return TournamentMgr.instance.customPlayersTeamName;
		}
		if (!__Tournament.isWC) {
			return team.name_long;
		}
		if (team.name_long == TournamentMgr.instance.customPlayersInterTeam) {
			return Language.Get(TournamentMgr.instance.AltTeam.name_long, "INTER_TEAMS");
		}
		return Language.Get(team.name_long, "INTER_TEAMS");
	}
}
