/*
 * Spawns the match cars at scene start and connects them to the rest of the match. Start finds two
 * FollowInZone camera components by tag. In an offline match, OfflineStart has SpawnCar build car
 * 1 and, unless car2_Type is -1, car 2, applies UpgradeMgr upgrades according to CarSetupSettings,
 * and aims the followers at the cars. SpawnCar loads a prefab by type index, names it by team,
 * paints its body with the team texture and registers it with that team's Match_AI and with
 * MatchMgr.instance. FindCar1 and FindCar2 locate cars by the names SpawnCar gives them and
 * register them again with AI turned off.
 */
using UnityEngine;
using System.Collections;

public class CarSpawner : MonoBehaviour
{

    private Match_AI _Match_AI_car1;
    private Match_AI _Match_AI_car2;
    public GameObject car1;
    public GameObject car2;
    /// <summary>
    /// Supplies the car type indices, spec override flags and AI flags read by OfflineStart and
    /// SpawnCar.
    /// </summary>
    public CarSetupSettings CarSetupSettings;
    public GameObject[] _CarInfos;
    public FollowInZone follower;
    public FollowInZone followerMulti;

    /// <summary>
    /// The non-override upgrade branches for both cars run only while this compares equal to false,
    /// which an unassigned Unity object reference does.
    /// </summary>
    public SettingsOverride _SettingsOverride;
    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        print("Car Spawn Start");
        // Both tagged objects must exist when Start runs, since the results are dereferenced at
        // once and later written to by OfflineStart and after.
        follower = GameObject.FindGameObjectWithTag("Follower").GetComponent<FollowInZone>();
        followerMulti = GameObject.FindGameObjectWithTag("FollowerMulti").GetComponent<FollowInZone>();

        if (!MatchSettings.onlineMatch)
        {
            OfflineStart();
        }
        else
        {
            // In an online match nothing is spawned here; the coroutine only waits ten seconds.
            StartCoroutine(WaitAndSpawnCar());
        }

