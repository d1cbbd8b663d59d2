/*
 * Serializable holder of an upgrade's handling changes; the list starts empty, not null.
 */
using System.Collections.Generic;

[System.Serializable]
public class UpgradeEffectList {
	public List<UpgradeEffects> _list = new List<UpgradeEffects>();
}
