using UnityEngine;

/// <summary>
/// On a paint prefab: setColorNow tints every renderer of the prefab with color.
/// </summary>
public class PaintColorGroup : MonoBehaviour {

	public Color color = Color.white;

	public void setColorNow ()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer> ()) {
			r.material.color = color;
		}
	}
}
