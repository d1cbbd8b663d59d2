// Stand-in for the Unity 4 engine's Shader: a named shader; Find hands out one object per name.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name) {
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) {
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}
}
