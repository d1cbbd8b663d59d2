/*
 * Animates an end-of-match scoreboard with HOTween. Start parks Display at (0,180,0), hides the
 * letters, makes the label clear, sets the glow to black and turns off every digit object. Show
 * picks the result text, caps both scores at 99, sets MoveWait and starts ShowWait. ShowWait fades
 * in the label, sweeps the streaks, enables the digits, then slides and shrinks Display to
 * (-220,140,0) and clears MoveWait. Hide and ReShow move Display up by 500 units or back to that
 * corner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
public class ScoreBoardText : MonoBehaviour
{

    public Transform letterFirst;
    public Transform letterSecond;
    public Transform letterDivider;

    public UILabel winLabel;

    public Transform winTrans;

    public Transform streak1;
    public Transform streak2;

    public UISprite Glow;
    public Light _light;

	public Transform Display;
    
    /// <summary>
    /// The ones digit of each score indexes these arrays directly, so each needs entries 0 through
    /// 9.
    /// </summary>
    public GameObject[] Number1_1;
    public GameObject[] Number1_2;

    public GameObject[] Number2_1;
    public GameObject[] Number2_2;

    /// <summary>
    /// True from the Show call until ShowWait finishes, so other code can poll whether the
    /// animation is still running.
    /// </summary>
    public bool MoveWait;

	// Use this for initialization
	void Start ()
	{
		Display.transform.localPosition = new Vector3(0, 180, 0);

        letterFirst.gameObject.SetActive(false);
        letterSecond.gameObject.SetActive(false);
        letterDivider.gameObject.SetActive(false);
        winLabel.color = Color.clear;

        Glow.color = Color.black;

		foreach (GameObject nu in Number1_1)
			nu.SetActive(false);
		foreach (GameObject nu in Number1_2)
			nu.SetActive(false);
		foreach (GameObject nu in Number2_1)
			nu.SetActive(false);
		foreach (GameObject nu in Number2_2)
			nu.SetActive(false);

	}

    /// <summary>
    /// team1 is read as the player's score, judging by the label text; the light turns red only on
    /// a loss.
    /// </summary>
    public void Show(int team1,int team2)
    {
        if (team1 > team2)
        {
            winLabel.text = "YOU WIN";
        }
        if (team1 < team2)
        {
            winLabel.text = "YOU LOST";
            _light.color = Color.red;
        }
        if (team1 == team2)
        {
            winLabel.text = "DRAW";
        }

        // Capping at 99 keeps the tens digit at 9 or below, so the array indices stay in range.
        if (team1 > 99)
            team1 = 99;
        if (team2 > 99)
            team2 = 99;

        MoveWait = true;
        StartCoroutine(ShowWait(team1,team2));
    }
    public void Hide()
    {
		// The move is relative to the current position, so calling Hide twice moves Display up
		// 1000 units.
		HOTween.To(Display.transform, 0.5f, new TweenParms().Prop("localPosition", Display.transform.localPosition + Vector3.up * 500).Ease(EaseType.EaseInExpo));
    }
    public void ReShow()
    {
		HOTween.To(Display.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-220, 140, 0)).Ease(EaseType.EaseOutExpo));
    }
                                      
                                   

    IEnumerator ShowWait(int team1,int team2)
    {
        yield return new WaitForSeconds(1);
        // Each delay counts from this call, which comes after the one-second wait: streak2 starts
        // at 0.25 s, streak1 at 0.75 s, the label at 1.1 s and the scale at 1.2 s.
        HOTween.To(winLabel, 0.1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).Delay(1.1f));
        HOTween.To(winTrans, 0.2f, new TweenParms().Prop("localScale", new Vector3(47, 47, 47)).Ease(EaseType.EaseOutExpo).Delay(1.2f));
        HOTween.To(streak1, 0.6f, new TweenParms().Prop("localPosition", streak1.localPosition+new Vector3(6000,0,0)).Ease(EaseType.Linear).Delay(0.75f));
        HOTween.To(streak2, 0.6f, new TweenParms().Prop("localPosition", streak2.localPosition-new Vector3(6000,0,0)).Ease(EaseType.Linear).Delay(0.25f));
        yield return new WaitForSeconds(0.64f);




        //viewing logic for numbers
        letterDivider.gameObject.SetActive(true);

        int team1Temp = team1;
        int team1Tens = 0;
        // Repeated subtraction splits the score into digits, so 47 becomes ones 3 and tens 4.
        while (team1Temp > 9)
        {
            team1Temp -= 10;
            team1Tens += 1;
        }

        // A negative score skips the loop, so both of its digits end up as 0.
        if (team1Temp < 0)
            team1Temp = 0;

        int team2Temp = team2;
        int team2Tens = 0;
        while (team2Temp > 9)
        {
            team2Temp -= 10;
            team2Tens += 1;
        }
        if (team2Temp < 0)
            team2Temp = 0;

        Number1_1[team1Temp].SetActive(true);
        if (team1Tens > 0)
        {
            Number1_2[team1Tens].SetActive(true);
        }

        // A two-digit team2 score of 12 turns on Number2_1[1] and Number2_2[2], while a score of 7
        // turns on only Number2_1[7].
        if (team2Tens > 0)
        {
           Number2_2[team2Temp].SetActive(true);
            Number2_1[team2Tens].SetActive(true);
        }
        

        else
        {
           Number2_1[team2Temp].SetActive(true);
        }





        yield return new WaitForEndOfFrame();
		
		yield return new WaitForSeconds(1f);
		yield return new WaitForSeconds(0.5f);
		// The position and scale tweens share the same duration and delay, so Display moves and
		// shrinks together.
		HOTween.To(Display.transform, 1.15f, new TweenParms().Prop("localPosition", new Vector3(-220, 140, 0)).Ease(EaseType.EaseInOutExpo).Delay(0.4f));
		HOTween.To(Display.transform, 1.15f, new TweenParms().Prop("localScale", Vector3.one*0.7f).Ease(EaseType.EaseInOutExpo).Delay(0.4f));
        HOTween.To(winLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInQuad).Delay(0.4f));
        MoveWait = false;
    }
}
