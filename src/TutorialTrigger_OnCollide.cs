using UnityEngine;

public class TutorialTrigger_OnCollide : MonoBehaviour {

	public TutorialSet _stage;
	public bool SendFail = false;
	public bool SendPass = false;
	bool Active = true;
	private bool triggered = false;
	// Use this for initialization
	void Start () {
		// Replaces any inspector-assigned stage with the nearest TutorialSet among the parents.
		_stage = NGUITools.FindInParents<TutorialSet>(gameObject);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (!this.triggered && Active) {
			if (collision.collider.gameObject.layer == 10)
			{
				// Later hits are ignored until reset() clears both flags.
				this.triggered = true;
				Active = false;
				
				if (SendFail) {
					_stage.Fail();
					_stage.failed = true; //let it know you know you did the wrong thing
				}
				if (SendPass) {
					_stage.Pass();
				}
			}
		}
	}
	public void reset()
	{
		this.triggered = false;
		Active = true;
	}
}
