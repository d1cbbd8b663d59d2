using UnityEngine;

/// <summary>
/// Holds the medal sprite, labels and cash amount; Start and Update do nothing.
/// </summary>
public class MatchEndMedal : MonoBehaviour {
	
	public UISprite MedalSprite;
	
	public UILabel TitleLable;
	
	public UILabel CashLable;
	
	public int Cash;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
