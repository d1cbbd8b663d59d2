/*
 * Editor helper: ticking CheckNow logs every active UILabel in the scene whose font is
 * atlasCurrent, passing the label's GameObject as context so clicking the log entry highlights it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIFontChecker : MonoBehaviour
{
	public bool CheckNow = false;
	public bool shouldSet = false;
	public UIFont atlasCurrent;
	public UIFont atlas;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	

	void CheckName(GameObject obj, bool active)
	{
		UILabel[] UILables = FindObjectsOfType(typeof(UILabel)) as UILabel[];
		
		foreach( UILabel label in UILables) 
		{
			if(label.font == atlasCurrent)
			DDebugger.Log(label.name + " " + atlasCurrent.name, label.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CheckNow)
		{
			CheckNow = false;
			CheckName(gameObject, false);
		}
	}
}
