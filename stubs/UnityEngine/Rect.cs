// Stand-in for the Unity 4 engine's Rect value type.
using System.Globalization;

namespace UnityEngine {
	public struct Rect {
		float _xMin;
		float _yMin;
		float _width;
		float _height;

		public Rect(float left, float top, float width, float height) {
			_xMin = left;
			_yMin = top;
			_width = width;
			_height = height;
		}

		public float x { get { return _xMin; } set { _xMin = value; } }
		public float y { get { return _yMin; } set { _yMin = value; } }
		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }

		public Vector2 center {
			get { return new Vector2(_xMin + _width / 2f, _yMin + _height / 2f); }
			set {
				_xMin = value.x - _width / 2f;
				_yMin = value.y - _height / 2f;
			}
		}

		// Setting a min keeps the max where it is, and the other way round.
		public float xMin {
			get { return _xMin; }
			set {
				float old = xMax;
				_xMin = value;
				_width = old - _xMin;
			}
		}

		public float yMin {
			get { return _yMin; }
			set {
				float old = yMax;
				_yMin = value;
				_height = old - _yMin;
			}
		}

		public float xMax {
			get { return _width + _xMin; }
			set { _width = value - _xMin; }
		}

		public float yMax {
			get { return _height + _yMin; }
			set { _height = value - _yMin; }
		}

		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static bool operator ==(Rect lhs, Rect rhs) {
			return lhs._xMin == rhs._xMin && lhs._yMin == rhs._yMin && lhs._width == rhs._width && lhs._height == rhs._height;
		}

		public static bool operator !=(Rect lhs, Rect rhs) {
			return !(lhs == rhs);
		}

		public override bool Equals(object other) {
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode() {
			return _xMin.GetHashCode() ^ (_width.GetHashCode() << 2) ^ (_yMin.GetHashCode() >> 2) ^ (_height.GetHashCode() >> 1);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
