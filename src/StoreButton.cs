/*
 * Opens the store through the Store singleton with argument 1, then clears screens that would
 * overlap it. It hides the challenge scoreboard, the match results card and the scoreboard text,
 * finding each by object name, and deactivates LensDirt.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
	private void GotoShop ()
	{
		DDebugger.Log("GotoShop");
		
		if(Store.instance)
		{
			Store.instance.ShowStore( 1 );
			
			// GameObject.Find matches only active objects by exact name, so each lookup is
			// null-checked and a screen that is absent is skipped.
			GameObject ChallengeScoreBoardTempGO = GameObject.Find("ChallengeScoreBoard(Clone)");
			if(ChallengeScoreBoardTempGO)
			{
				ChallengeScoreBoardTempGO.GetComponent<ChallengeScoreBoard>().Hide();
			}
			
			GameObject LensDirt = GameObject.Find("LensDirt");
			if(LensDirt)
			{
				LensDirt.SetActive(false);
			}
			
			
			
			GameObject MatchResultsCard = GameObject.Find("MatchResultsCard(Clone)");
			if(MatchResultsCard)
			{
				MatchResultsCard.GetComponent<MatchResultsCard>().Hide();
			}
			
			GameObject ScoreBoardText = GameObject.Find("ScoreBoardText(Clone)");
			if(ScoreBoardText)
			{
				ScoreBoardText.GetComponent<ScoreBoardText>().Hide();
			}
		}
	}
}
