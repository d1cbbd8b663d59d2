/*
 * While a collider stays in contact, pushes the first contacted object on layer 10 away from this
 * object. The force is applied at the contact point.
 */
using UnityEngine;

public class WallPushBack : MonoBehaviour
{
		
		
		// Use this for initialization
		void Start ()
		{

				
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
		



		void OnCollisionStay (Collision collision)
		{
			foreach (ContactPoint contact in collision.contacts) 
			{
				if(contact.otherCollider.gameObject.layer == 10)
				{
				Vector3 forceVect = contact.otherCollider.transform.position-this.transform.position;
				// The force scales with the distance between the two centres. For example, an
				// object 5 units away gets a force of magnitude 2. The break limits this to one
				// push per collision callback.
				contact.otherCollider.gameObject.rigidbody.AddForceAtPosition((forceVect*0.4f),contact.point);
					break;
				}
		}
	}
}
