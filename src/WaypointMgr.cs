/*
 * Runs a point-to-point waypoint challenge. After the end of the first frame, it collects the
 * objects tagged "waypoint" sorted by name and shows a ring at the current one, with an arrow
 * aimed at the next. Each WaypointNode that is hit calls WaypointTriggered. That call advances
 * waypointCount, updates the "hit-total" score text and moves the challenge on: two rings and two
 * arrows alternate, so one shrinks while the other grows. The last waypoint shows a flag instead
 * of an arrow, and passing it ends the Challenge. coneHit shows a penalty pop-up and adds
 * ConeHitTime to the match time.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Linq;

public class WaypointMgr : MonoBehaviour
{

		/// <summary>
		/// Assigned in Awake and cleared in OnDestroy.
		/// </summary>
		public static WaypointMgr instance;

		public GameObject WaypointRing1;
		public GameObject WaypointRing2;
		public GameObject WaypointArrow1;
		public GameObject WaypointArrow2;
		public GameObject WaypointFlag;

		public Transform WaypointRing1Trans;
		public Transform WaypointRing2Trans;
		public Transform WaypointArrow1Trans;
		public Transform WaypointArrow2Trans;
		public Transform WaypointFlagTrans;

		/// <summary>
		/// Picks the pair used by the next trigger: true brings in ring 2 and arrow 2, false brings
		/// in ring 1 and arrow 1.
		/// </summary>
		public bool waypointPong = false;

		public GameObject[] waypoints;
		public Transform[] waypointsTrans;
		public WaypointNode[] WaypointNodes;
		/// <summary>
		/// Index of the waypoint currently shown. It rises on each hit and is stepped back to the
		/// last index once the route is finished.
		/// </summary>
		public int waypointCount;
		public int waypointTotal;

		public ParticleEmitter emitter;

		Challenge _Challenge;

		public GameObject DirectionHelper;
		public Transform DirectionHelperTrans;
		Transform gameCam;
		public GameObject coneHitIndicator;
		/// <summary>
		/// Awake overwrites this with 2 seconds, so the inspector value does not take effect.
		/// </summary>
		public float ConeHitTime = 10f;

		void OnDestroy ()
		{
				// Destroys the scene instances made in Awake, not the prefabs.
				instance = null;
				Destroy (WaypointRing1);
				WaypointRing1 = null;
				Destroy (WaypointRing2);
				WaypointRing2 = null;
				Destroy (WaypointArrow1);
				WaypointArrow1 = null;
				Destroy (WaypointArrow2);
				WaypointArrow2 = null;
				Destroy (WaypointFlag);
				WaypointFlag = null;
		}

		void Awake ()
		{
				instance = this;
				print ("WaypointMgr Awake");

				DirectionHelper = new GameObject ();
				DirectionHelperTrans = DirectionHelper.transform;


				// Replaces the prefab references with scene instances. Ring 2 and arrow 2 are
				// cloned from the fresh ring 1 and arrow 1 instances, so each pair looks alike.
				WaypointRing1 = Instantiate (WaypointRing1) as GameObject;
				WaypointRing2 = Instantiate (WaypointRing1) as GameObject;
				WaypointArrow1 = Instantiate (WaypointArrow1) as GameObject;
				WaypointArrow2 = Instantiate (WaypointArrow1) as GameObject;
				WaypointFlag = Instantiate (WaypointFlag) as GameObject;

				WaypointRing1Trans = WaypointRing1.transform;
				WaypointRing2Trans = WaypointRing2.transform;
				WaypointArrow1Trans = WaypointArrow1.transform;
				WaypointArrow2Trans = WaypointArrow2.transform;
				WaypointFlagTrans = WaypointFlag.transform;

				// Every marker starts at zero scale and appears only when a tween grows it.
				WaypointFlag.transform.localScale = Vector3.zero;
				WaypointRing1.transform.localScale = Vector3.zero;
				WaypointRing2.transform.localScale = Vector3.zero;
				WaypointArrow1.transform.localScale = Vector3.zero;
				WaypointArrow2.transform.localScale = Vector3.zero;

				ConeHitTime = 2f;
				_Challenge = FindObjectOfType (typeof(Challenge)) as Challenge;
				print ("WaypointMgr Awake End");
		}

		void Start ()
		{
				StartCoroutine (JustAfterStart ());
		}

		IEnumerator JustAfterStart ()
		{
				// Resumes at the end of the first frame, after the Start calls of that frame.
				yield return new WaitForEndOfFrame ();
				print ("WaypointMgr Start");

				// The route follows string order of the object names. For example, "wp10" sorts
				// before "wp2".
				waypoints = (from go in GameObject.FindGameObjectsWithTag ("waypoint")
			orderby go.name
			select go).ToArray ();


				print ("waypoints = GameObject. go.name ).ToArray();");
				// At least two waypoints are needed: this line reads index 0, and the arrow below
				// aims at waypointCount + 1.
				waypoints [0].GetComponent<WaypointNode> ().Active = true;
				print ("waypoints[0].GetComponent<WaypointNode>().Active = true");
				waypointsTrans = new Transform[waypoints.Length];
				WaypointNodes = new WaypointNode[waypoints.Length];
				for (int i=0; i<waypoints.Length; i++) {
						waypointsTrans [i] = waypoints [i].transform;
						WaypointNodes [i] = waypoints [i].GetComponent<WaypointNode> ();
				}
				// Set to true because ring 1 is shown first, so the first hit brings in ring 2.
				waypointPong = true;
				WaypointRing1.transform.localPosition = waypointsTrans [0].position;
				ShowWaypointWithArrow (WaypointRing1Trans, waypointsTrans [waypointCount].localScale, WaypointArrow1Trans, waypointsTrans [waypointCount + 1]);
		print ("ShowWaypointWithArrow");
		GameObject GO = GameObject.FindGameObjectWithTag ("GameGUI");

		if (GO != null) {
			print ("GO = " + GO.name);
			MatchGUIMgr.instance = GO.GetComponent<MatchGUIMgr> ();
			print ("MatchGUIMgr.instance = GO.GetComponent<MatchGUIMgr)");
		} else {
			print ("MatchGUIMgr.instance GO == null");
		}

				// An object tagged "GUICamera" must exist.
				gameCam = GameObject.FindGameObjectWithTag ("GUICamera").transform;
				print ("GUICamera");
				waypointTotal = waypoints.Length;
				if (MatchGUIMgr.instance) {
						MatchGUIMgr.instance.updateChallengeScore ("0-" + waypoints.Length.ToString ());
				}
		print ("WaypointMgr Start End");

		}

		/// <summary>
		/// Trace with 3 waypoints: the first hit sets count 1 and shows ring 2 at waypoint 1 with
		/// an arrow to waypoint 2. The second hit sets count 2, the last index, so ring 1 shows at
		/// waypoint 2 with the flag. The third hit sets count 3, which ends the challenge and steps
		/// count back to 2.
		/// </summary>
		public void WaypointTriggered ()
		{
		
	
				waypointCount++;
				if (MatchGUIMgr.instance) {
						MatchGUIMgr.instance._TimeAttackScoreBoard.WaypointHit ();
				}
				updateScore ();
				if (waypointCount < waypoints.Length) {

						// Only the next node is armed. WaypointNode ignores triggers while Active
						// is false, so waypoints must be hit in order.
						WaypointNodes [waypointCount].Active = true;

						if (waypointPong) {
								WaypointRing2Trans.localPosition = waypointsTrans [waypointCount].position;
								if (waypointCount != waypoints.Length - 1) {
										ShowWaypointWithArrow (WaypointRing2Trans, waypointsTrans [waypointCount].localScale, WaypointArrow2Trans, waypointsTrans [waypointCount + 1]);
										HideWaypointWithArrow (WaypointRing1Trans, WaypointArrow1Trans);
								} else {
										DDebugger.LogError ("LAST");
										ShowWaypointWithFlag (WaypointRing2Trans, waypointsTrans [waypointCount].localScale, WaypointFlagTrans, waypointsTrans [waypointCount]);
										HideWaypointWithArrow (WaypointRing1Trans, WaypointArrow1Trans);
								}
								waypointPong = false; 
						} else {
								WaypointRing1Trans.localPosition = waypointsTrans [waypointCount].position;
								if (waypointCount != waypoints.Length - 1) {
										ShowWaypointWithArrow (WaypointRing1Trans, waypointsTrans [waypointCount].localScale, WaypointArrow1Trans, waypointsTrans [waypointCount + 1]);
										HideWaypointWithArrow (WaypointRing2Trans, WaypointArrow2Trans);
								} else {
										DDebugger.LogError ("LAST");
										ShowWaypointWithFlag (WaypointRing1Trans, waypointsTrans [waypointCount].localScale, WaypointFlagTrans, waypointsTrans [waypointCount]);
										HideWaypointWithArrow (WaypointRing2Trans, WaypointArrow2Trans);
								}
								HideWaypointWithArrow (WaypointRing2Trans, WaypointArrow2Trans);
								waypointPong = true;
						}
				}else {
						print ("DONE");
						
				if(MatchGUIMgr.instance)
				{
					MatchGUIMgr.instance._TimeAttackScoreBoard.EndEffect();
				}
						_Challenge.ChallengeEnd ();
						// Brings the count back to a valid index, so the array reads below stay in
						// range.
						waypointCount--;
					if (waypointPong) {
								WaypointRing2Trans.localPosition = waypointsTrans [waypointCount].position;
								HideWaypoint (WaypointRing1Trans);
								waypointPong = false; 
						} else {
								WaypointRing1Trans.localPosition = waypointsTrans [waypointCount].position;
								HideWaypoint (WaypointRing2Trans);
								waypointPong = true;
						}

				}
		}

		/// <summary>
		/// Pops the ring from zero up to the waypoint's own scale, with an overshooting ease.
		/// </summary>
		public void ShowWaypoint (Transform _waypoint, Vector3 scale)
		{
				_waypoint.localScale = Vector3.zero;

				HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", scale)
		    .Ease (EaseType.EaseOutBack));
		}

		public void ShowWaypointWithArrow (Transform _waypoint, Vector3 scale, Transform Arrowtrans, Transform NextTrans)
		{

				_waypoint.localScale = Vector3.zero;

				// Copies the ring's world position into the arrow's local position.
				Arrowtrans.localPosition = _waypoint.position;

				// DirectionHelper serves only as a scratch transform for LookAt. The arrow copies
				// its rotation, so it points from this ring toward the next waypoint.
				DirectionHelperTrans.position = _waypoint.position;
				DirectionHelperTrans.LookAt (NextTrans.position);
				Arrowtrans.rotation = DirectionHelperTrans.rotation;

				HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", scale)
		    .Ease (EaseType.EaseInOutExpo));

				HOTween.To (Arrowtrans, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.one)
		    .Ease (EaseType.EaseInOutExpo));

		}

		/// <summary>
		/// Same as ShowWaypointWithArrow, but the marker grows to scale 6 and is not rotated.
		/// </summary>
		public void ShowWaypointWithFlag (Transform _waypoint, Vector3 scale, Transform Arrowtrans, Transform NextTrans)
		{
				_waypoint.localScale = Vector3.zero;
				Arrowtrans.localPosition = _waypoint.position;
				HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", scale)
		    .Ease (EaseType.EaseInOutExpo));
		
				HOTween.To (Arrowtrans, 0.75f, new TweenParms ()
		    .Prop ("localScale", new Vector3 (6, 6, 6))
		    .Ease (EaseType.EaseInOutExpo));
		
		}

		/// <summary>
		/// Bursts 50 particles at the ring, if an emitter is set, while the ring shrinks to zero.
		/// </summary>
		public void HideWaypoint (Transform _waypoint)
		{
				if (emitter) {
						emitter.transform.localPosition = _waypoint.position;
						emitter.Emit (50);
				}
				HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo));
		}

		public void HideWaypointWithArrow (Transform _waypoint, Transform _Arrow)
		{
				if (emitter) {
						emitter.transform.localPosition = _waypoint.position;
						emitter.Emit (50);
				}
				HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo));

				HOTween.To (_Arrow, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo));
		}

		/// <summary>
		/// Chains three 0.75 s tweens into an auto-killed sequence: shrink, move to the local
		/// origin, then scale to zero again. The emitter is moved to the ring but not fired.
		/// </summary>
		public void HideWaypointAndMoveTo (Transform _waypoint, Vector3 scale, Transform newPos)
		{
				if (emitter) {
						emitter.transform.localPosition = _waypoint.position;
				}
				Sequence _Sequence = new Sequence (new SequenceParms ().AutoKill (true));

				_Sequence.Append (HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo)));

				_Sequence.Append (HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localPosition", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo)));

				_Sequence.Append (HOTween.To (_waypoint, 0.75f, new TweenParms ()
		    .Prop ("localScale", Vector3.zero)
		    .Delay (0f)
		    .Ease (EaseType.EaseInOutExpo)));


		}

		void updateScore ()
		{
				if (MatchGUIMgr.instance) {
						// Example: two hits out of five waypoints give "2-5".
						MatchGUIMgr.instance.updateChallengeScore (waypointCount.ToString () + "-" + waypoints.Length.ToString ());
				}
		}


		/// <summary>
		/// Spawns the penalty indicator under the GUI pop-up hook, tracking the hit transform. It
		/// grows with an elastic ease over 1.25 s and fades to clear after a 1 s delay.
		/// MatchGUIMgr.instance must be set.
		/// </summary>
		public void coneHit (Transform hitTrans)
		{
				GameObject go = Instantiate (coneHitIndicator) as GameObject;
				go.transform.parent = MatchGUIMgr.instance.popUpHook;
				DDebugger.LogError ("CONE HIT Waypoint Mgr");
				go.transform.localScale = Vector3.zero;
				go.GetComponent<UIFollowTarget> ().target = hitTrans;
				go.GetComponent<UIFollowTarget> ().mUICamera = MatchGUIMgr.instance.GUICamera;
				
				HOTween.To (go.transform, 1.25f, new TweenParms ()
						.Prop ("localScale", new Vector3 (40, 30, 30))
						.Delay (0f)
						.Ease (EaseType.EaseOutElastic));

				HOTween.To (go.GetComponent<UIColorAnimator> (), 1.25f, new TweenParms ()
						.Prop ("color", Color.clear)
						.Delay (1f));
				go.GetComponent<UISprite>().spriteName = "Plus2";
				if (MatchMgr.instance) {
						// Penalty: the match time grows by ConeHitTime seconds.
						MatchMgr.instance.matchTime += ConeHitTime;
						if (MatchGUIMgr.instance._TimeAttackScoreBoard) {
								MatchGUIMgr.instance._TimeAttackScoreBoard.ShowError ();
						}
				}
		}

}
