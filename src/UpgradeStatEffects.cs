using UnityEngine;

/// <summary>
/// One shown stat change of an upgrade: EffectStrength is added to the named stat.
/// </summary>
[System.Serializable]
public class UpgradeStatEffects {

	public enum StatEffects
	{
		TopSpeed,
		ZeroToSixty,
		Wieght,
		BreakingDistance,
		Grip
	}

	public StatEffects statEffects;
	public float EffectStrength;
}
