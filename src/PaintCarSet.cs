using UnityEngine;

/// <summary>
/// The paint of one garage car: its base colour, its decal layers, and the transforms whose
/// children (each with a PaintSet) are the decals and specials it can wear.
/// </summary>
public class PaintCarSet : MonoBehaviour {
	public Color BaseColor = Color.white;
	public PaintLayer[] layers;
	public Transform Decals;
	public Transform Specials;
}
