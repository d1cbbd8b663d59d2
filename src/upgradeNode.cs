/*
 * Serializable pair of an upgrade's point amount and its cost.
 */
using UnityEngine;

[System.Serializable]
public class upgradeNode{
	public float UpgradePoint = 0.1f;
	public int UpgradeCost = 2;
}
