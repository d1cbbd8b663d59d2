/*
 * Serializable data record of strings and flags for one store entry, with no behaviour of its own;
 * MenuOrder is the only field given a default value, 5.
 */
using UnityEngine;
using System;

[Serializable]
public class SR2StoreItem
{
	public string id;
	public string textureID;
	public bool mostPopular;
	public bool bestValue;
	public bool balls;
	public bool coin;
	public string stringValue;
	public bool mustByFirst;
	public string mustByFirstID;
	public string hideIfBoughtID1;
	public string hideIfBoughtID2;
	public bool special;
	public string specialFunction;
	public bool noAndroid;

	public int MenuOrder = 5;
}
