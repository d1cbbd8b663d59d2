// Stands in for HOTween 1.x: a tween of named fields or properties of one target from their values at its
// start to the given ends, over its duration with its ease, after its delay.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween {
	public class Tweener : ABSTweenComponent {
		readonly object target;
		readonly EaseType ease;
		readonly List<TweenedMember> members = new List<TweenedMember>();

		internal Tweener(object target, float duration, TweenParms parms) {
			this.target = target;
			_duration = duration;
			ease = parms.ease;
			delay = parms.delay;
			autoKill = parms.autoKill;
			onStart = parms.onStart;
			onComplete = parms.onComplete;
			onRewinded = parms.onRewinded;
			foreach (KeyValuePair<string, object> prop in parms.props) {
				TweenedMember member = TweenedMember.Find(target, prop.Key, prop.Value);
				if (member != null) {
					members.Add(member);
				}
			}
			HOTween.Add(this);
		}

		// A target without the named members, or a destroyed object, is not tweened.
		internal override bool dead {
			get { return members.Count == 0 || (target is Object && (Object)target == null); }
		}

		protected override void Startup() {
			foreach (TweenedMember member in members) {
				member.Capture();
			}
		}

		protected override void Render(float t, bool forwards) {
			float eased = _duration > 0f ? Easing.Apply(ease, t / _duration) : (forwards ? 1f : 0f);
			foreach (TweenedMember member in members) {
				member.Apply(eased);
			}
		}
	}
}
