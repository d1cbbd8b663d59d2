/*
 * Spawns a tinted shield effect wherever something hits this collider. Start picks red for layer
 * 20 and blue for layer 21. OnCollisionEnter uses the first contact and, on those two layers,
 * instantiates shieldEffect at the contact point. The effect is turned so its up axis follows the
 * contact normal, and its particle system gets the layer's color.
 */
using UnityEngine;

public class OtherBallBlocker : MonoBehaviour {

	public GameObject shieldEffect;
	int layer;
	public Color color;
	public AudioSource clip;
	void Start () 
	{
		clip = audio;
		layer = gameObject.layer;

		if (layer == 20)
		{
			color = Color.red;
		}
		if (layer == 21)
		{
			color = Color.blue;
		}
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		bool hit = false;
		ContactPoint contact = collision.contacts[0];
		print("SomethingHit = " + contact.otherCollider.gameObject.layer);

		if (layer == 21)
		{
			if (contact.otherCollider.gameObject.layer == 24)
			{
				print("HIT");
			}
			// hit is set for this object's layer whatever was struck; the checks for layers 24 and
			// 25 only log.
			hit = true;
		}
		if (layer == 20)
		{
			if (contact.otherCollider.gameObject.layer == 25)
			{
				print("HIT");
			}
			hit = true;
		}
		
		
		if (!hit)
			return;
		
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		
		Vector3 pos = contact.point;
		
		GameObject newExplosion = Instantiate(shieldEffect, pos,rotation) as GameObject;
		newExplosion.GetComponent<ParticleSystem>().startColor = color;
	}
}
