/*
 * Holds the current match's configuration and progress as static fields, so every script reads and
 * writes one shared copy that survives scene loads and is not shown in the inspector. ResetSetting
 * puts most of them back to their declared defaults before a new match. LOAD and SAVE persist only
 * two of the player-one boost counters through DData. The MonoBehaviour adds no behaviour of its
 * own, since its Awake is empty.
 */
using UnityEngine;

public class MatchSettings : MonoBehaviour
{
	public static bool onlineMatch=false;
	
	public static float matchLength=180;
	public static int matchScoreTeam1=0;
	public static int matchScoreTeam2=0;
	
	public static int matchBallType=0;	
	
	public static int AISkill=0;	

	public static float AIFuckUp=0;	
	
	public static bool AiCanHandBreak=false;
	public static bool AiCanDribble=false;
	
	public static float AIResponseTime=10;
	public static float ThrottleLimit=1;
	
	public static int PlayerAssist=0;
	public static float AIPerformance=0;
	
	public static string team1Name="NAN";
	public static string team2Name="NAN";
	public static string team1NameLong="NotSet Team1";
	public static string team2NameLong="NotSet Team2";
	
	public static string team1NameLongFlag="NotSet Team1";
	public static string team2NameLongFlag="NotSet Team2";
	public static string TournamentName=string.Empty;
	public static string TournamentRoundName=string.Empty;
	
	public static bool multiplayer=false;
	public static bool boostEnabled=false;
	
	/// <summary>
	/// player1BoostMaxExtra is the only boost limit that LOAD and SAVE store; player1BoostMax is
	/// reset to zero here and in ResetSetting but never saved.
	/// </summary>
	public static int player1BoostCount=0;
	public static int player1BoostMax=0;
	public static int player1BoostMaxExtra=0;
	public static int player2BoostCount=0;
	
	public static bool	QuarterFinal	=false;
	public static bool	SemiFinal	=false;
	public static bool	Final	=false;
	public static bool	overTime	=false;
		
	public static bool	matchEnded	=false;
	
	public static int	MatchType	= 0;//0 normal 1 goal missed1 2 handbrake 3 header finish
	
	public static GameObject _ChallengeSetup;
	
	public static bool requiresMatchBall=true;
	
	public static bool quickRestart=false;
	
	public static bool paused =false;
	public static bool unlimitedBoost=false;
	
	public static int H2HBallNumber=0;
	
	
	public static bool challengeFinished=false;
	public static bool JustPassedGold=false;
	public static bool JustPassedSilver=false;
	public static bool JustPassedBronze=false;
	public static bool BestImproved=false;
	
	public static float decalBonus=0;
	
	/// <summary>
	/// Restores defaults field by field. AIFuckUp, AiCanHandBreak, AiCanDribble, AIResponseTime,
	/// ThrottleLimit and the two team LongFlag names are not assigned here, so they keep whatever
	/// the last match left until other code sets them. A new static field needs a matching line
	/// here if it should be cleared between matches.
	/// </summary>
	public static void ResetSetting ()
	{
		MatchSettings.onlineMatch=false;
		
		MatchSettings.matchLength=180;
		MatchSettings.matchScoreTeam1=0;
		MatchSettings.matchScoreTeam2=0;
		
		MatchSettings.matchBallType=0;	
		
	
		MatchSettings.AISkill=0;	
	
		MatchSettings.AIPerformance=0;		
	
		MatchSettings.team1Name="NAN";
		MatchSettings.team2Name="NAN";
		MatchSettings.team1NameLong="NotSet Team1";
		MatchSettings.team2NameLong="NotSet Team2";
		
		MatchSettings.TournamentName=string.Empty;
		MatchSettings.TournamentRoundName=string.Empty;
		
		MatchSettings.PlayerAssist=0;
		MatchSettings.AIPerformance=0;
		
		MatchSettings.multiplayer=false;
		MatchSettings.boostEnabled=false;
		
		MatchSettings.player1BoostCount=0;
		MatchSettings.player1BoostMax=0;	
		MatchSettings.player1BoostMaxExtra=0;	
		MatchSettings.player2BoostCount=0;
		
		MatchSettings.QuarterFinal	=false;
		MatchSettings.SemiFinal	=false;
		MatchSettings.Final	=false;
		MatchSettings.overTime	=false;
			
		MatchSettings.matchEnded	=false;
				
		MatchSettings.MatchType	= 0;
		
		MatchSettings.requiresMatchBall=true;
		
		MatchSettings.quickRestart=false;
		MatchSettings.paused =false;
		
		MatchSettings.unlimitedBoost=false;
		
		MatchSettings.H2HBallNumber=0;
		
		// Dropping the reference keeps a later match from seeing the previous challenge's setup
		// object.
		MatchSettings._ChallengeSetup=null;
		MatchSettings.challengeFinished=false;
		MatchSettings.JustPassedGold=false;
		MatchSettings.JustPassedSilver=false;
		MatchSettings.JustPassedBronze=false;
		MatchSettings.BestImproved=false;
		MatchSettings.decalBonus=0;
	}
	
	void Awake()
	{
	
	}	
	
	/// <summary>
	/// The keys match the field names and must stay identical to those written by SAVE, or the
	/// saved boost counts will not be read back.
	/// </summary>
	public static void LOAD ()
	{
		player1BoostCount=DData.GetInt("player1BoostCount");
		player1BoostMaxExtra=DData.GetInt("player1BoostMaxExtra");
	}
	
	public static void SAVE()
	{
		DData.SetInt("player1BoostCount",player1BoostCount);
		DData.SetInt("player1BoostMaxExtra", player1BoostMaxExtra);
	}
	
}
