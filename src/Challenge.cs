/*
 * Holds one challenge's inspector settings and saved progress, and prepares its scene content.
 * Awake loads the best score and medal flags from DData, under keys built from the GameObject
 * name, and SAVE writes the same keys back. Start makes sure a matching "_Setup" object exists,
 * loading a baked prefab from Resources if needed. It then swaps in that challenge's lightmaps and
 * light probes, picks the intro camera animation and registers itself with MatchMgr. Pause and
 * Resume forward to whichever game-mode manager is present, and Convert is an inspector-triggered
 * tool that moves the challenge's children under a new setup object.
 */
using UnityEngine;

public class Challenge : MonoBehaviour
{
    /// <summary>
    /// None is -1, so Rally starts the list at 0.
    /// </summary>
    public enum CarType
	{
		None = -1,
		Rally,
		Limp,
		Buggy,
		Muscle,
		HotRod,
		Monster,
		Bug,
		Van,
		Truck,
		Coupe
	}
    /// <summary>
    /// The declaration order differs from the codes getChallengeMode returns, so these enum integer
    /// values are not those codes.
    /// </summary>
    public enum ChallengeStyle
    {
        AIMatchChallenge,
        Waypoint,
        CannonDefence,
        GoalScorer,
        MultiBall,
        BallSorter,
        Tutorial
    }
    public enum BallType
    {
        Standard,
        Bowling,
        Cube,
        American,
    }
    /// <summary>
    /// The declaration order differs from the numbers getStadium returns: dirt comes before grass
    /// there.
    /// </summary>
    public enum Stadiums
    {
        City_Day,
        City_Night,
        OutDoor_Grass_Day,
        OutDoor_Grass_Night,
        OutDoor_Dirt_Day,
        OutDoor_Dirt_Night,
        Stadium_Day,
        Stadium_Night,
        Docks_Day,
        Docks_Night,
        Docks_Dusk,
        Docks_Overcast
    }
    /// <summary>
    /// Start replaces this with the transform of a scene object named "SpawnOveride" when one
    /// exists; otherwise the inspector value stays.
    /// </summary>
    public Transform SpawnOverRide;
	public int ChallengeCode;
    public string oldName;
	public CarType carType;
	public bool Broke = false;
    public string BrokeInfo;
    public int vertCount;
    public bool ReLmap = false;
    public PictureNames PictureNamesList;
    public ChallengeStyle _ChallengeStyle;
    public BallType _BallType = BallType.Standard;
    /// <summary>
    /// When true, LoadSetup and SetLightMapsNew use OverrideSetupNameString instead of this
    /// GameObject's name to find the setup and its baked lighting.
    /// </summary>
    public bool OverrideSetupName = false;
    public string OverrideSetupNameString;
    public Stadiums _Stadiums = Stadiums.City_Day;
	public bool holdOnIntroEnd = false;
	public int startScoreTeam1;
	
	public int startScoreTeam2;
	public float timeLimit;
	
	public string teamName;
    public int AISkill;
	public PrizeTargets _PrizeTargets;
	public CashPrizes _CashPrizes;
	private float CurrentTime;
	public float BestScore;
	public AICar _AICar;
    public bool updated;
	public CarOverrider AICar;
	public bool showTutorialPictures;
	public string[] pictureNames;
    /// <summary>
    /// LOAD restores played and the passed flags and SAVE writes them; the justPassed flags below
    /// are not part of that save.
    /// </summary>
    [HideInInspector]
	public bool played;
    [HideInInspector]
	public bool passedGold;
    [HideInInspector]
	public bool passedSilver;
    [HideInInspector]
	public bool passedBronze;
    [HideInInspector]
	public bool justPassedGold;
    [HideInInspector]
	public bool justPassedSilver;
    [HideInInspector]
	public bool justPassedBronze;
	[Multiline]
	public string Description;
    /// <summary>
    /// Takes precedence over findCameraAnimation in Start.
    /// </summary>
    public GameObject CameraAnimOverride = null;
    public bool findCameraAnimation;
    /// <summary>
    /// Name of the scene object Start looks up when findCameraAnimation is set and no override is
    /// given.
    /// </summary>
    public string AnimationSetName = "ChallengeAnimSet";
    IntroCameraController _introCameraController;

