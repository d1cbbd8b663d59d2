/*
 * Stores one team's identity, skill, group placement and running tally of goals and points. The
 * setters and add methods update it, and SAVE and LOAD copy the three tallies to and from DData.
 */
using UnityEngine;

public class Team : MonoBehaviour
{
	/// <summary>
	/// These fields are private and not serialized, so ID and skill must be set through setID and
	/// setSkill at run time.
	/// </summary>
	int ID;
	public string _name;
	public string nameShort;
	int skill;

	public int goalScored;
	public int goalAgainst;
	public int points;
	public int group_;
	public int group_Slot;
	
	public int place;

	// Use this for initialization
	void Start ()
	{
	}

	public void setID(int ID_){
		ID = ID_;
	}

	public int getID(){
		return ID;
	}

	public void setName(string name_){
		_name = name_;
	}

	public void setNameShort(string name_){
		nameShort = name_;
	}

	public void setSkill(int skill_){
		skill = skill_;
	}
	
	public int getSkill(){
		return skill;
	}

	public void setGroup( int groupIn ){
		group_ = groupIn;
	}

	public void setGroupSlot( int group_Slot_ ){
		group_Slot = group_Slot_;
	}

	public void addGoalsScored( int goals ){
		goalScored += goals;
	}

	public void addGoalsAgainst( int goals ){
		goalAgainst += goals;
	}
	
	public void addPoints( int points_ ){
		points += points_;
	}

	public int getPoints( ){
		return points;
	}

	/// <summary>
	/// Returns the short name; the full name comes from getNameLong.
	/// </summary>
	public string getName(){
		return nameShort;
	}

	public string getNameLong(){
		return _name;
	}
	
	public int getGroup()
	{
		return group_;
	}

	public int goalDif()
	{
		// For example, 5 scored and 3 against gives 2; the result can be negative.
		return goalScored - goalAgainst;
	}

	public int getGoalScored()
	{
		return goalScored;
	}

	public void resetStats()
	{
		goalAgainst = 0;
		goalScored = 0 ;
		points = 0 ;
	}

	public void SAVE()
	{
		// Each key is the long name followed by the field name, so teams with the same _name share
		// saved values, and _name must be set before LOAD.
		DData.SetInt(_name + "goalAgainst", goalAgainst ) ;
		DData.SetInt(_name + "goalScored", goalScored ) ;
		DData.SetInt(_name + "points", points ) ;
	}
	
	public void LOAD()
	{
		goalAgainst = DData.GetInt(_name + "goalAgainst" ) ;
		goalScored = DData.GetInt(_name + "goalScored" ) ;
		points = DData.GetInt(_name + "points" ) ;
	}
}
