/*
 * Holds a single UILabel reference as a public field; it has no behaviour.
 */
using UnityEngine;

public class TournamentOverviewCardDivider : MonoBehaviour {

	public UILabel lable;

}