        print("Car Spawn End");
    }

    void OfflineStart()
    {
        print("Car Spawn OfflineStart");

        car1 = SpawnCar(CarSetupSettings.car1_Type, 1);


        // With an override spec, car 1 gets averaged upgrades at a fixed 0.5 factor; without one
        // it gets the full AppleUpgrades set, but only when no SettingsOverride is assigned.
        if(CarSetupSettings.car1_OverrideSpec)
		{
			print ("car1_Spec = " + CarSetupSettings.car1_Spec);

            Debug.LogError("UpgradeMgr.instance" + UpgradeMgr.instance.gameObject.name);
            bool ApplyUpgrades = true;
            // Types 10 to 13 load the separate Super prefabs in SpawnCar and get no upgrades in
            // any branch.
            switch (CarSetupSettings.car1_Type)
            {
                case 10: ApplyUpgrades = false; break;
                case 11: ApplyUpgrades = false; break;
                case 12: ApplyUpgrades = false; break;
                case 13: ApplyUpgrades = false; break;
            }
            if (ApplyUpgrades)
            {
                UpgradeMgr.instance.AppleUpgradesAverage(car1, CarSetupSettings.car1_Type, 0.5f);
            }
		}

		else
        {
            Debug.LogError("AppleUpgrades ");
            bool ApplyUpgrades = true;
            switch (CarSetupSettings.car1_Type)
            {
                case 10: ApplyUpgrades = false; break;
                case 11: ApplyUpgrades = false; break;
                case 12: ApplyUpgrades = false; break;
                case 13: ApplyUpgrades = false; break;
            }
            if (ApplyUpgrades && _SettingsOverride == false)
            {
                UpgradeMgr.instance.AppleUpgrades(car1, CarSetupSettings.car1_Type);
            }
        }


        // A car2_Type of -1 means a single-car match: car 2 is not spawned and the field keeps
        // whatever it already held.
        if (CarSetupSettings.car2_Type != -1)
        {
            car2 = SpawnCar(CarSetupSettings.car2_Type, 2);


            if (CarSetupSettings.car2_OverrideSpec)
            {
                print("car2_Spec = " + CarSetupSettings.car2_Spec);
                bool ApplyUpgrades = true;
                switch (CarSetupSettings.car2_Type)
                {
                    case 10: ApplyUpgrades = false; break;
                    case 11: ApplyUpgrades = false; break;
                    case 12: ApplyUpgrades = false; break;
                    case 13: ApplyUpgrades = false; break;
                }
                if (ApplyUpgrades)
                {
                    UpgradeMgr.instance.AppleUpgradesAverage(car2, CarSetupSettings.car2_Type, 0.5f);
                }
            }

            else
            {
                bool ApplyUpgrades = true;
                switch (CarSetupSettings.car2_Type)
                {
                    case 10: ApplyUpgrades = false; break;
                    case 11: ApplyUpgrades = false; break;
                    case 12: ApplyUpgrades = false; break;
                    case 13: ApplyUpgrades = false; break;
                }
                if (ApplyUpgrades && _SettingsOverride == false)
                {
                    // Car 2 without an override spec is averaged with MatchSettings.AIPerformance
                    // as the factor, instead of the fixed 0.5 used above.
                    UpgradeMgr.instance.AppleUpgradesAverage(car2, CarSetupSettings.car2_Type, MatchSettings.AIPerformance);
                }
            }
        }




        // The single-view follower tracks the speedometer gage transform when the car has a
        // CarSpeedo, else the car root.
        CarSpeedo _CarSpeedo = car1.GetComponent<CarSpeedo>();
        if (_CarSpeedo)
        {
            follower.targetTransform = _CarSpeedo.gage;
        }
        else
        {
            follower.targetTransform = car1.transform;
        }


        // targetTranforms needs at least three entries: slot 1 holds car 1 and slot 2 holds car 2,
        // while slot 0 is written only by after, for match type 3.
        followerMulti.targetTranforms[1] = car1.transform;
        if (car2 != null)
        {
            followerMulti.targetTranforms[2] = car2.transform;
        }

        // For match type 3 the multi follower is retargeted 0.1 s later, overwriting the slots set
        // above.
        if(MatchMgr.instance.matchType == 3)
        {
            print("MatchMgr.instance.matchType");
            StartCoroutine(after());
        }

        StartCoroutine(CarPaint());
    }

    IEnumerator after()
    {
        yield return new WaitForSeconds(0.1f);

        // A LauncherMgr must be in the scene by then; its _launcher1 takes slot 2, and car 1 fills
        // slots 0 and 1.
        LauncherMgr mgr = FindObjectOfType(typeof(LauncherMgr)) as LauncherMgr;

     
        followerMulti.targetTranforms[0] = car1.transform;
        followerMulti.targetTranforms[1] = car1.transform;
        followerMulti.targetTranforms[2] = mgr._launcher1.gameObject.transform;



    }

    IEnumerator CarPaint()
    {
        yield return new WaitForSeconds(0.2f);
    }

    void OfflineStartOld()
    {
    }

    IEnumerator WaitAndSpawnCar()
    {
        yield return new WaitForSeconds(10);
    }


    /// <summary>
    /// Registers the car named _Car_Team1 after a ten-second wait, linking its heading to the
    /// Match_AI on the object named AI_Team1 and to MatchMgr with AI switched off. Unlike SpawnCar,
    /// the AI object is found by name, not by tag.
    /// </summary>
    IEnumerator FindCar1()
    {
        yield return new WaitForSeconds(10);

        car1 = GameObject.Find("_Car_Team1");

        while (car1 == null)
        {
            yield return null;
        }

        foreach (Transform child in car1.transform)
        {
            if (child.name == "body")
            {
            }
        }

        _Match_AI_car1 = GameObject.Find("AI_Team1").GetComponent<Match_AI>();
        _Match_AI_car1.CAR_Heading = car1.GetComponent<CarInput>().HeadingTrans;
        MatchMgr.instance.car1Transform = car1.transform;
        MatchMgr.instance.car1Input = car1.GetComponent<CarInput>();
        MatchMgr.instance.car1Input.AI = false;
    }
    /// <summary>
    /// Mirror of FindCar1 for _Car_Team2 and AI_Team2; it updates only CAR_Heading on the Match_AI,
    /// not CAR, and forces car2Input.AI off.
    /// </summary>
    IEnumerator FindCar2()
    {
        yield return new WaitForSeconds(10);
        car2 = GameObject.Find("_Car_Team2");

        while (car2 == null)
        {
            yield return null;
        }

        foreach (Transform child in car2.transform)
        {
        }
        _Match_AI_car2 = GameObject.Find("AI_Team2").GetComponent<Match_AI>();
        _Match_AI_car2.CAR_Heading = car2.GetComponent<CarInput>().HeadingTrans;
        MatchMgr.instance.car2Transform = car2.transform;
        MatchMgr.instance.car2Input = car2.GetComponent<CarInput>();
        MatchMgr.instance.car2Input.AI = false;


    }

    /// <summary>
    /// Builds one car and wires it up. CarType must be 0 to 13: any other value leaves my_car null
    /// and the rename below fails. TeamNumber 1 gives team 1, and every other value is treated as
    /// team 2. Example: SpawnCar(12, 2) loads the Muscle Super prefab, names it _Car_Team2 and
    /// links it to the AI_Team2 Match_AI.
    /// </summary>
    GameObject SpawnCar(int CarType, int TeamNumber)
    {
        GameObject my_car = null;

        bool Boostable = true;
        switch (CarType)
        {
            case 0: my_car = Instantiate(Resources.Load("Car_Rally_SR2")) as GameObject; break;
            case 1: my_car = Instantiate(Resources.Load("Car_Limp_SR2")) as GameObject; break;
            case 2: my_car = Instantiate(Resources.Load("Car_Buggy_SR2")) as GameObject; break;
            case 3: my_car = Instantiate(Resources.Load("Car_Muscle_SR2")) as GameObject; break;
            case 4: my_car = Instantiate(Resources.Load("Car_HotRod_SR2")) as GameObject; break;
            case 5: my_car = Instantiate(Resources.Load("Car_Monster_SR2")) as GameObject; break;
            case 6: my_car = Instantiate(Resources.Load("Car_Bug_SR2")) as GameObject; break;
            case 7: my_car = Instantiate(Resources.Load("Car_Van_SR2")) as GameObject; break;
            case 8: my_car = Instantiate(Resources.Load("Car_Truck_SR2")) as GameObject; break;
            case 9: my_car = Instantiate(Resources.Load("Car_Coupe_SR2")) as GameObject; break;

            case 10: my_car = Instantiate(Resources.Load("Car_Rally_Super_SR2")) as GameObject; Boostable = false; break;
            case 11: my_car = Instantiate(Resources.Load("Car_Van_Super_SR2")) as GameObject; Boostable = false; break;
            case 12: my_car = Instantiate(Resources.Load("Car_Muscle_Super_SR2")) as GameObject; Boostable = false; break;
            case 13: my_car = Instantiate(Resources.Load("Car_Coupe_Super_SR2")) as GameObject; Boostable = false; break;

        }


        // These names are what FindCar1 and FindCar2 search for.
        if (TeamNumber == 1)
        {
            my_car.name = "_Car_Team1";
        }
        else
        {
            my_car.name = "_Car_Team2";
        }


        // Only direct children are checked, and only the first one named body is painted; nothing
        // is painted when TextureMakerNew.instance is null.
        foreach (Transform child in my_car.transform)
        {
            if (child.name == "body")
            {
                if (TeamNumber == 1)
                {
                    if (TextureMakerNew.instance != null)
                    {
                        child.renderer.material.mainTexture = TextureMakerNew.instance.target_Team1_1X;
                    }
                }
                else
                {
                    if (TextureMakerNew.instance != null)
                    {
                        child.renderer.material.mainTexture = TextureMakerNew.instance.target_Team2_1X;
                    }
                }
                break;
            }
        }



        if (TeamNumber == 1)
        {
            _Match_AI_car1 = GameObject.FindGameObjectWithTag("AI_Team1").GetComponent<Match_AI>();
            // For team 1 the AI targets the car root transform; team 2 below uses the CarInput
            // turnLaserTrans instead.
            _Match_AI_car1.CAR = my_car.transform;
            _Match_AI_car1._CarInput = my_car.GetComponent<CarInput>();
            _Match_AI_car1.CAR_Heading = _Match_AI_car1._CarInput.HeadingTrans;
            MatchMgr.instance.car1Transform = my_car.transform;
            MatchMgr.instance.car1Input = _Match_AI_car1._CarInput;
            MatchMgr.instance.car1Input.AI = CarSetupSettings.car1_AI;



        }
        else
        {
            _Match_AI_car2 = GameObject.FindGameObjectWithTag("AI_Team2").GetComponent<Match_AI>();

            _Match_AI_car2._CarInput = my_car.GetComponent<CarInput>();
            _Match_AI_car2.CAR = _Match_AI_car2._CarInput.turnLaserTrans;
            _Match_AI_car2.CAR_Heading = _Match_AI_car2._CarInput.HeadingTrans;
            MatchMgr.instance.car2Transform = my_car.transform;
            MatchMgr.instance.car2Input = _Match_AI_car2._CarInput;
            MatchMgr.instance.car2Input.AI = CarSetupSettings.car2_AI;
            // An AI-driven car 2 gets traction control (0.2 allowed slip, active from velocity 3),
            // ESP and ABS, plus handbrake, dribble, error and response settings copied from
            // MatchSettings.
            if (MatchMgr.instance.car2Input.AI == true)
            {
                AxisCarController _AxisCarController = my_car.GetComponent<AxisCarController>();
                _AxisCarController.TCS = true;
                _AxisCarController.TCSAllowedSlip = 0.2f;
                _AxisCarController.TCSMinVelocity = 3;
                _AxisCarController.ESP = true;
                _AxisCarController.ABS = true;

                _Match_AI_car2._CarInput.canHandbreak = MatchSettings.AiCanHandBreak;
                _Match_AI_car2._CarInput.canDribble = MatchSettings.AiCanDribble;

                _Match_AI_car2.FuckUpAmount = MatchSettings.AIFuckUp;
                _Match_AI_car2.speed = MatchSettings.AIResponseTime;
            }
            // Car 2 gets its shot skill and SecondCar flags whether or not it is AI-driven, so its
            // prefab must carry ShotAccuracyBias.
            my_car.GetComponent<ShotAccuracyBias>().setSkill(MatchSettings.AISkill);
            my_car.GetComponent<ShotAccuracyBias>().SecondCar = true;
            MatchMgr.instance.car2Input.SecondCar = true;
        }
        return my_car;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
