/*
 * Flashes a bonus row's glow sprite: Start sets it to black, and each pop call builds a new
 * sequence. It goes white 0.05s in over 0.2s, plays the particles, then fades back to black over
 * 2.2s.
 */
using UnityEngine;
using Holoville.HOTween;

public class MatchResultsCardBonus : MonoBehaviour {
	
	public UILabel title;
	public UILabel cashLable;
	public UISprite iconSprite;
	public UISprite glowSprite;
	
	public ParticleSystem pfx;
	
	public int amount;
	
	private Sequence sequence;
	// Use this for initialization
	void Start () {
		glowSprite.color=Color.black;
	}
	
	public void pop () {
		sequence = new Sequence(new SequenceParms().AutoKill(false));
		
		sequence.Insert(0.05f,		HOTween.To(	glowSprite	,	0.2f	,new TweenParms().Prop("color",  new Color(1,1,1,1)).Ease(EaseType.Linear).OnComplete(Pfx)	));
		sequence.Append(	HOTween.To(	glowSprite	,	2.2f	,new TweenParms().Prop("color",  new Color(0,0,0,1)).Ease(EaseType.Linear)	));
		
		sequence.Play();
	}
	
	void Pfx () {
		pfx.Play();
	}
}
