/*
 * Holds one match between two tournament teams, simulates its score and saves the goals and played
 * flag through DData under keys prefixed by SaveCode. Setup derives SaveCode from the match's
 * position under its parent, whose own parent holds the Tournament. Awake loads the saved result,
 * and every simulated play or reset writes it back.
 */
using System;
using UnityEngine;

public class TournamentMatch : MonoBehaviour {

	public TournamentTeams Team1;
	public TournamentTeams Team2;
	public int team1Goals;
	public int team2Goals;
	public bool canDraw;
	public bool played;
	public Tournament _Tournament;

	public bool processed;
	public bool notNeeded;

	public bool SetUp;
	public string SaveCode;


	public bool winnerSetup;
	public bool runnerUpSetup;

	public TournamentMatch WinnersNextMatch;
	public TournamentEndNode EndNode;


	public int Team1Car;
	public int Team2Car;

	public float Team1CarPerformance;
	public float Team2CarPerformance;

	public bool Moved;

	public bool playerIsCar2 = false;

	public void Setup()
	{
		_Tournament = transform.parent.parent.GetComponent<Tournament>();


		int count = 0;

		// Finds this match's index among its siblings; the third child of a parent named Round1
		// would get SaveCode = SAVECODE + "Round1_2".
		for(int i = 0; i < transform.parent.childCount; i++)
		{
			Transform match = transform.parent.GetChild(i);
			if (match == transform)
			{
				count = i;
			}
		}

		SaveCode = _Tournament.SAVECODE + transform.parent.name +"_" + count;
	}
	
	/// <summary>
	/// Loads with whatever SaveCode holds when the object wakes, so SaveCode must already carry the
	/// value Setup computes for these keys to match the ones SAVE writes.
	/// </summary>
	void Awake()
	{
		LOAD();
	}


	/// <summary>
	/// Integer Random.Range excludes its upper bound, so a team gets 0 to 5 goals, or minGoals to
	/// maxGoals minus one when it has InterTeam set; a missing team also gets 0 to 5.
	/// </summary>
	public void playAI()
	{
		if (Team1)
		{
			if(Team1.InterTeam)
			{
				DDebugger.LogError("World Cup Calc");	
				team1Goals = UnityEngine.Random.Range(Team1.minGoals, Team1.maxGoals);
			}
			else
			{
				team1Goals = UnityEngine.Random.Range(0, 6);
			}
		}
		else
		{
			team1Goals = UnityEngine.Random.Range(0, 6);
		}

		if (Team2)
		{
			if(Team2.InterTeam)
			{
				team2Goals = UnityEngine.Random.Range(Team2.minGoals, Team2.maxGoals);
			}
			else
			{
				team2Goals = UnityEngine.Random.Range(0, 6);
			}
		}
		else
		{
			team2Goals = UnityEngine.Random.Range(0, 6);
		}
		played = true;
		SAVE();
	}


	public void playAIKnockOut()
	{
		if (Team1)
		{
			if(Team1.InterTeam)
			{
				DDebugger.LogError("World Cup Calc");	
				team1Goals = UnityEngine.Random.Range(Team1.minGoals, Team1.maxGoals);
			}
			else
			{
				team1Goals = UnityEngine.Random.Range(0, 6);
			}
		}
		else
		{
			team1Goals = UnityEngine.Random.Range(0, 6);
		}
		
		if (Team2)
		{
			if(Team2.InterTeam)
			{
				team2Goals = UnityEngine.Random.Range(Team2.minGoals, Team2.maxGoals);
			}
			else
			{
				team2Goals = UnityEngine.Random.Range(0, 6);
			}
		}
		else
		{
			team2Goals = UnityEngine.Random.Range(0, 6);
		}


		// Breaks draws so the match has a winner. Range(0, 10) returns 0 to 9, so Team1 gets the
		// extra goal on 6 to 9 (four in ten) and Team2 gets it otherwise.
		if (team1Goals == team2Goals)
		{
			if (UnityEngine.Random.Range(0, 10) > 5)
			{
				team1Goals++;
			}
			else
			{
				team2Goals++;
			}
		}
		played = true;
		SAVE();
	}
	

	public void RESET()
	{
		team1Goals = 0;
		team2Goals = 0;
		played = false;
		SAVE();
	}

	/// <summary>
	/// Each key is SaveCode followed by the field name; for example, SaveCode + "played" holds 1 or
	/// 0.
	/// </summary>
	public void SAVE()
	{
		DData.SetInt(SaveCode + "team1Goals", team1Goals);
		DData.SetInt(SaveCode + "team2Goals", team2Goals);
		DData.SetInt(SaveCode + "played", bool2int(played));
	}


	public void LOAD()
	{
		team1Goals = DData.GetInt(SaveCode + "team1Goals");
		team2Goals = DData.GetInt(SaveCode + "team2Goals");
		played = int2bool(DData.GetInt(SaveCode + "played"));
	}

	private int bool2int(bool _bool)
	{
		int _int = 0;
		if (_bool)
		{
			_int = 1;
		}
		return _int;
	}
	/// <summary>
	/// Only 1 reads as true; any other stored value counts as false.
	/// </summary>
	private bool int2bool(int _int)
	{
		bool _bool = false;
		if (_int == 1)
		{
			_bool = true;
		}
		return _bool;
	}
	
}
