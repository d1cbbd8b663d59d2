/*
 * Instantiates a car prefab from Resources chosen by _car.Type, then gives it this object's
 * position, rotation and name. SpawnCar never reads its CarType or TeamNumber parameters.
 */
using UnityEngine;

public class CarSpawerTester : MonoBehaviour {

	public Car _car;
	
	// Use this for initialization
	void Start () {
	}
	
	GameObject SpawnCar(int CarType, int TeamNumber) 
	{
		GameObject gameobj = null;
		
		// Values 0 to 6 match Car.CarType; 7 to 13 have no enum member and are reached only by
		// casting an int into Type.
		switch((int)_car.Type) 
		{
			
		case (int)Car.CarType.Rally:
			gameobj = Instantiate(Resources.Load ("Car_Rally_SR2")) as GameObject;
			break;
		case (int)Car.CarType.Limp:
			gameobj = Instantiate(Resources.Load ("Car_Limp_SR2")) as GameObject;
			break;
		case (int)Car.CarType.Buggy:
			gameobj = Instantiate(Resources.Load ("Car_Buggy_SR2")) as GameObject;
			break;
		case (int)Car.CarType.Muscle:
			gameobj = Instantiate(Resources.Load ("Car_Muscle_SR2")) as GameObject;
			break;
		case (int)Car.CarType.HotRod:
			gameobj = Instantiate(Resources.Load ("Car_HotRod_SR2")) as GameObject;
			break;
		case (int)Car.CarType.Monster:
			gameobj = Instantiate(Resources.Load ("Car_Monster_SR2")) as GameObject;
			break;
		case (int)Car.CarType.Bug:
			gameobj = Instantiate(Resources.Load ("Car_Bug_SR2")) as GameObject;
			break;
		case 7:

            gameobj = Instantiate(Resources.Load("Car_Van_SR2")) as GameObject;
			break;
		case 8:
			gameobj = Instantiate(Resources.Load ("Car_Truck_SR2")) as GameObject;
			break;
		case 9:

            gameobj = Instantiate(Resources.Load("Car_Coupe_SR2")) as GameObject;
			break;
		case 10:	
			gameobj = Instantiate(Resources.Load ("Car_Rally_Super_SR2")) as GameObject;
			break;
		case 11:
			gameobj = Instantiate(Resources.Load ("Car_Van_Super_SR2")) as GameObject;
			break;
		case 12:
			gameobj = Instantiate(Resources.Load ("Car_Muscle_Super_SR2")) as GameObject;
			break;
		case 13:
			gameobj = Instantiate(Resources.Load ("Car_Coupe_Super_SR2")) as GameObject;
			break;
		}
		
		
		// With Type None (-1) or any value outside 0 to 13 no case matches and gameobj stays null,
		// so these lines need a matched type.
		gameobj.transform.position = transform.position;
		gameobj.transform.rotation = transform.rotation;
		
		
		// Replaces the "(Clone)" suffixed name Unity gives instantiated objects with the spawner's
		// name.
		gameobj.name = gameObject.name;
		
		
		return gameobj;
		
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
