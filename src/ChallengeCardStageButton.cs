/*
 * Holds inspector-assigned references and values for one challenge stage button and defines no
 * behaviour of its own.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ChallengeCardStageButton : MonoBehaviour {
	
	public int code;
	
	public UILabel label;
	public UIFilledSprite ring;
	public UISprite BG;
	public bool unlocked;
	public int nextChallengeNumber;
	public int medalTotal;
	
	public int medalTarget;
	public UISprite lockSprite;
	
	
	

	
	public MenuButton menuButton;
	

}
