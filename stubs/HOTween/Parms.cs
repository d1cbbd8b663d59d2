// Stands in for HOTween 1.x: the settings of a tween (TweenParms) and of a sequence (SequenceParms), the
// ease and loop kinds.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {
	/// <summary>
	/// Fewer eases than HOTween's own EaseType, which also has the other in, out and in-out forms,
	/// such as EaseInCubic, EaseInOutBack and EaseInBounce.
	/// </summary>
	public enum EaseType {
		Linear,
		EaseInSine, EaseOutSine, EaseInOutSine,
		EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseInOutCubic,
		EaseOutQuint, EaseInOutQuint,
		EaseInExpo, EaseOutExpo, EaseInOutExpo,
		EaseOutCirc, EaseInOutCirc,
		EaseInElastic, EaseOutElastic, EaseInOutElastic,
		EaseInBack, EaseOutBack,
		EaseOutBounce
	}

	/// <summary>
	/// HOTween's own LoopType also has YoyoInverse and Incremental.
	/// </summary>
	public enum LoopType {
		Restart,
		Yoyo
	}

	/// <summary>
	/// Only part of HOTween's TweenParms is here: with no Loops method, loops and loopType keep 1
	/// and Restart.
	/// </summary>
	public class TweenParms {
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool autoKill = true;
		internal TweenDelegate.TweenCallback onStart, onComplete, onRewinded;

		public TweenParms Prop(string propName, object endValue) {
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			ease = easeType;
			return this;
		}

		public TweenParms Delay(float delay) {
			this.delay = delay;
			return this;
		}

		public TweenParms AutoKill(bool active) {
			autoKill = active;
			return this;
		}

		public TweenParms OnStart(TweenDelegate.TweenCallback function) {
			onStart = function;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function) {
			onComplete = function;
			return this;
		}

		public TweenParms OnRewinded(TweenDelegate.TweenCallback function) {
			onRewinded = function;
			return this;
		}
	}

	public class SequenceParms {
		internal int loops = 1;
		internal LoopType loopType;
		internal bool autoKill = true;
		internal TweenDelegate.TweenCallback onComplete, onRewinded;

		public SequenceParms Loops(int loops) {
			return Loops(loops, LoopType.Restart);
		}

		// -1 loops for ever.
		public SequenceParms Loops(int loops, LoopType loopType) {
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public SequenceParms AutoKill(bool active) {
			autoKill = active;
			return this;
		}

		public SequenceParms OnComplete(TweenDelegate.TweenCallback function) {
			onComplete = function;
			return this;
		}

		public SequenceParms OnRewinded(TweenDelegate.TweenCallback function) {
			onRewinded = function;
			return this;
		}
	}
}
