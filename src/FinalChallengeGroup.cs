/*
 * Serializable data for the final challenge group: staged lists of ChallengeMini records, the
 * required cars and a texture name.
 */
using UnityEngine;

[System.Serializable]
public class FinalChallengeGroup
{
	public FinalStageGroup[] StageGroups;
	public int[] requiredCars;
	public string textureName;
}

[System.Serializable]
public class FinalStageGroup
{
	public ChallengeMini[] ChallengeMinis;
}
