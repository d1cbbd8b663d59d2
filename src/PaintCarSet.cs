using UnityEngine;

/// <summary>
/// The paint of one garage car: its base colour, its decal layers, the special (a full-body design
/// named after a child of Specials) and the transforms whose children (each with a PaintSet) are the
/// decals and specials it can wear. Kept in PlayerPrefs under the car's name and loaded when the
/// garage starts; a value never saved keeps the scene's.
/// </summary>
public class PaintCarSet : MonoBehaviour {
	public Color BaseColor = Color.white;
	public PaintLayer[] layers;
	public Transform Decals;
	public Transform Specials;
	public string Special;

	void Awake()
	{
		LOAD();
	}

	public void SAVE()
	{
		saveColor(name + "Base", BaseColor);
		PlayerPrefs.SetString(name + "Special", Special);
		for (int i = 0; i < layers.Length; i++)
		{
			string key = name + "Layer" + i;
			PlayerPrefs.SetInt(key + "Purcased", layers[i].purcased ? 1 : 0);
			PlayerPrefs.SetInt(key + "Set", layers[i].layerSet ? 1 : 0);
			PlayerPrefs.SetString(key, layers[i].name);
			PlayerPrefs.SetString(key + "Location", layers[i].Location);
			saveColor(key, layers[i]._Color);
		}
	}

	public void LOAD()
	{
		BaseColor = loadColor(name + "Base", BaseColor);
		Special = PlayerPrefs.GetString(name + "Special", Special);
		for (int i = 0; i < layers.Length; i++)
		{
			string key = name + "Layer" + i;
			layers[i].purcased = PlayerPrefs.GetInt(key + "Purcased", layers[i].purcased ? 1 : 0) == 1;
			layers[i].layerSet = PlayerPrefs.GetInt(key + "Set", layers[i].layerSet ? 1 : 0) == 1;
			layers[i].name = PlayerPrefs.GetString(key, layers[i].name);
			layers[i].Location = PlayerPrefs.GetString(key + "Location", layers[i].Location);
			layers[i]._Color = loadColor(key, layers[i]._Color);
		}
	}

	static void saveColor(string key, Color color)
	{
		PlayerPrefs.SetFloat(key + "R", color.r);
		PlayerPrefs.SetFloat(key + "G", color.g);
		PlayerPrefs.SetFloat(key + "B", color.b);
	}

	static Color loadColor(string key, Color color)
	{
		return new Color(PlayerPrefs.GetFloat(key + "R", color.r), PlayerPrefs.GetFloat(key + "G", color.g), PlayerPrefs.GetFloat(key + "B", color.b));
	}
}
