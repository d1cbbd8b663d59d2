/*
 * Serializable string key paired with an integer value, used in lists such as Unlock's.
 */
using System;

[Serializable]
public class keyValues
{
	public string key;
	public int values;
}
