using UnityEngine;

public class UISprite2UISliceSprite : MonoBehaviour 
{
		// Use this for initialization
	void Start () 
	{
		
	}
}