	// Use this for initialization
    void Awake()
    {
        print("Challenge Awake Start");
        // Loading progress in Awake makes BestScore and the medal flags available before any Start
        // runs.
        LOAD();
        print("Challenge Awake End");
        // Start dereferences this when a camera animation is chosen, so an IntroCameraController
        // must be in the scene in that case.
        _introCameraController = FindObjectOfType(typeof(IntroCameraController)) as IntroCameraController;
    }
    void Start()
    {
        DDebugger.LogWarning("Challenge Start Start");
        // Runs before the lookup below so that a setup instantiated by LoadSetup, renamed to
        // "<name>_Setup", is found and gets its lightmaps.
        LoadSetup();
        GameObject SpawnOveride = GameObject.Find("SpawnOveride");
        if (SpawnOveride)
        {
            SpawnOverRide = SpawnOveride.transform;
        }
        // This looks only for the name-based setup, even with OverrideSetupName, while
        // SetLightMapsNew then loads lighting under the override name.
        GameObject setup = GameObject.Find(this.gameObject.name + "_Setup");
        if (setup)
        {
            SetLightMapsNew();
        }
        if (CameraAnimOverride)
        {
            _introCameraController.AnimationSet = CameraAnimOverride.transform;
        }
        else if (findCameraAnimation)
        {
            DDebugger.LogWarning("findCameraAnimation");
            GameObject animationSet = GameObject.Find(AnimationSetName);
            if (animationSet)
            {
                _introCameraController.AnimationSet = animationSet.transform;
            }
        }
        // Registering lets MatchMgr reach this challenge; ChallengeEnd relies on MatchMgr.instance
        // existing.
        if (MatchMgr.instance)
        {
            MatchMgr.instance._challenge = this;
        }
        DDebugger.LogWarning("Challenge Start End");
    }
    /// <summary>
    /// Destroys the object held in the setup field and instantiates a fresh copy of
    /// ChallengeNodes/&lt;name&gt;_SetupBaked, named as LoadSetup names it; if the prefab is
    /// missing, nothing replaces it.
    /// </summary>
    public void ReloadSetup()
    {
        Destroy(setup);
        Challenge challenge = FindObjectOfType(typeof(Challenge)) as Challenge;
        Object setUpPrefab = Resources.Load("ChallengeNodes/" + this.gameObject.name + "_SetupBaked");
        if (setUpPrefab)
        {
            setup = Instantiate(setUpPrefab) as GameObject;
            setup.name = challenge.name + "_Setup";
        }
    }
    /// <summary>
    /// Returns early when a setup object is already in the scene. A challenge that still has
    /// children is treated as old style and nothing is loaded. The default path loads
    /// ChallengeNodes/&lt;name&gt;_SetupBaked and stores it in setup; the override path loads
    /// Setups/&lt;override&gt;_Setup without storing it in the field.
    /// </summary>
    private void LoadSetup()
    {
        Challenge challenge = FindObjectOfType(typeof(Challenge)) as Challenge;
        GameObject foundSetup = null;
        if (!OverrideSetupName)
        {
            foundSetup = GameObject.Find(challenge.gameObject.name + "_Setup");
        }
        else
        {
            DDebugger.LogError(OverrideSetupNameString + "_Setup");
            foundSetup = GameObject.Find(OverrideSetupNameString + "_Setup");
        }
        if (foundSetup != null)
        {
            return;
        }
        else
        {
            DDebugger.LogWarning(challenge.gameObject.name + "_Setup NOT Loaded");
            if (challenge.transform.childCount == 0)
            {
                if (!OverrideSetupName)
                {
                    if (challenge != null)
                    {
                        DDebugger.LogWarning("Loading - ChallengeNodes/" + this.gameObject.name + "_SetupBaked");
                        Object setUpPrefab = Resources.Load("ChallengeNodes/" + this.gameObject.name + "_SetupBaked");
                        if (setUpPrefab)
                        {
                            setup = Instantiate(setUpPrefab) as GameObject;
                            // The rename lets the GameObject.Find calls in Start and Convert match
                            // it without the "(Clone)" suffix that Instantiate adds.
                            setup.name = challenge.name + "_Setup";
                        }
                    }
                    else
                    {
                        DDebugger.LogError("Setup Not found");
                    }
                }
                else if (challenge != null)
                {
                    DDebugger.LogWarning("Loading - Setups/" + OverrideSetupNameString + "_Setup");
                    Object setUpPrefab = Resources.Load("Setups/" + OverrideSetupNameString + "_Setup");
                    if (setUpPrefab)
                    {
                        GameObject tempSetup = Instantiate(setUpPrefab) as GameObject;
                        tempSetup.name = challenge.name + "_Setup";
                    }
                }
                else
                {
                    DDebugger.LogError("Setup Not found");
                }
            }
            else
            {
                DDebugger.LogError("Old Style Dont load");
            }
        }
    }
	
