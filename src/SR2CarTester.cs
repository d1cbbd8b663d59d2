/*
 * Runs scripted driving tests on the active cars in `cars` by writing to each car's CarInput, then
 * times the runs, logs the results and records positions. Start gives each active, non-null car
 * the next CarTester slot, filling its transform, CarDynamics, CarInput and optional CarStats
 * colour. It also gives FollowInZone the same cars, in the same order, as targets. Each public
 * Start* method starts one coroutine per filled slot. The turn tests also start PlotPoints, and
 * OnDrawGizmos draws the positions it stores. All speed checks compare velo * 3.6, so the
 * thresholds are in km/h if velo is in m/s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SR2CarTester : MonoBehaviour
{

	public GameObject[] cars;

	public CarTester[] CarTesters;

    public FollowInZone follow;
    void Awake()
    {
    }
	void Start ()
    {

		// Counts only the filled slots, so with cars [A, null, inactive B, C] slots 0 and 1 get A
		// and C and the count is 2.
		int CarTestersCount = 0;
		foreach (GameObject car in cars)
        {
			if (car == null)
			{
				continue;
			}
			if (car.activeSelf)
			{
				CarTesters[CarTestersCount].trans = car.transform;
				CarTesters[CarTestersCount].carDynamics = car.GetComponent<CarDynamics>();
				CarTesters[CarTestersCount].input = car.GetComponent<CarInput>();
				// The colour is copied only when CarStats exists; otherwise the slot keeps the
				// colour it already has.
				if ((bool)car.GetComponent<CarStats>())
					CarTesters[CarTestersCount].color = car.GetComponent<CarStats> ().color;
				CarTestersCount++;
			}
            
            
        }
        // This second pass uses the same null and active filter, so targetTranforms[y] refers to
        // the same car as CarTesters[y].
        follow.targetTranforms = new Transform[CarTestersCount];
        int y = 0;
        for (int i = 0; i < cars.Length; i++)
        {
			if (cars[i] == null)
			{
				continue;
			}
			if (cars[i].activeSelf)
			{
                follow.targetTranforms[y] = cars[i].transform;
				y++;
			}
        }
	}
	
	public void StartAccelerationBreakingTest()
	{
		foreach (CarTester CarTester in CarTesters)
		{
			// A null trans marks a slot that Start did not fill, so that slot is skipped.
			if(CarTester.trans!= null)
				StartCoroutine(AccelerationBreakingTest(CarTester));
		}
	}

	/// <summary>
	/// Holds full throttle until 100 km/h while adding up the time, then brakes until under 2 km/h.
	/// It logs both times and the straight-line distance from where braking started to where it
	/// ended.
	/// </summary>
	IEnumerator AccelerationBreakingTest(CarTester car)
	{
		car.input.CarThrottle = 1;

		// The check runs once per frame, so the timing is only as fine as one frame.
		while (car.carDynamics.velo* 3.6f < 100)
		{
			car.accelerationTestDelta += Time.deltaTime;

			yield return null;
		}

		car.BreakStart = car.trans.position;

		car.input.CarThrottle = 0;
		car.input.CarBreaking = 1;

		while (car.carDynamics.velo * 3.6f > 2)
		{
			car.breakTestDelta += Time.deltaTime;
			
			yield return null;
		}

		car.BreakEnd = car.trans.position;

		DDebugger.Log(
			car.trans.name + " Acceleration Time = " + car.accelerationTestDelta + 
			" || Breaking Time = " + car.breakTestDelta + 
			" || Breaking Distance = " + Vector3.Distance(car.BreakStart, car.BreakEnd));
		car.input.CarThrottle = 0;
		car.input.CarBreaking = 0;
		// Leaves the handbrake on so the car stays where the test ended.
		car.input.CarHandBreak = 1;

	}



	public void StartTopSpeedTest()
	{
		foreach (CarTester CarTester in CarTesters)
		{
			if(CarTester.trans!= null)
				StartCoroutine(TopSpeedTest(CarTester));
		}
	}

	/// <summary>
	/// Holds full throttle for a fixed 50 seconds, then prints the speed in km/h; nothing else ends
	/// the run early.
	/// </summary>
	IEnumerator TopSpeedTest(CarTester car)
	{
		car.input.CarThrottle = 1;
		
		yield return new WaitForSeconds(50);

		print(car.trans.name + " - " + car.carDynamics.velo* 3.6f);
	}
	

	public void StartSpeedTurnInTest()
	{
		foreach (CarTester CarTester in CarTesters)
		{
			if(CarTester.trans!= null)
			{
				StartCoroutine(SpeedTurnInTest(CarTester));
				StartCoroutine(PlotPoints(CarTester));
			}
		}
	}
	
	/// <summary>
	/// Reaches 60 km/h, then turns at full right lock under throttle until the heading reaches 160
	/// degrees. It then drives straight for 1.2 s and stops on the handbrake.
	/// </summary>
	IEnumerator SpeedTurnInTest(CarTester car)
	{
		car.input.CarThrottle = 1;
		while (car.carDynamics.velo * 3.6f < 60)
		{
			car.accelerationTestDelta += Time.deltaTime;
			
			yield return null;
		}

		// The position where the manoeuvre starts; OnDrawGizmos subtracts it to draw the path
		// relative to this point.
		car.offset = car.trans.position;

		car.input.CarThrottle = 1;
		car.input.CarSteering = 1;

		// eulerAngles.y lies in [0, 360), so a car already heading at 200 degrees leaves this loop
		// at once.
		while (car.trans.rotation.eulerAngles.y < 160)
		{
			yield return null;
		}

		car.input.CarSteering = 0;
		car.input.CarThrottle = 1;
		car.input.CarBreaking = 0;
		car.input.CarHandBreak = 0;

		yield return new WaitForSeconds(1.2f);

		car.input.CarHandBreak = 1;
		car.input.CarThrottle = 0;
	}



	public void StartFlickTurnIn()
	{
		foreach (CarTester CarTester in CarTesters)
		{
			if(CarTester.trans!= null)
			{
				StartCoroutine(FlickTurnIn(CarTester));
				StartCoroutine(PlotPoints(CarTester));
			}
		}
	}
	
	/// <summary>
	/// At 90 km/h it lifts off and steers left for 0.2 s, then steers right with throttle for 1.2 s
	/// before it starts checking the heading.
	/// </summary>
	IEnumerator FlickTurnIn(CarTester car)
	{
		car.input.CarThrottle = 1;
		while (car.carDynamics.velo * 3.6f < 90)
		{
			car.accelerationTestDelta += Time.deltaTime;
			
			yield return null;
		}

		car.offset = car.trans.position;

		car.input.CarThrottle = 0;
		car.input.CarSteering = -1;
		
		yield return new WaitForSeconds(0.2f);

		car.input.CarThrottle = 1;
		car.input.CarSteering = 1;

		yield return new WaitForSeconds(1.2f);
		
		while (car.trans.rotation.eulerAngles.y < 160)
		{
			yield return null;
		}
		
		car.input.CarSteering = 0;
		car.input.CarThrottle = 1;
		car.input.CarBreaking = 0;
		car.input.CarHandBreak = 0;
		
		yield return new WaitForSeconds(1.2f);
		
		car.input.CarHandBreak = 1;
		car.input.CarThrottle = 0;
	}

	public void StartSlowTurnIn()
	{
		foreach (CarTester CarTester in CarTesters)
		{
			if(CarTester.trans!= null)
			{
			StartCoroutine(SlowTurnIn(CarTester));
				StartCoroutine(PlotPoints(CarTester));
			}
		}
	}
	
	/// <summary>
	/// Drives at full throttle and full right lock for 10 s, then coasts with the steering still at
	/// full lock.
	/// </summary>
	IEnumerator SlowTurnIn(CarTester car)
	{

		car.input.CarThrottle = 1;
		car.input.CarSteering = 1;

		yield return new WaitForSeconds(10);

		car.input.CarThrottle = 0;
		car.input.CarSteering = 1;
	}

	
	/// <summary>
	/// Waits 0.2 s, stores the position if the car is above 1 km/h, then starts a new copy of
	/// itself. Sampling therefore goes on every 0.2 s for as long as this component runs
	/// coroutines.
	/// </summary>
	IEnumerator PlotPoints(CarTester car)
	{
		yield return new WaitForSeconds(0.2f);
		if (car.carDynamics.velo* 3.6f > 1)
			car.points.Add(car.trans.position);
		StartCoroutine(PlotPoints(car));

	}

	void OnDrawGizmos() 
	{
		foreach (CarTester car in CarTesters)
		{
			// Each step links point i to point i+1, so a list with zero or one point draws
			// nothing. Lines are drawn both at world positions and shifted by offset, all lifted
			// one unit.
			for (int i = 0; i < car.points.Count-1; i++)
			{
				Gizmos.color = new Color (1,1,1,0.5f);
				Gizmos.DrawSphere(car.points[i]+ Vector3.up - car.offset, 0.2f);
				Gizmos.color = car.color;
				Gizmos.DrawLine(car.points[i]+ Vector3.up, car.points[i+1]+ Vector3.up);
				Gizmos.DrawLine(car.points[i] + Vector3.up - car.offset, car.points[i+1] + Vector3.up - car.offset);
			}
		}
	}

}
