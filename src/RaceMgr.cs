/*
 * Numbers the tagged waypoints and times laps. RaceStart-style triggers call StartRace and
 * EndRace, Update accumulates elapsed time while started, and EndRace keeps the lowest time as the
 * best.
 */
using UnityEngine;
using System.Linq;

public class RaceMgr : MonoBehaviour {
	
	public GameObject[] waypoints;
	bool started;
	public UILabel timeLable;
	public UILabel timeBestLable;
	public float time;
	public float timeBest = 100000000000;
	
	void Awake(){
		
		// Waypoints are sorted by name, and each one's number is its array index, so RacePoint
		// numbers line up with nextWaypointPos.
		waypoints = GameObject.FindGameObjectsWithTag("waypoint").OrderBy( go=>go.name  ).ToArray();
		
		int audentifier = 0;
        foreach(GameObject waypoint in waypoints)
        {
            waypoint.GetComponent<RacePoint>().waypointNumber = audentifier;
            audentifier += 1;
        }
	}
	// Use this for initialization
	public void StartRace(){
		started = true;
	}
	public void EndRace(){
		// An EndRace call without a StartRace records nothing but still resets the timer.
		if(started && time < timeBest){
			timeBest = time;
			timeBestLable.text = floatToTime(time);
		}
		started = false;
		time = 0;
	}

	
	// Update is called once per frame
	void Update () {
		if(started){
			time += Time.deltaTime;
			timeLable.text = floatToTime(time);
		}
	}
	public Vector3 nextWaypointPos(int waypoint){
		return waypoints[waypoint].transform.position;
	}
	
	string floatToTime(float time){
		if(time < 0){
			return "00:00:000";
		}
		else{
			// Formats as minutes:seconds:milliseconds. For 75.5, minutes is 1, seconds is 15, the
			// fraction is 500, giving "01:15:500".
			int minuteCount = Mathf.FloorToInt(time / 60F);
			int secondCount = Mathf.FloorToInt(time - minuteCount * 60);
			int fractionCount = Mathf.FloorToInt((time - minuteCount*60)*1000 - secondCount*1000);
			string minutes; string seconds; string fraction;
			if(minuteCount < 10){ minutes = "0" + minuteCount;}
			else{minutes = minuteCount.ToString();}
			
			if(secondCount < 10){ seconds = "0" + secondCount;}
			else{seconds = secondCount.ToString();}
			
			if(fractionCount < 100){ 
				if(fractionCount < 10){fraction = "00" + fractionCount;}
				else{fraction = "0" + fractionCount;}
			}
			else{fraction = fractionCount.ToString();}
			
			return minutes + ":" + seconds + ":" + fraction;
		}
	}
}
