using UnityEngine;

/// <summary>
/// Setting Now in the inspector calls DoitNow once on the next frame.
/// </summary>
public class TextureCreatorTester : MonoBehaviour
{
	public TextureMakerNew _TextureMakerNew;
	public bool Now;
	
	void DoitNow ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if(Now)
		{
			// Cleared before the call, so each tick of Now triggers only one run.
			Now = false;
			DoitNow();
		}
	}
	
}
