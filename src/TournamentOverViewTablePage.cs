/*
 * Holds a round page's title label and the parent for its result rows.
 */
using UnityEngine;

public class TournamentOverViewTablePage : MonoBehaviour {
	public UILabel                   title;
	public Transform                 hook;
}
