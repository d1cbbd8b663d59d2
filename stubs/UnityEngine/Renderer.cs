// Stand-in for the Unity 4 engine's Renderer: the enabled flag, the light-probe settings and the materials.
// As in the engine, material and materials give this renderer its own copies of materials it does not own
// yet; sharedMaterials are the assets themselves.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public bool useLightProbes;
		public Transform lightProbeAnchor;
		Material[] shared = new Material[0];
		List<Material> copies = new List<Material>();

		public Material[] sharedMaterials {
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		public Material material {
			get {
				OwnCopies();
				return shared.Length > 0 ? shared[0] : null;
			}
			set {
				if (shared.Length == 0) {
					shared = new Material[1];
				}
				shared[0] = value;
			}
		}

		public Material[] materials {
			get {
				OwnCopies();
				return sharedMaterials;
			}
		}

		void OwnCopies() {
			for (int i = 0; i < shared.Length; i++) {
				if (shared[i] != null && !copies.Contains(shared[i])) {
					string name = shared[i].name;
					shared[i] = (Material)Instantiate(shared[i]);
					shared[i].name = name + " (Instance)";
					copies.Add(shared[i]);
				}
			}
		}
	}
}
