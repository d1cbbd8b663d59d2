/*
 * Serializable data for a challenge group: its challenges, staged subsets, unlock point, car or
 * spec requirements, button and texture name. StageGroup holds one stage's challenge objects.
 */
using UnityEngine;

[System.Serializable]
public class CallengeGroup
{
	public string ChallengeGroupName;
	public GameObject[] Challenges;
	public StageGroup[] StageGroups;
	public int unlockPoint;
	[HideInInspector]
	public UIPanel _UIPanel;
	[HideInInspector]
	public Transform ChallengesTransform;
	
	public bool requiresCar;
	public int requiredCar;
	public bool requiresSpec;
	public int spec;
	public ChallengeGroupButton button;
	public int[] requiredCars;
	
	public string textureName;
}

[System.Serializable]
public class StageGroup
{
	public GameObject[] Challenges;
}
