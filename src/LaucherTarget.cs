/*
 * Marks a launch target with a delay, a power and which launcher fires at it, and draws a
 * translucent red sphere at it in the editor.
 */
using UnityEngine;

public class LaucherTarget : MonoBehaviour {

	public float delayTime = 1.5f;
	public float power = 400;
    public FireFrom FireFromLauncher = FireFrom.Launcher1;
    int fireFrom = (int)FireFrom.Launcher1;
	public bool fired = false;
	public enum FireFrom {Launcher1 = 0,Launcher2=1};
	/// <summary>
	/// Returns 1 for Launcher1 and 2 for Launcher2, which is one-based unlike the enum values 0 and
	/// 1.
	/// </summary>
	public int GetFireFrom()
	{
		int temp = 1;
		if(FireFromLauncher== FireFrom.Launcher1)
		{
			temp = 1;
		}
		if(FireFromLauncher == FireFrom.Launcher2)
		{
			temp = 2;
		}
		return temp;
	}
	void OnDrawGizmos ()
	{
		Gizmos.color = new Color (1f, 0f, 0f, 0.5f);
		Gizmos.DrawSphere (transform.position  , 0.5f);
	}
}
