/*
 * Every frame points the agent's destination at this object's own position.
 */
using UnityEngine;

public class Go2Me : MonoBehaviour 
{
	public NavMeshAgent _agent; 
	void Start () 
	{
	}
	void Update () 
	{
		_agent.destination = transform.position;
	}
}