	/// <summary>
	/// Forwards to the match manager, so MatchMgr.instance must be set by then.
	/// </summary>
	public void ChallengeEnd()
	{
		
		MatchMgr.instance.ChallengeEnded();
	}
	

	/// <summary>
	/// Each key is this GameObject's name plus a suffix; an object named "C1" reads "C1BestScore",
	/// "C1played" and so on. The flags pass through int2bool, so only a stored 1 counts as true.
	/// </summary>
	public void LOAD()
	{
        DDebugger.LogWarning("LOAD CHALLENGE" + this.gameObject.name);
        BestScore = DData.GetFloat(this.gameObject.name + "BestScore");
        played = int2bool(DData.GetInt(this.gameObject.name + "played"));
        passedGold = int2bool(DData.GetInt(this.gameObject.name + "passedGold"));
        passedSilver = int2bool(DData.GetInt(this.gameObject.name + "passedSilver"));
        passedBronze = int2bool(DData.GetInt(this.gameObject.name + "passedBronze"));
    }
	/// <summary>
	/// Writes the same five keys LOAD reads and stores the flags as 1 or 0 via bool2int, so a SAVE
	/// followed by a LOAD restores the same values.
	/// </summary>
	public void SAVE()
	{
		DDebugger.LogWarning("SAVE CHALLENGE"+this.gameObject.name);
        string testString = this.gameObject.name;
		
            DData.SetFloat(testString + "BestScore", BestScore);
            DData.SetInt(testString + "played", bool2int(played));
            DData.SetInt(testString + "passedGold", bool2int(passedGold));
            DData.SetInt(testString + "passedSilver", bool2int(passedSilver));
            DData.SetInt(testString + "passedBronze", bool2int(passedBronze));
        
	}
	
