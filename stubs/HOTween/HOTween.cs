// Stands in for HOTween 1.x: the tween manager. It lives as a component on a "HOTween" object kept across
// level loads, created by Init or by the first tween (again after the object is destroyed), and its Update
// advances every running tween and sequence by the engine's scaled frame time.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween {
	public class HOTween : MonoBehaviour {
		static HOTween instance;
		static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

		public static void Init() {
			if (instance == null) {
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<HOTween>();
			}
		}

		public static Tweener To(object neededProp, float duration, TweenParms parms) {
			return new Tweener(neededProp, duration, parms);
		}

		// Kills every tween and sequence; returns how many there were.
		public static int Kill() {
			int count = running.Count;
			foreach (ABSTweenComponent c in running.ToArray()) {
				c.Kill();
			}
			running.Clear();
			return count;
		}

		internal static void Add(ABSTweenComponent c) {
			Init();
			running.Add(c);
		}

		internal static void Remove(ABSTweenComponent c) {
			running.Remove(c);
		}

		void Update() {
			foreach (ABSTweenComponent c in running.ToArray()) {
				c.Update(Time.deltaTime);
			}
			running.RemoveAll(c => c.killed);
		}

		// The tweens belong to the object that runs them.
		void OnDestroy() {
			if (instance == this) {
				instance = null;
				running.Clear();
			}
		}
	}
}
