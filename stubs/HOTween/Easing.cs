// Stands in for HOTween 1.x's eases: Robert Penner's easing equations, mapping the elapsed share of a tween
// (0 to 1) to the share of the change shown.
using System;

namespace Holoville.HOTween.Core {
	internal static class Easing {
		const float Back = 1.70158f;

		/// <summary>
		/// Takes only the elapsed share of the tween, where HOTween's own ease classes take the
		/// elapsed time, the start value, the change and the duration.
		/// </summary>
		internal static float Apply(EaseType ease, float t) {
			switch (ease) {
				case EaseType.Linear: return t;
				case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
				case EaseType.EaseInOutSine: return 0.5f * (1f - (float)Math.Cos(t * Math.PI));
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return 1f - Out(t, 2);
				case EaseType.EaseInOutQuad: return InOut(t, 2);
				case EaseType.EaseInOutCubic: return InOut(t, 3);
				case EaseType.EaseOutQuint: return 1f - Out(t, 5);
				case EaseType.EaseInOutQuint: return InOut(t, 5);
				case EaseType.EaseInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				case EaseType.EaseInOutExpo:
					if (t <= 0f || t >= 1f) {
						return t <= 0f ? 0f : 1f;
					}
					return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
				case EaseType.EaseOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case EaseType.EaseInOutCirc:
					return t < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1 - 4 * t * t)) : 0.5f * (1f + (float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)));
				// The elastic period is fixed here at Penner's default, 0.3 of the duration (0.45
				// for the in-out form), with no amplitude to set.
				case EaseType.EaseInElastic: return 1f - OutElastic(1f - t, 0.3f);
				case EaseType.EaseOutElastic: return OutElastic(t, 0.3f);
				case EaseType.EaseInOutElastic:
					return t < 0.5f ? 0.5f * (1f - OutElastic(1f - 2 * t, 0.45f)) : 0.5f * (1f + OutElastic(2 * t - 1, 0.45f));
				case EaseType.EaseInBack: return t * t * ((Back + 1) * t - Back);
				case EaseType.EaseOutBack: return 1f - (1f - t) * (1f - t) * ((Back + 1) * (1f - t) - Back);
				case EaseType.EaseOutBounce: return OutBounce(t);
			}
			throw new ArgumentException("HOTween: no ease " + ease);
		}

		// (1 - t) to the power n.
		static float Out(float t, int n) {
			return (float)Math.Pow(1f - t, n);
		}

		static float InOut(float t, int n) {
			return t < 0.5f ? 0.5f * (float)Math.Pow(2 * t, n) : 1f - 0.5f * (float)Math.Pow(2 - 2 * t, n);
		}

		static float OutElastic(float t, float period) {
			if (t <= 0f || t >= 1f) {
				return t <= 0f ? 0f : 1f;
			}
			return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * 2 * Math.PI / period)) + 1f;
		}

		static float OutBounce(float t) {
			if (t < 1 / 2.75f) {
				return 7.5625f * t * t;
			}
			if (t < 2 / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
