/*
 * Serializable data holders for setup in the Unity inspector: medal target thresholds, cash prizes
 * per medal, an AI car choice and a list of name strings.
 */
using UnityEngine;

[System.Serializable]
public class PrizeTargets{
	public float target;
	public float Gold = 10f;
	public float Silver = 20f;
	public float Bronze = 30f;
}

[System.Serializable]
public class CashPrizes{
	public float Gold = 300f;
	public float Silver = 200f;
	public float Bronze = 100f;
}

[System.Serializable]
public class AICar{
	public bool UseAICar;
	public int CarType;
}


[System.Serializable]
public class stringName{
	public string text;
}

[System.Serializable]
public class PictureNames{

	public System.Collections.Generic.List<stringName> _list = new System.Collections.Generic.List<stringName>();
}
