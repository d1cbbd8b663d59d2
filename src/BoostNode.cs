/*
 * Holds one gauge pip's sprites, transforms, particles and ready flag.
 */
using UnityEngine;

public class BoostNode : MonoBehaviour
{
	
	public UISprite BG;
	public Transform BGTrans;
	
	public UISprite Node;
	public Transform NodeTrans;
	
	public ParticleSystem PFX;
	
	public bool ready;
}
