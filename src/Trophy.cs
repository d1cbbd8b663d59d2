/*
 * Serializable record holding two trophy prefab references and a base offset vector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Trophy 
{
	public GameObject TrophyPrefab;
	public GameObject TrophyPrefab_Hidden;
	public Vector3 BaseOffset;
}
