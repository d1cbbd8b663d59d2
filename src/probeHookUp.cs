using UnityEngine;

/// <summary>
/// Marks a renderer hooked to the light probes; RenderStripper removes it with the renderer.
/// </summary>
public class probeHookUp : MonoBehaviour {
}
