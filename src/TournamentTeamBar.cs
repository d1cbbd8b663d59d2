/*
 * Holds a team's label, badge and car sprites and a rating transform; it has no behaviour.
 */
using UnityEngine;


public class TournamentTeamBar : MonoBehaviour 
{
	public UILabel teamName;
	public UISprite teamBadge;
	
	public UISprite carSprite;
	public UISprite carSpecSprite;
	
	public Transform RatingTrans;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
