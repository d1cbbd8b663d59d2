using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One tournament, on its own object: texts, prizes, rules, its teams and groups, and its schedule.
/// Each schedule entry is a round object under this one, holding a TournamentMatchDetails and one
/// TournamentMatch child a fixture; the last entry is the end node, so a schedule of n entries has
/// n - 1 rounds. The group rounds come first, and each of them also carries a TournamentGroupStore.
/// </summary>
public class Tournament : MonoBehaviour {

	/// <summary>
	/// The venues, in pairs of day and night from City to the World Cup stadium, then the ice rink.
	/// </summary>
	public enum StadiumsAll {
		City_Day,
		City_Night,
		OutDoor_Dirt_Day,
		OutDoor_Dirt_Night,
		OutDoor_Grass_Day,
		OutDoor_Grass_Night,
		Stadium_Euro_Day,
		Stadium_Euro_Night,
		Stadium_WC_Day,
		Stadium_WC_Night,
		Stadium_Ice,
	}

	public string Name;
	public string Description;

	/// <summary>
	/// Prefix of every save key of this tournament: its win count and its fixtures' results.
	/// </summary>
	public string SAVECODE;

	public int Prize;
	public int GoldenBallPrize;
	public int trophyID;

	/// <summary>
	/// Times the player has won it, loaded and saved by TournamentMgr.
	/// </summary>
	public int winCount;

	public float MatchLength = 180;
	public UpgradeCarNode.Spec spec;

	public bool isWC;
	public bool LeagueTournament;
	public bool LadderTournament;

	public GameObject[] _MatchSchedule;
	public TournamentGroupStore[] _GroupGameSchedule = new TournamentGroupStore[0];
	public List<TournamentGroup> _TournamentGroups = new List<TournamentGroup>();

	public TournamentTeams[] _TournamentTeams;
	public TournamentTeams playersTeam;

	public TournamentSet _TournamentDifficulty = new TournamentSet();

	public string getNameHigh()
	{
		return Name.ToUpper();
	}

	public string getDescription()
	{
		return Description;
	}

	/// <summary>
	/// The pitch of the first round: 0 city, 1 dirt, 2 grass, 3 stadium (Euro, World Cup or ice).
	/// </summary>
	public int getStadium()
	{
		StadiumsAll stadium = _MatchSchedule[0].GetComponent<TournamentMatchDetails>().stadium;
		return Mathf.Min((int)stadium / 2, 3);
	}
}
