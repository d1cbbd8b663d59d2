using UnityEngine;

/// <summary>
/// Exposes the NGUI label showing this tournament team button's text.
/// </summary>
public class ButtonTournamentTeam : MonoBehaviour {
	
	public UILabel label;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
