using UnityEngine;

/// <summary>
/// Holds UI references for one challenge entry; it has no behaviour of its own.
/// </summary>
public class ChallengeButton : MonoBehaviour {
	public Transform GroupTransform;
	public Challenge _Challenge;
	public UILabel label;
	public UILabel progress;
	public UISprite Medal;
	public UISprite BG;
	public UISprite Type;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
