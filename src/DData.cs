/*
 * Thin static wrapper that sends integer, float and string reads and writes straight to Unity's
 * PlayerPrefs, so the debug sliders and the reset tool share one key store.
 */
using UnityEngine;

#region NOTES
// interface to the Unity Data 
// packs common requests into one place
#endregion

public class DData : MonoBehaviour 
{
	#region Overrides - do not use this for now
	const string file = "SR2Data?tag=";
	const string fileRoot = "SR2Data";
	const bool UseES2 = false;
	static int loadCount = 0;	// saves us doing too many non important loads
	#endregion

	#region Accessors

	/// <summary>
	/// PlayerPrefs returns 0 when the key is absent, so a missing key and a stored 0 look the same.
	/// </summary>
	public static int GetInt( string key )
	{
		return PlayerPrefs.GetInt( key );
	}

	public static int GetInt( string key, int _default)
	{
		return PlayerPrefs.GetInt( key, _default );
	}

	public static void SetInt( string key, int amount )
	{
		PlayerPrefs.SetInt( key, amount );
	}

	public static float GetFloat( string key )
	{
		return PlayerPrefs.GetFloat( key );
	}

	public static void SetFloat( string key, float amount )
	{
		PlayerPrefs.SetFloat( key, amount );
	}

	public static string GetString( string key )
	{
		return PlayerPrefs.GetString( key );
	}
	public static void SetString( string key, string amount )
	{
		PlayerPrefs.SetString( key, amount );
	}

	public static void Save()
	{
	}
	#endregion
	
	/// <summary>
	/// Clears every PlayerPrefs key, including keys written directly rather than through this
	/// class.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