    /// <summary>
    /// Reads straight from storage rather than the BestScore field, so a score changed in memory
    /// but not yet saved is not reflected.
    /// </summary>
    public float getBest()
    {
        DDebugger.Log("BEST "+this.gameObject.name+" "+DData.GetFloat(this.gameObject.name + "BestScore") );
        
        return DData.GetFloat(this.gameObject.name + "BestScore");
    }
    /// <summary>
    /// The static overloads read any challenge's progress by name without an instance, using the
    /// same key scheme and the same only-1-is-true rule as int2bool.
    /// </summary>
    public static float getBest(string challengeName)
    {
        return DData.GetFloat(challengeName + "BestScore");
    }
    public bool getPlayed()
    {
        return int2bool(DData.GetInt(this.gameObject.name + "played"));
    }
    public static bool getPlayed(string challengeName)
    {
        return DData.GetInt(challengeName + "played") == 1 ? true : false;
    }
    public bool getPassedGold()
    {
        return int2bool(DData.GetInt(this.gameObject.name + "passedGold"));
    }
    public static bool getPassedGold(string challengeName)
    {
        return DData.GetInt(challengeName + "passedGold") == 1 ? true : false; ;
    }
    public bool getPassedSilver()
    {
        bool returnSilver = int2bool(DData.GetInt(this.gameObject.name + "passedSilver"));
        return returnSilver;
        

    }
    public static bool getPassedSilver(string challengeName)
    {
        return DData.GetInt(challengeName + "passedSilver") == 1 ? true : false;
    }
    public bool getPassedBronze()
    {
        bool returnBronze = int2bool(DData.GetInt(this.gameObject.name + "passedBronze"));
        return returnBronze;
        

    }
    public static bool getPassedBronze(string challengeName)
    {
        return DData.GetInt(challengeName +"passedBronze")==1?true:false;
    }
    /// <summary>
    /// Maps the style to its mode number; for example CannonDefence gives 3 and Tutorial gives 99.
    /// The checks are independent and exactly one matches any defined style, so 0 comes back only
    /// for a value outside the enum.
    /// </summary>
    public int getChallengeMode()
    {
        int ChallengeMode = 0;
        if (_ChallengeStyle == ChallengeStyle.Waypoint)
        {
            ChallengeMode = 1;
        }
        if (_ChallengeStyle == ChallengeStyle.GoalScorer)
        {
            ChallengeMode = 2;
        }
        if (_ChallengeStyle == ChallengeStyle.CannonDefence)
        {
            ChallengeMode = 3;
        }
        if (_ChallengeStyle == ChallengeStyle.AIMatchChallenge)
        {
            ChallengeMode = 4;
        }
        if (_ChallengeStyle == ChallengeStyle.MultiBall)
        {
            ChallengeMode = 5;
        }
        if (_ChallengeStyle == ChallengeStyle.BallSorter)
        {
            ChallengeMode = 6;
        }
        if (_ChallengeStyle == ChallengeStyle.Tutorial)
        {
            ChallengeMode = 99;
        }
        return ChallengeMode;
    }
    /// <summary>
    /// Returns 1 to 12. OutDoor_Dirt_Day gives 3 while OutDoor_Grass_Day gives 5, unlike the enum
    /// order. 0 comes back only for a value outside the enum.
    /// </summary>
    public int getStadium()
    {
        int currentLevel = 0;
        if (_Stadiums == Stadiums.City_Day)
        {
            currentLevel = 1;
        }
        if (_Stadiums == Stadiums.City_Night)
        {
            currentLevel = 2;
        }
        if (_Stadiums == Stadiums.OutDoor_Dirt_Day)
        {
            currentLevel = 3;
        }
        if (_Stadiums == Stadiums.OutDoor_Dirt_Night)
        {
            currentLevel = 4;
        }
        if (_Stadiums == Stadiums.OutDoor_Grass_Day)
        {
            currentLevel = 5;
        }
        if (_Stadiums == Stadiums.OutDoor_Grass_Night)
        {
            currentLevel = 6;
        }
        if (_Stadiums == Stadiums.Stadium_Day)
        {
            currentLevel = 7;
        }
        if (_Stadiums == Stadiums.Stadium_Night)
        {
            currentLevel = 8;
        }
        if (_Stadiums == Stadiums.Docks_Day)
        {
            currentLevel = 9;
        }
        if (_Stadiums == Stadiums.Docks_Night)
        {
            currentLevel = 10;
        }
        if (_Stadiums == Stadiums.Docks_Dusk)
        {
            currentLevel = 11;
        }
        if (_Stadiums == Stadiums.Docks_Overcast)
        {
            currentLevel = 12;
        }
        return currentLevel;
    }
    /// <summary>
    /// Stores flags as 1 or 0 in DData's integer slots.
    /// </summary>
    private int bool2int(bool _bool)
    {
        int returnInt = 0;
        if (_bool == true)
        {
            returnInt = 1;
        }
        return returnInt;
    }
    /// <summary>
    /// Only exactly 1 maps to true; 0, negatives and any other number read as false.
    /// </summary>
    private bool int2bool(int _int)
    {
        bool returnBool = false;
        if (_int == 1)
        {
            returnBool = true;
        }
        return returnBool;
    }
	/// <summary>
	/// Checks the managers in a fixed order and pauses only the first one found. LauncherMgr comes
	/// first and also pauses every ballScript in the scene, then MultiBallMgr, then BallSorterMgr.
	/// If none exists, nothing happens.
	/// </summary>
	public void Pause()
	{
		LauncherMgr tempLaucherMgr = FindObjectOfType(typeof(LauncherMgr)) as LauncherMgr;
		if(tempLaucherMgr)
		{
			tempLaucherMgr.Pause();
			ballScript[] _balls = FindObjectsOfType(typeof(ballScript)) as ballScript[];
            for (int i = 0; i < _balls.Length; i++)
            {
                _balls[i].PAUSE();
            }
			return;
		}
		MultiBallMgr tempMultiBallMgr = FindObjectOfType(typeof(MultiBallMgr)) as MultiBallMgr;
		if(tempMultiBallMgr)
		{
			tempMultiBallMgr.Pause();
			return;
		}
		BallSorterMgr tempBallSorterMgr = FindObjectOfType(typeof(BallSorterMgr)) as BallSorterMgr;
		if(tempBallSorterMgr)
		{
			tempBallSorterMgr.Pause();
			return;
		}
		
		
		
		
	}
	/// <summary>
	/// Mirrors Pause with the same search order, so the manager that Pause stopped is the one
	/// resumed as long as the scene hasn't changed.
	/// </summary>
	public void Resume()
	{
        DDebugger.LogError("Resume Resume Resume");
        LauncherMgr tempLaucherMgr = FindObjectOfType(typeof(LauncherMgr)) as LauncherMgr;
		if(tempLaucherMgr)
		{
			tempLaucherMgr.Resume();
			ballScript[] _balls = FindObjectsOfType(typeof(ballScript)) as ballScript[];
            for (int i = 0; i < _balls.Length; i++)
            {
                _balls[i].UNPAUSE();
            }
			return;
		}
		MultiBallMgr tempMultiBallMgr = FindObjectOfType(typeof(MultiBallMgr)) as MultiBallMgr;
		if(tempMultiBallMgr)
		{
			tempMultiBallMgr.Resume();
			return;
		}
		BallSorterMgr tempBallSorterMgr = FindObjectOfType(typeof(BallSorterMgr)) as BallSorterMgr;
		if(tempBallSorterMgr)
		{
			tempBallSorterMgr.Resume();
			return;
		}
	}

