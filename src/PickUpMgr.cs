/*
 * Schedules the single cash pickup during play: after a random delay it drops the pickup at a
 * random drop point, gives it 10 seconds, then tells it to vanish. The manager runs only when the
 * match type is 0 and H2HMode is not 1, and otherwise disables itself.
 */
using UnityEngine;

public class PickUpMgr : MonoBehaviour {

  public Transform[] dropPoints;
  public Zone[] dropZones;
  public GoldenBallMgr _GoldenBallMgr;
  public float timer;
  public GameObject cashBall;
  public PickUp cashPickUp;
  public Transform cashBallTrans;
  public Transform cashBallInnerTrans;
  public Transform ballTrans;
  public Transform activeTrans;
  public PickUp activePickUp;
  public bool PickupActive = false;
  public float timeOut;
    
    void Start () {

         if (MatchMgr.instance.matchType != 0)
         {
             enabled = false;
             cashBall.SetActive(false);
             return;
         }

         ballTrans = MatchMgr.instance.ball;
         timer = Random.Range (15f,30f);
         cashBall.SetActive(false);
         MatchGUIMgr.instance.CashMessageFollow.target = cashBallTrans;

         if (DData.GetInt("H2HMode") == 1)
         {
             enabled = false;
             return;
         }
        
	}

     void Update()
     {
          if (MatchMgr.instance._state == MatchMgr.GameStateID.inPlay)
          {
              if (!PickupActive)
              {
                  if (!_GoldenBallMgr.goldenBallActive)
                  {
                    // The spawn countdown is frozen while a golden ball is active.
                    timer -= Time.deltaTime;
                  }
                  if (timer < 0)
                  {
                       PickupActive = true;
                       timeOut = 10;
                       //1) pick random zone / ball position
                       //2) show visual 10 seconds
                       //3) if not picked up after 10 seconds, show dissapear animation, pick again
                       DDebugger.LogError("SPAWN");
                       cashBall.SetActive (true);
                       cashPickUp.Spawn (dropPoints[Random.Range(0,dropPoints.Length)].position);
                       activePickUp = cashPickUp;
                       // The next delay is 10 to 30 seconds, but it only counts down after the
                       // current 10 second window ends, whether or not the pickup was collected
                       // earlier.
                       timer = Random.Range (10f,30f);

                  }
              }
              else
              {
                  timeOut -= Time.deltaTime;
                  if (timeOut < 0)
                  {
                      PickupActive = false;
                      activePickUp.NotPickedUp ();
                  }

              }


          }
     }
}
