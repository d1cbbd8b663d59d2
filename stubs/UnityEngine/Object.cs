// Stand-in for the Unity 4 engine's Object: names, destroyed-object null semantics, Instantiate (a deep copy
// with references inside the copy re-pointed), Destroy after the frame's updates, DontDestroyOnLoad and the
// FindObjectOfType family.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextID;
		string objectName;
		internal bool destroyed;
		internal int instanceID = ++nextID;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() {
			return instanceID;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			Object o = other as Object;
			if ((object)o == null && other != null) {
				return false;
			}
			return this == o;
		}

		public override int GetHashCode() {
			return instanceID;
		}

		// What Instantiate makes of an object that is not a GameObject or Component (materials, textures...).
		internal virtual Object CloneAsset() {
			// This shallow MemberwiseClone shares array and other reference fields with the
			// original, whereas Unity's Instantiate gives the asset copy its own data.
			Object copy = (Object)MemberwiseClone();
			copy.instanceID = ++nextID;
			return copy;
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}

		public static Object Instantiate(Object original) {
			if (original == null) {
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (c != null) {
				go = c.gameObject;
			}
			if (go == null) {
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = Cloner.Clone(go, map);
			clone.name = go.name + "(Clone)";
			clone.transform.CopyWorldFrom(go.transform);
			Engine.Refresh(clone);
			return c != null ? (Object)map[c] : clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (c != null) {
				go = c.gameObject;
			}
			if (go == null) {
				return Instantiate(original);
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = Cloner.Clone(go, map);
			clone.name = go.name + "(Clone)";
			clone.transform.localScale = go.transform.localScale;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Refresh(clone);
			return c != null ? (Object)map[c] : clone;
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (obj == null) {
				return;
			}
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) {
			if (obj != null) {
				obj.DestroyNow();
			}
		}

		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity's DestroyImmediate refuses to destroy an
		/// asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) {
			DestroyImmediate(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (c != null) {
				go = c.gameObject;
			}
			if (go != null) {
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (type.IsAssignableFrom(typeof(GameObject))) {
					found.Add(go);
				}
				foreach (Component comp in go.components) {
					if (type.IsInstanceOfType(comp)) {
						found.Add(comp);
					}
				}
			}
			return TypedArray(found, type);
		}

		// As in the engine, the array's own type is the one asked for, so `as T[]` works on it.
		internal static Object[] TypedArray<T>(List<T> found, Type type) where T : Object {
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				typed[i] = found[i];
			}
			return typed;
		}
	}

	public enum HideFlags {
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}

	// Copies a GameObject tree the way Instantiate does: the serialized fields of every component are
	// copied, and references to objects inside the copied tree point at their copies.
	static class Cloner {
		static readonly BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Clone(GameObject original, Dictionary<object, object> map) {
			GameObject clone = CreateTree(original, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			return clone;
		}

		static GameObject CreateTree(GameObject original, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(original.name, false);
			go.tag = original.tag;
			go.layer = original.layer;
			go.isStatic = original.isStatic;
			go.activeSelfField = original.activeSelf;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parentField = parent;
			if (parent != null) {
				parent.children.Add(go.transform);
			}
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
				ConstructorInfo ctor = c.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) {
					ctor.Invoke(copy, null);
				}
				copy.Attach(go);
				Behaviour b = c as Behaviour;
				if (b != null) {
					((Behaviour)copy).enabledField = b.enabledField;
				}
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children) {
				CreateTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsInitOnly || f.IsLiteral) {
						continue;
					}
					if (!engineType && !IsSerialized(f)) {
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		// What the engine's serializer gives a new script of the game: an empty string, array or list, and an
		// instance of each serializable class, wherever a serialized field has no value of its own.
		internal static void InitSerialized(object target, int depth) {
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsInitOnly || f.IsLiteral || !IsSerialized(f) || f.GetValue(target) != null) {
						continue;
					}
					Type type = f.FieldType;
					object value = null;
					if (type == typeof(string)) {
						value = "";
					} else if (type.IsArray) {
						value = Array.CreateInstance(type.GetElementType(), 0);
					} else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
						value = Activator.CreateInstance(type);
					} else if (!type.IsValueType && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
						&& type.Assembly != typeof(Object).Assembly && depth < 7 && type.GetConstructor(Type.EmptyTypes) != null) {
						value = Activator.CreateInstance(type);
						InitSerialized(value, depth + 1);
					}
					if (value != null) {
						f.SetValue(target, value);
					}
				}
			}
		}

		static bool IsSerialized(FieldInfo f) {
			if (f.IsNotSerialized) {
				return false;
			}
			if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) {
				return false;
			}
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t) {
			if (t.IsArray) {
				return IsSerializableType(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return IsSerializableType(t.GetGenericArguments()[0]);
			}
			// IsSerializable also accepts types Unity's serializer skips, such as Dictionary,
			// generic classes and nested arrays or lists, so this stub copies such fields where
			// Unity leaves them at their initial values.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Assembly == typeof(Object).Assembly || t.IsSerializable;
		}

		static object CopyValue(object value, Dictionary<object, object> map) {
			// Null stays null here; Unity's serializer gives a null serialized string, array, list
			// or class an empty or new value.
			if (value == null) {
				return null;
			}
			object mapped;
			if (value is Object) {
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) {
				return value;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) {
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			if (!t.IsValueType && t.IsSerializable) {
				if (map.TryGetValue(value, out mapped)) {
					return mapped;
				}
				// Through the map, fields that shared one instance share its copy, which keeps the
				// runtime type; Unity 4 stores such a class by value under the field's declared
				// type, so shared instances come apart and subclasses are cut to that type.
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[value] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) {
					foreach (FieldInfo f in bt.GetFields(Fields)) {
						if (!f.IsNotSerialized && !f.IsLiteral) {
							f.SetValue(copy, CopyValue(f.GetValue(value), map));
						}
					}
				}
				return copy;
			}
			return value;
		}
	}
}
