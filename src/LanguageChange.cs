using UnityEngine;

public class LanguageChange : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Invoked by name through Unity messaging, so renaming breaks the hookup.
	/// </summary>
	void OnSelectionChange( string item)
	{
		// MonoBehaviour.print forwards to Debug.Log.
		print (item);
	}
}
