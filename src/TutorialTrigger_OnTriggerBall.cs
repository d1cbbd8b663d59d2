/*
 * Counts balls that enter a trigger volume and reports pass or fail to the enclosing tutorial
 * stage. Start finds the TutorialSet among parent objects. OnTriggerEnter hides each ball on
 * targetLayer and adds it to the shared TriggerTotal. Trigger calls Fail and/or Pass at most once,
 * until reset clears triggered and restores Active.
 */
using UnityEngine;

public class TutorialTrigger_OnTriggerBall : MonoBehaviour 
{
	public TutorialSet _stage;
	public TriggerTotal _TriggerTotal;

	public bool SendFail = false;
	public bool SendPass = false;
	
	public bool Active = true;

	public bool triggered = false;
	public float currentTime = 0;
	public float triggerAfter = 1f;

	private Rigidbody _rigidbody;
	
	
	public int target = 1;
	
	public int totalcurrent = 0;
	
	public int targetLayer = 10;
	
	public float maxVelo = 1f;
	
	// Use this for initialization
	void Start () 
	{
		_stage = NGUITools.FindInParents<TutorialSet>(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Trigger(){
		
		if(!triggered && Active){
			
			print("Trigger");
			triggered = true;
			Active = false;
			
			if(SendFail){
				_stage.Fail();	
			}
			if(SendPass){
				_stage.Pass();	
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(!triggered && Active)
		if(other.gameObject.layer == targetLayer)
		{
			// Assumes every object on targetLayer carries a ballScript; a ball that is already
			// dissolving is skipped and not counted.
			if (!other.gameObject.GetComponent<ballScript>().dissolving)
			{
			other.gameObject.GetComponent<ballScript>().hideBall();
				_TriggerTotal.currentTotal++;
			}
		}
	}
	
	public void reset(){
		currentTime = 0;
			triggered = false;
			
		Active = true;
			

	}
	
}
