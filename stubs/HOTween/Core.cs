// Stands in for HOTween 1.x: the callback type and the part that tweens and sequences share, a play head on
// a timeline of loops that plays forwards or backwards and raises the start, complete and rewind events.
using System;
using UnityEngine;

namespace Holoville.HOTween.Core {
	public class TweenDelegate {
		public delegate void TweenCallback();
	}

	public abstract class ABSTweenComponent {
		internal float _duration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool autoKill = true;
		internal TweenDelegate.TweenCallback onStart, onComplete, onRewinded;
		float position;
		internal bool killed;
		float delayed;
		bool paused;
		bool backwards;
		bool started;
		bool complete;

		// One loop.
		public float duration { get { return _duration; } }
		public float timeScale = 1f;
		public bool isPaused { get { return paused || killed; } }
		public bool isComplete { get { return complete; } }
		// Killed, or auto-killed at its end.
		public bool destroyed { get { return killed; } }

		internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : _duration * loops; } }

		public void Play() {
			paused = false;
		}

		public void Pause() {
			paused = true;
		}

		public void PlayForward() {
			backwards = false;
			paused = false;
		}

		public void PlayBackwards() {
			backwards = true;
			paused = false;
		}

		// Back to the start, events included, and paused there.
		public void Rewind() {
			Goto(0f, false);
			delayed = 0f;
			backwards = false;
			paused = true;
		}

		public void Kill() {
			killed = true;
			HOTween.Remove(this);
		}

		// A tween whose target is gone does nothing more.
		internal virtual bool dead { get { return false; } }

		// A tween of its own (not inside a sequence), advanced by the manager.
		internal void Update(float deltaTime) {
			if (dead) {
				Kill();
			}
			if (paused || killed) {
				return;
			}
			float dt = deltaTime * timeScale;
			if (!backwards && delayed < delay) {
				delayed += dt;
				if (delayed < delay) {
					return;
				}
				dt = delayed - delay;
				delayed = delay;
			}
			Goto(position + (backwards ? -dt : dt), !backwards);
			if (backwards ? !started : complete) {
				paused = true;
				if (complete && autoKill) {
					Kill();
				}
			}
		}

		// Moves the play head to pos (in this timeline's units) going forwards or backwards: a start going
		// forwards raises OnStart, the end OnComplete, and a way back to the start OnRewinded.
		internal void Goto(float pos, bool forwards) {
			if (dead) {
				return;
			}
			float full = fullDuration;
			if (forwards) {
				if (pos < 0f || complete) {
					return;
				}
				if (pos > full) {
					pos = full;
				}
				if (!started) {
					started = true;
					Startup();
					Raise(onStart);
				}
				Move(pos, true);
				if (pos >= full) {
					complete = true;
					Raise(onComplete);
				}
			} else {
				if (!started || (pos >= full && position >= full)) {
					return;
				}
				pos = Mathf.Clamp(pos, 0f, full);
				complete = false;
				Move(pos, false);
				if (pos <= 0f) {
					started = false;
					Raise(onRewinded);
				}
			}
		}

		// Renders the loop that pos falls in; a restart between loops first rewinds this loop's parts.
		void Move(float pos, bool forwards) {
			int from = Loop(position), to = Loop(pos);
			if (forwards && to > from) {
				Render(from, _duration, true);
				if (loopType == LoopType.Restart) {
					Render(from, 0f, false);
				}
			}
			position = pos;
			Render(to, pos - to * _duration, forwards);
		}

		int Loop(float pos) {
			if (_duration <= 0f || loops == 1) {
				return 0;
			}
			int loop = (int)(pos / _duration);
			return loops > 0 && loop >= loops ? loops - 1 : loop;
		}

		void Render(int loop, float time, bool forwards) {
			if (loopType == LoopType.Yoyo && loop % 2 == 1) {
				time = _duration - time;
				forwards = !forwards;
			}
			Render(Mathf.Clamp(time, 0f, _duration), forwards);
		}

		protected virtual void Startup() {
		}

		// Shows the state at time t of one loop.
		protected abstract void Render(float t, bool forwards);

		static void Raise(TweenDelegate.TweenCallback callback) {
			if (callback == null) {
				return;
			}
			try {
				callback();
			} catch (Exception e) {
				Engine.Report(e);
			}
		}
	}
}
