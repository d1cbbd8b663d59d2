// Stand-in for the Unity 4 engine's Material: keeps the colours, numbers, vectors and textures set on it
// by property name (color is "_Color", mainTexture "_MainTex").
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Shader shader;
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			values = new Dictionary<string, object>(source.values);
		}

		public Color color {
			get {
				object v;
				return values.TryGetValue("_Color", out v) ? (Color)v : Color.white;
			}
			set { values["_Color"] = value; }
		}

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { values["_MainTex"] = value; }
		}

		/// <summary>
		/// Any property name is read back here; Unity logs an error when the shader has no such
		/// property.
		/// </summary>
		public Texture GetTexture(string propertyName) {
			object v;
			return values.TryGetValue(propertyName, out v) ? (Texture)v : null;
		}

		public void SetColor(string propertyName, Color color) {
			values[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value) {
			values[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 vector) {
			values[propertyName] = vector;
		}

		internal override Object CloneAsset() {
			Material copy = (Material)base.CloneAsset();
			copy.values = new Dictionary<string, object>(values);
			return copy;
		}
	}
}
