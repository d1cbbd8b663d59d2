/*
 * Static event-tracking hooks with empty bodies, so calling them does nothing.
 */
using UnityEngine;


public class Tracker : MonoBehaviour 
{
	
	void Start () 
	{
	
	}
		
	public static void TimedEvent(string eventName)
	{
	}
	
	public static void InfoEvent(string eventName, string info)
	{
	}
	
	
}
