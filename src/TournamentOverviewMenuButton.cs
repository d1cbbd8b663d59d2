/*
 * Holds a label, a GroupID and an isGroup flag; it has no behaviour.
 */
using UnityEngine;

public class TournamentOverviewMenuButton : MonoBehaviour {

	public UILabel LableName;

	public int GroupID;

	public bool isGroup;
}
