/*
 * Editor-usable reset: deleteAll wipes all saved prefs, resets MatchSettings and destroys any
 * object named TextureCreator.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class DeleteAll : MonoBehaviour {

	public bool DeleteNow;

	public bool H2H;
	public bool ClearH2HSetup;

	public bool Career;
	public bool SkipTutorial;
	public bool SkipBuys;

	public bool PlayedChallenge;

	public int addCash;
	public bool AddCashNow;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void deleteAll()
	{
		print("deleteAll");
		DData.DeleteAll();

		GameObject _obj = GameObject.Find("TextureCreator");
		
		MatchSettings.ResetSetting();
		
		if(_obj)
		{
			Destroy(_obj);
		}
        // Written after the wipe, so careerStage exists afterwards with value 0.
        DData.SetInt("careerStage", 0);
	}
}
