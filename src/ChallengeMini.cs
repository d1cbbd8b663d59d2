/*
 * Serializable record of one challenge's code, set flag, level, mode and which medals were passed.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeMini
{
	public string code = string.Empty;
	public bool Set;
	public int level;
	public int mode;
	public bool GoldPassed;
	public bool SilverPassed;
	public bool BronzePassed;
}
