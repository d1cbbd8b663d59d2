/*
 * Slides a "what's new" panel in from 1000 units above, but only when showCount is greater than
 * the stored "showCount" value. Done slides it back out and stores showCount. For example, a
 * stored 0 with showCount 1 shows the panel once. Afterwards it stays hidden until showCount is
 * raised.
 */
using UnityEngine;
using Holoville.HOTween;

public class WhatsNewPopUp : MonoBehaviour
{
		Transform thisTransform;
		public int showCount = 1;
		public bool shouldShow;
		bool down;
		bool done;

		void Awake ()
		{
				thisTransform = transform;
				thisTransform.localPosition = Vector3.up * 1000;
				if (showCount > DData.GetInt ("showCount")) {
						shouldShow = true;
				}
		}

		void Start ()
		{
				if (shouldShow) {
						// Slides in over 1.6 s after a 1 s delay. OnComplete sets down.
						HOTween.To (thisTransform, 1.6f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 0))
				.Ease (EaseType.EaseOutExpo)
				.Delay (1f).OnComplete (Down));
				
				}
		}

		void Down ()
		{
				down = true;
		}

		void Done ()
		{
				Debug.Log ("DONE");
				// Ignored until the slide-in has finished, and ignored after the first dismissal.
				if (!down) {
						return;
				}
				if (done) {
						return;
				}
				done = true;
				DData.SetInt ("showCount", showCount);
				HOTween.To (thisTransform, 0.6f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 1000, 0))
				.Ease (EaseType.EaseInExpo));
		}

}
