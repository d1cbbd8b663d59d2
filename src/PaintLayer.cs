/*
 * Serializable paint decal records: location, purchased and set flags, tint, offset and a 30-entry
 * per-car flag array; PaintLayers holds the list.
 */
using UnityEngine;

[System.Serializable]
public class PaintLayer
{
	public string name;
	public string Location = "Decals";
	public enum DecalLocation
	{
		Decals,Specials
	}
	public DecalLocation _DecalLocation;
	public bool purcased;
	public bool layerSet;
	public Color _Color = Color.white;
	public Vector2 offset = Vector2.zero;
	public bool[] carsSet = new bool[30];

}

[System.Serializable]
public class PaintLayers
{
	public PaintLayer[] layers;
}
