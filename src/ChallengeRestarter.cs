/*
 * Exposes a restartNow flag that Update checks each frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChallengeRestarter : MonoBehaviour
{
	public bool restartNow;
	
	void Start ()
	{	
	}
	
	void Update ()
	{		
		if(restartNow)
		{
			
		}
	}
}
