/*
 * Runs one cash pickup: Spawn places it, turns on gravity and grows its inner model with an
 * elastic scale tween, and it then waits for a car on layer 10 whose CarInput is not AI. A trigger
 * touch adds a random cash amount to the match total and shows a message, while a collision touch
 * collects it without cash. After collection, or when the manager calls NotPickedUp, _active is
 * cleared, the inner model shrinks and the object is deactivated once the shrink completes.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PickUp : MonoBehaviour
{
  public PickUpMgr _PickUpMgr;

  public Rigidbody thisRigidbody;
  public GameObject thisGameObject;
  public Transform thisTransform;
  public ParticleSystem collectPFX;
  public ParticleSystem mainPFX;
  public Transform innerTrans;

  /// <summary>
  /// Guards both touch handlers, so a pickup is collected at most once per Spawn and ignores
  /// touches while it shrinks away.
  /// </summary>
  private bool _active = false;

    void Awake()
  {
       thisRigidbody = rigidbody;
       thisTransform = transform;
       thisGameObject = gameObject;
  }
   

    void Update()
  {
  
  }

  public void Spawn (Vector3 pos)
  {
      
       _active = true;
       thisRigidbody.useGravity = true;
       thisTransform.position = pos;
       innerTrans.localScale = Vector3.zero;
       innerTrans.localScale = Vector3.zero;
       HOTween.To (innerTrans,1, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
  }

  void OnTriggerEnter (Collider other)
  {
       if (!_active)
       {
            return;
       }

      
      if (other.gameObject.layer == 10)
      {
          CarInput v = other.attachedRigidbody.gameObject.GetComponent<CarInput> ();
          if(!v.AI)
          {
              int pick = 0;

               
               // The integer Random.Range excludes its upper bound, so the roll is 0, 1 or 2,
               // paying 50, 100 or 150.
               switch (Random.Range (0, 3))
               {
                  case 0:
                  pick = 50;
                  
                  break;
                  
                  case 1:
                  pick = 100;
                  
                  break;

                  case 2:
                  pick = 150;
                  
                  break;

                  case 3:
                  pick = 200;
                  
                  break;

                  default:
                  
                  break;

               }
               DDebugger.LogError("COLLECTED "+ pick);

             MatchGUIMgr.instance.ShowCashMessage(pick);

              MatchMgr.instance.cashPickupTotal += pick;
             _active = false;
             PickedUp ();
          }
      }
  }

  void OnCollisionEnter (Collision collision)
  {
       if (!_active)
       {
            return;
       }
       // Only the first contact on layer 10 is examined; the loop breaks there whether that car is
       // AI or not.
       for (int i = 0; i < collision.contacts.Length; i++) 
       {
           if (collision.contacts[i].otherCollider.gameObject.layer == 10)
           {
                CarInput v = collision.contacts[i].otherCollider.attachedRigidbody.gameObject.GetComponent<CarInput> ();
               

                if(!v.AI)
                {
                DDebugger.LogError("COLLECTED");
                 _active = false;
                 PickedUp ();
                } 
                break;
           }
       }
  }

  void PickedUp()
  {
      collectPFX.transform.position = thisTransform.position;
                StartCoroutine(pfxNow()); 
       
  }

   /// <summary>
   /// Waits for the end of the frame before playing the particles just moved to the pickup's
   /// position, then turns gravity off and shrinks the model, and done deactivates the object when
   /// the 0.5 second tween ends.
   /// </summary>
   IEnumerator pfxNow()
   {
        yield return new WaitForEndOfFrame();

      collectPFX.Play ();
       thisRigidbody.useGravity = false;
       HOTween.To (innerTrans, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInElastic).OnComplete(done));
        
  
   }

  public void NotPickedUp()
  {
       _active = false;
       HOTween.To (innerTrans, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInExpo).OnComplete(done));
  }

  void done()
  {
       thisGameObject.SetActive(false);
  }


}
