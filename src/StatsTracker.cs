/*
 * Static accessors over the DData store, one key per statistic. Each get and set goes straight to
 * DData with no caching. GoalDif is computed from two stored counts rather than saved.
 * GoalDifRecord keeps a rolling window of the six most recent values under six indexed keys.
 */
using UnityEngine;

public class StatsTracker : MonoBehaviour {

	/// <summary>
	/// Shifts the window one place toward index 0, dropping the oldest value and storing the new
	/// one at index 5. For example, [1,2,3,4,5,6] with 7 becomes [2,3,4,5,6,7].
	/// </summary>
	public static void GoalDifRecord(int newGoals){
		int[] record = new int[6];
		record[0] = DData.GetInt("goalDifRecord[0]");
		record[1] = DData.GetInt("goalDifRecord[1]");
		record[2] = DData.GetInt("goalDifRecord[2]");
		record[3] = DData.GetInt("goalDifRecord[3]");
		record[4] = DData.GetInt("goalDifRecord[4]");
		record[5] = DData.GetInt("goalDifRecord[5]");
		// All six values are read before any write, so the shift happens in memory and each key is
		// written exactly once.
		record[0] = record[1];
		record[1] = record[2];
		record[2] = record[3];
		record[3] = record[4];
		record[4] = record[5];
		record[5] = newGoals;
		DData.SetInt("goalDifRecord[0]", record[0]);
		DData.SetInt("goalDifRecord[1]", record[1]);
		DData.SetInt("goalDifRecord[2]", record[2]);
		DData.SetInt("goalDifRecord[3]", record[3]);
		DData.SetInt("goalDifRecord[4]", record[4]);
		DData.SetInt("goalDifRecord[5]", record[5]);
	}
	
	/// <summary>
	/// Returns a fresh array ordered oldest first, with the newest value at index 5.
	/// </summary>
	public static int[] GetGoalDifRecord(){
		int[] record = new int[6];		
		record[0] = DData.GetInt("goalDifRecord[0]");
		record[1] = DData.GetInt("goalDifRecord[1]");
		record[2] = DData.GetInt("goalDifRecord[2]");
		record[3] = DData.GetInt("goalDifRecord[3]");
		record[4] = DData.GetInt("goalDifRecord[4]");
		record[5] = DData.GetInt("goalDifRecord[5]");
		return record;
	}

	public static float TimePlayed	{
		get{ 
			return DData.GetFloat("STAT_TimePlayed");
		}
		set{
			DData.SetFloat("STAT_TimePlayed", value);
		}
	}

	/// <summary>
	/// There is no setter; the value changes only through GoalsScored and GoalsAgainst. With 12
	/// scored and 15 against, it returns -3.
	/// </summary>
	public static float GoalDif	{
		get{ 
			return GoalsScored - GoalsAgainst;
		}
	}

	/// <summary>
	/// Each property reads or writes its saved key directly. Changing a key string makes earlier
	/// saved values unreachable under the new key.
	/// </summary>
	public static int GoalsScored	{
		get{ 
			return DData.GetInt("STAT_GoalsScored");
		}
		set{
			DData.SetInt("STAT_GoalsScored", value);
		}
	}

	public static int GoalsAgainst	{
		get{ 
			return DData.GetInt("STAT_GoalsAgainst");
		}
		set{
			DData.SetInt("STAT_GoalsAgainst", value);
		}
	}

	public static int Wins	{
		get{
			return DData.GetInt("STAT_Wins");
		}
		set{
			DData.SetInt("STAT_Wins", value);
		}
	}

	public static int Loses	{
		get{
			return DData.GetInt("STAT_Loses");
		}
		set{
			DData.SetInt("STAT_Loses", value);
		}
	}

	public static int Draws	{
		get{
			return DData.GetInt("STAT_Draws");
		}
		set{
			DData.SetInt("STAT_Draws", value);
		}
	}

	/// <summary>
	/// Several keys differ from their property names, for example "STAT_EXTGOALS". Keep the strings
	/// as they are so existing saved data still matches.
	/// </summary>
	public static int GoalsScoredExtraTime	{
		get{
			return DData.GetInt("STAT_EXTGOALS");
		}
		set{
			DData.SetInt("STAT_EXTGOALS", value);
		}
	}

	public static int GoldenGoalsScored	{
		get{
			return DData.GetInt("STAT_GLDGOALS");
		}
		set{
			DData.SetInt("STAT_GLDGOALS", value);
		}
	}

	public static int TwoXGoalsScored	{
		get{
			return DData.GetInt("STAT_2XGOALS");
		}
		set{
			DData.SetInt("STAT_2XGOALS", value);
		}
	}

	public static int BoostUsed	{
		get{
			return DData.GetInt("STAT_BOOST");
		}
		set{
			DData.SetInt("STAT_BOOST", value);
		}
	}

	public static int CashEarnt	{
		get{
			return DData.GetInt("STAT_CASH");
		}
		set{
			DData.SetInt("STAT_CASH", value);
		}
	}

	public static int CashSpent	{
		get{
			return DData.GetInt("STAT_SPENT");
		}
		set{
			DData.SetInt("STAT_SPENT", value);
		}
	}

	public static int BallsEarnt	{
		get{
			return DData.GetInt("STAT_BALLS");
		}
		set{
			DData.SetInt("STAT_BALLS", value);
		}
	}

	public static int BallsSpent	{
		get{
			return DData.GetInt("STAT_BALLSSPENT");
		}
		set{
			DData.SetInt("STAT_BALLSSPENT", value);
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
