// Stands in for HOTween 1.x's plugins: a tweened field or property of a target (found by reflection, public
// or not) and the interpolation of each value type that the game tweens.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core {
	internal sealed class TweenedMember {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		object target;
		FieldInfo fieldInfo;
		PropertyInfo property;
		object start, end;

		// Null (with the error logged) when the target has no such member.
		internal static TweenedMember Find(object target, string name, object endValue) {
			TweenedMember m = new TweenedMember();
			m.target = target;
			for (Type t = target.GetType(); t != null && m.fieldInfo == null && m.property == null; t = t.BaseType) {
				m.property = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
				m.fieldInfo = m.property == null ? t.GetField(name, Flags | BindingFlags.DeclaredOnly) : null;
			}
			if (m.fieldInfo == null && m.property == null) {
				Debug.LogError("HOTween: " + target.GetType().Name + " has no field or property \"" + name + "\" to tween");
				return null;
			}
			Type type = m.fieldInfo != null ? m.fieldInfo.FieldType : m.property.PropertyType;
			m.end = Plugins.Interpolation.Convert(endValue, type, name);
			return m;
		}

		object value {
			get { return fieldInfo != null ? fieldInfo.GetValue(target) : property.GetValue(target, null); }
			set {
				if (fieldInfo != null) {
					fieldInfo.SetValue(target, value);
				} else {
					property.SetValue(target, value, null);
				}
			}
		}

		internal void Capture() {
			if (start == null) {
				start = value;
			}
		}

		internal void Apply(float t) {
			value = Plugins.Interpolation.Lerp(start, end, t);
		}
	}
}

namespace Holoville.HOTween.Plugins {
	internal static class Interpolation {
		/// <summary>
		/// Only float, int and the listed Unity value types can be tweened here, and an end value
		/// of another type throws at once; HOTween's plugins also cover other types, strings among
		/// them.
		/// </summary>
		internal static object Convert(object value, Type type, string name) {
			if (type == typeof(float) || type == typeof(int)) {
				if (value is float || value is int || value is double) {
					return System.Convert.ChangeType(value, type);
				}
			} else if (value != null && value.GetType() == type && (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4)
				|| type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect))) {
				return value;
			}
			throw new NotSupportedException("HOTween: can't tween \"" + name + "\" of type " + type.Name + " to " + (value == null ? "null" : value.GetType().Name));
		}

		// Unclamped, as eases that overshoot need.
		internal static object Lerp(object a, object b, float t) {
			if (a is float) {
				return (float)a + ((float)b - (float)a) * t;
			}
			if (a is int) {
				return (int)Math.Round((int)a + ((int)b - (int)a) * t);
			}
			if (a is Vector2) {
				return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
			}
			if (a is Vector3) {
				return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
			}
			if (a is Vector4) {
				return (Vector4)a + ((Vector4)b - (Vector4)a) * t;
			}
			if (a is Color) {
				Color c = (Color)a, d = (Color)b;
				return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
			}
			if (a is Rect) {
				Rect r = (Rect)a, s = (Rect)b;
				return new Rect(r.x + (s.x - r.x) * t, r.y + (s.y - r.y) * t, r.width + (s.width - r.width) * t, r.height + (s.height - r.height) * t);
			}
			return Slerp((Quaternion)a, (Quaternion)b, t);
		}

		// The shorter way round from a to b.
		static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			float cos = Quaternion.Dot(a, b);
			if (cos < 0f) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				cos = -cos;
			}
			float wa = 1f - t, wb = t;
			if (cos < 0.9995f) {
				float angle = (float)Math.Acos(cos), sin = (float)Math.Sin(angle);
				wa = (float)Math.Sin(wa * angle) / sin;
				wb = (float)Math.Sin(wb * angle) / sin;
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
		}
	}
}
