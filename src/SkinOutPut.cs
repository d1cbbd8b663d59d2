/*
 * When runNow is set, Update takes the first TextureMakerNew found in the scene, clears the flag
 * so this runs once, and starts one coroutine per name. Each coroutine is delayed by its index in
 * seconds, so names 0, 1 and 2 wait 0, 1 and 2 s.
 */
using UnityEngine;
using System.Collections;

public class SkinOutPut : MonoBehaviour {
	
	TextureMakerNew _TextureMakerNew;
	
	public string[] Names;
	
	public bool runNow;
	

	void RunNow()
	{
		
		_TextureMakerNew.SaveTextures = true;
		
		int i = 0;
		
		foreach(string name in Names)
		{
			StartCoroutine(render(i,name));
			i++;
		}
		
	}
	
	IEnumerator render(float waitTime,string name)
	{
		yield return new WaitForSeconds(waitTime);
	}
	

	

	void Update () {
		
		if(runNow)
		{
			TextureMakerNew[] _allTexturesMakers = FindObjectsOfType(typeof(TextureMakerNew)) as TextureMakerNew[];
			
			// Needs at least one TextureMakerNew in the scene for index 0 to exist.
			_TextureMakerNew = _allTexturesMakers[0];
			
			runNow = false;
			
			RunNow();
		}
	}
}
