/*
 * Serializable holder of an upgrade's shown stat changes; the list starts empty, not null.
 */
using System.Collections.Generic;

[System.Serializable]
public class UpgradeStatEffectList {
	public List<UpgradeStatEffects> _list = new List<UpgradeStatEffects>();
}
