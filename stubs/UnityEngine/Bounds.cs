// Stand-in for the Unity 4 engine's Bounds value type (an axis-aligned box).
using System;

namespace UnityEngine {
	/// <summary>
	/// Lacks Expand and SqrDistance, which Unity's Bounds has.
	/// </summary>
	public struct Bounds {
		Vector3 _center;
		Vector3 _extents;

		public Bounds(Vector3 center, Vector3 size) {
			_center = center;
			_extents = size * 0.5f;
		}

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
		public Vector3 extents { get { return _extents; } set { _extents = value; } }
		public Vector3 min { get { return _center - _extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return _center + _extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) {
			_extents = (max - min) * 0.5f;
			_center = min + _extents;
		}

		public void Encapsulate(Vector3 point) {
			Vector3 lo = min;
			Vector3 hi = max;
			SetMinMax(new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z)),
				new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z)));
		}

		public void Encapsulate(Bounds bounds) {
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		public bool Contains(Vector3 point) {
			Vector3 lo = min;
			Vector3 hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public bool Intersects(Bounds bounds) {
			Vector3 lo = min;
			Vector3 hi = max;
			Vector3 olo = bounds.min;
			Vector3 ohi = bounds.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		public bool IntersectRay(Ray ray) {
			float distance;
			return IntersectRay(ray, out distance);
		}

		// Slab test; distance is 0 when the ray starts inside the box.
		public bool IntersectRay(Ray ray, out float distance) {
			Vector3 o = ray.origin;
			Vector3 d = ray.direction;
			Vector3 lo = min;
			Vector3 hi = max;
			double tMin = double.NegativeInfinity;
			double tMax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				double oi = i == 0 ? o.x : (i == 1 ? o.y : o.z);
				double di = i == 0 ? d.x : (i == 1 ? d.y : d.z);
				double loi = i == 0 ? lo.x : (i == 1 ? lo.y : lo.z);
				double hii = i == 0 ? hi.x : (i == 1 ? hi.y : hi.z);
				if (Math.Abs(di) < 1E-12) {
					if (oi < loi || oi > hii) {
						distance = 0f;
						return false;
					}
					continue;
				}
				double t1 = (loi - oi) / di;
				double t2 = (hii - oi) / di;
				if (t1 > t2) {
					double t = t1;
					t1 = t2;
					t2 = t;
				}
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) {
					distance = 0f;
					return false;
				}
			}
			if (tMax < 0.0) {
				distance = 0f;
				return false;
			}
			distance = (float)Math.Max(tMin, 0.0);
			return true;
		}

		public static bool operator ==(Bounds lhs, Bounds rhs) {
			return lhs._center == rhs._center && lhs._extents == rhs._extents;
		}

		public static bool operator !=(Bounds lhs, Bounds rhs) {
			return !(lhs == rhs);
		}

		public override bool Equals(object other) {
			if (!(other is Bounds)) {
				return false;
			}
			Bounds b = (Bounds)other;
			return _center.Equals(b._center) && _extents.Equals(b._extents);
		}

		public override int GetHashCode() {
			return _center.GetHashCode() ^ (_extents.GetHashCode() << 2);
		}

		public override string ToString() {
			return "Center: " + _center + ", Extents: " + _extents;
		}
	}
}
