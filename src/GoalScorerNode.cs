using System;
using UnityEngine;

public class GoalScorerNode : MonoBehaviour 
{			
	/// <summary>
	/// Times Power, the ball's velocity when this waypoint launches.
	/// </summary>
	public Vector3 Direction = new Vector3 ();
	[Range(0, 100)]
	public float Power = 12f;
	void Start () 
	{
	    
	}

	void Update () 
	{
        
	}

	void OnDrawGizmos()
	{
		Gizmos.color = new Color (1f, 0f, 1f, 0.5f);
		Gizmos.DrawSphere(transform.position , 1);
		
		Gizmos.DrawLine(transform.position , transform.position + Direction * Power );
	}
}
