/*
 * Holds references to a challenge card's tween sequence, labels, sprites, background sprite and
 * texture.
 */
using UnityEngine;
using Holoville.HOTween;

public class ChallengeCardMain : MonoBehaviour 
{
	public Sequence sequence;
	public UILabel[] Labels;
	public UISprite[] sprites;
	public UISprite BG;
	public UITexture texture;
	
	public void Disable()
	{
	}
	public void Enable()
	{
	}
}
