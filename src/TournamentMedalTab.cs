/*
 * Holds the top and bottem sprites of one medal entry, with no behavior.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TournamentMedalTab : MonoBehaviour {

	public UISprite top;
	public UISprite bottem;
}
