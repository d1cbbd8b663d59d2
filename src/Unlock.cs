/*
 * Serializable unlock record: a name, key/value pairs, a once-only flag, and ball, coin and car ID
 * rewards.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Unlock
{
	public string name;
	/// <summary>
	/// Initialised so a new instance never starts with a null list.
	/// </summary>
	public List<keyValues> _keyValues = new List<keyValues>();
	public bool onlyOnce;
	public int balls;
	public int coins;
	public string car_ID;
}
