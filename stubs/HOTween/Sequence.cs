// Stands in for HOTween 1.x: a timeline holding tweens (and other sequences) at set times, played as one.
// A sequence is created paused; its parts start, complete and rewind as its play head passes them.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {
	public class Sequence : ABSTweenComponent {
		readonly List<KeyValuePair<float, ABSTweenComponent>> parts = new List<KeyValuePair<float, ABSTweenComponent>>();

		public Sequence() : this(new SequenceParms()) {
		}

		public Sequence(SequenceParms parms) {
			loops = parms.loops;
			loopType = parms.loopType;
			autoKill = parms.autoKill;
			onComplete = parms.onComplete;
			onRewinded = parms.onRewinded;
			Pause();
			HOTween.Add(this);
		}

		public void Insert(float time, ABSTweenComponent part) {
			HOTween.Remove(part);
			int i = parts.FindIndex(p => p.Key > time);
			parts.Insert(i < 0 ? parts.Count : i, new KeyValuePair<float, ABSTweenComponent>(time, part));
			float end = time + part.delay + part.fullDuration;
			if (end > _duration) {
				_duration = end;
			}
		}

		public void Append(ABSTweenComponent part) {
			Insert(_duration, part);
		}

		// Going forwards the parts are visited in time order, going backwards in reverse, so that where two
		// parts tween the same value the later one in the direction of play has the last word. At the end
		// every part is at its end, whatever the rounding of the times.
		protected override void Render(float t, bool forwards) {
			for (int n = 0; n < parts.Count; n++) {
				KeyValuePair<float, ABSTweenComponent> p = parts[forwards ? n : parts.Count - 1 - n];
				p.Value.Goto(t >= _duration ? float.PositiveInfinity : t - p.Key - p.Value.delay, forwards);
			}
		}
	}
}
