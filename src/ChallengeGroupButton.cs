/*
 * Holds inspector-set references and flags for a challenge group button: labels, sprites, four
 * challenge slots with medal sprites, lock and car or spec requirement fields, a blinker and the
 * group number; it has no behaviour.
 */
using UnityEngine;

public class ChallengeGroupButton : MonoBehaviour {

	public Transform GroupTransform;
	public UILabel label;
	public UILabel progress;
	public UISprite Sprite;
	public UISprite SpecSprite;
	public bool unlocked;
	public int completeMore;
	
	public bool requiresCar;
	public bool correctCar;
	
	public Transform MedalHook;
	public int requiredCar;
	
	public UISprite Challenge1_Set;
	public UISprite Challenge2_Set;
	public UISprite Challenge3_Set;
	public UISprite Challenge4_Set;
	public UISprite Challenge1_Medal;
	public UISprite Challenge2_Medal;
	public UISprite Challenge3_Medal;
	public UISprite Challenge4_Medal;

	public Blinkers blinker;
	
	public bool requiresSpec;
	public int spec;
	
	public int groupNumber;

}
