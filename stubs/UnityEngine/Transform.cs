// Stand-in for the Unity 4 engine's Transform: the hierarchy, local and world position, rotation and scale
// with real matrix maths (a rotation set is normalized, as the engine does), and the Find / GetChild /
// enumeration of children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space {
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField = Vector3.zero;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;

		public Vector3 localPosition {
			get { return localPositionField; }
			set { localPositionField = value; }
		}

		public Quaternion localRotation {
			get { return localRotationField; }
			set { localRotationField = Quaternion.Normalize(value); }
		}

		public Vector3 localScale {
			get { return localScaleField; }
			set { localScaleField = value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotationField.eulerAngles; }
			set { localRotationField = Quaternion.Euler(value); }
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 local = Matrix4x4.TRS(localPositionField, localRotationField, localScaleField);
				return parentField == null ? local : parentField.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix {
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 position {
			get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPositionField = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = Quaternion.Normalize(parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Multiplies the local scales up the parent chain axis by axis and ignores rotations,
		/// whereas Unity works the scale out of the world matrix. So for a child turned 90 degrees
		/// about y under a parent scaled (2, 1, 1), this gives (2, 1, 1) and Unity gives (1, 1, 2).
		/// </summary>
		public Vector3 lossyScale {
			get {
				Vector3 s = localScaleField;
				for (Transform t = parentField; t != null; t = t.parentField) {
					s = Vector3.Scale(s, t.localScaleField);
				}
				return s;
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Transform parent {
			get { return parentField; }
			set {
				// As in the engine, a transform is never put under itself or one of its children.
				if (value != null && value.IsChildOf(this)) {
					Debug.LogError("Cannot make " + name + " a child of itself or of one of its children");
					return;
				}
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parentField != null) {
					parentField.children.Remove(this);
				}
				parentField = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScaleField = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Engine.Refresh(gameObject);
			}
		}

		static float Div(float a, float b) {
			return b == 0f ? a : a / b;
		}

		public void SetParent(Transform parent) {
			this.parent = parent;
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentField != null) {
					t = t.parentField;
				}
				return t;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException here,
		/// where Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// Walks a copy of the child list taken when the loop starts, so children added, removed or
		/// re-parented during a foreach do not change what is visited. Unity reads the live
		/// children by index, so there moving a child out mid-loop skips the one after it.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		public bool IsChildOf(Transform parent) {
			for (Transform t = this; t != null; t = t.parentField) {
				if (t == parent) {
					return true;
				}
			}
			return false;
		}

		public void DetachChildren() {
			foreach (Transform child in new List<Transform>(children)) {
				child.parent = null;
			}
		}

		internal void CopyWorldFrom(Transform other) {
			localPositionField = other.position;
			localRotationField = other.rotation;
			localScaleField = other.localScaleField;
		}

		public Vector3 TransformPoint(Vector3 position) {
			return localToWorldMatrix.MultiplyPoint3x4(position);
		}

		public Vector3 TransformPoint(float x, float y, float z) {
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 position) {
			return worldToLocalMatrix.MultiplyPoint3x4(position);
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) {
			return InverseTransformPoint(new Vector3(x, y, z));
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 TransformDirection(float x, float y, float z) {
			return TransformDirection(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformDirection(Vector3 direction) {
			return Quaternion.Inverse(rotation) * direction;
		}

		public Vector3 InverseTransformDirection(float x, float y, float z) {
			return InverseTransformDirection(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation) {
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo) {
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Rotate(Vector3 eulerAngles) {
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) {
				localRotationField = localRotationField * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle) {
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.Self) {
				localRotationField = localRotationField * Quaternion.AngleAxis(angle, axis);
			} else {
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) {
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) {
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}
	}
}
