/*
 * A serializable, named group of tournament objects with a texture name and a difficulty that
 * defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class TournamentSet {

	public string name;

	public string textureName;

	public GameObject[] Tournaments;

	public int Difficulty = 1;
}