	// Update is called once per frame
    public bool convertNow = false;
    
    public bool randomCodeNow = false;

    /// <summary>
    /// LoadSetup's default path and ReloadSetup set this; ReloadSetup destroys the previous value
    /// before replacing it.
    /// </summary>
    public GameObject setup;
	/// <summary>
	/// Acts as an inspector button: ticking convertNow runs Convert once, and the flag is cleared
	/// first so it doesn't repeat every frame.
	/// </summary>
	void Update () 
    {
        if(convertNow)
        {
            convertNow = false;
            Convert();
        }
	}
	
    /// <summary>
    /// Moves this challenge's children under a new root named "&lt;name&gt;_Setup", the layout
    /// LoadSetup and Start look for; if that root already exists it stops.
    /// </summary>
    public void Convert()
    {
        print("Convert");
        // This local shadows the setup field, which Convert leaves unchanged.
        GameObject setup = GameObject.Find(this.gameObject.name + "_Setup");
        if (setup != null)
        {
            DDebugger.LogError("Already Conveted");
            return;
        }
        setup = new GameObject();
        setup.name = this.gameObject.name + "_Setup";
        // Reparenting removes a child, so childCount drops and the later children shift down, and
        // each pass moves every other remaining child. With 8 children, the first pass moves those
        // at 0, 2, 4 and 6 and leaves 4, the next pass leaves 2, and so on, which is why the pass
        // is repeated.
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).parent = setup.transform;
        }
    }
    /// <summary>
    /// Replaces the scene's lightmap textures and light probes with those baked for this challenge,
    /// found under its own name or under the override name.
    /// </summary>
    public void SetLightMapsNew()
    {
        string pathString = this.gameObject.name;
        if (OverrideSetupName)
        {
            pathString = OverrideSetupNameString;
        }
        DDebugger.LogWarning("SetLightMapsNew pathString = " + pathString);
        LightmapData[] _lightMaps = LightmapSettings.lightmaps;
        // Starting at 1 means entry 0 keeps its current data; with three lightmaps, it loads
        // "<path>_1" and "<path>_2" from ChallengeNodes. The count is whatever the scene already
        // has, and a missing texture leaves that slot's lightmapFar null.
        for (int i = 1; i < _lightMaps.Length; i++)
        {
            // A new LightmapData replaces each slot, so lightmapFar is the only texture set on it.
            LightmapData tempLightMap = new LightmapData();
            tempLightMap.lightmapFar = Resources.Load("ChallengeNodes/" + pathString + "_" + i.ToString()) as Texture2D;
            _lightMaps[i] = tempLightMap;
        }
        LightProbes myLightProbes = Resources.Load("ChallengeNodes/" + pathString + "_LightProbes") as LightProbes;
        // Probes are swapped only when the asset exists; otherwise the scene keeps its current
        // probes.
        if (myLightProbes)
        {
            LightmapSettings.lightProbes = myLightProbes;
        }
        
        // Assigning the array back is what applies the replaced entries to the scene.
        LightmapSettings.lightmaps = _lightMaps;
    }
    /// <summary>
    /// Random.Range with integers excludes its upper bound, so the code falls between 1000 and
    /// 99998.
    /// </summary>
    private void randomCode()
    {
        ChallengeCode = Random.Range(1000, 99999);
    }
    
}
