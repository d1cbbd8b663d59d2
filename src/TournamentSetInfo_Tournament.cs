/*
 * Holds state and label fields using the same Closed, Moving, Open pattern as TournamentSetInfo.
 * Of its methods, only the state setters, Show, ReShow and floatToTime do any work.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TournamentSetInfo_Tournament : MonoBehaviour 
{
	public float tempEnd;
	public state _state;
	
	
	public UILabel titleLable;
	public UIColorAnimator titleLableCol;
	
	public UILabel bestLable;
	public UIColorAnimator bestLableCol;
	
	public UILabel bestScoreLable;
	public UIColorAnimator bestScoreLableCol;

	public UILabel GoldTargetLable;
	public UILabel SilverTargetLable;
	public UILabel BronzeTargetLable;
	
	public UILabel GoldPrizeLable;
	public UILabel SilverPrizeLable;
	public UILabel BronzePrizeLable;
	
	public UISprite GoldMedal;
	public UISprite SilverMedal;
	public UISprite BronzeMedal;

	public UISprite GoldTick;
	public UISprite SilverTick;
	public UISprite BronzeTick;
	
	
	public Transform CardTrans;
	
	
	public enum state
	{
		Closed,
		Moving,
		Open
	}
	
	ChallengeCardChallengeButton tempButton;
	
	
	void Awake()
	{
	}
	
	void ReOpen()
	{
	}
	
	void setOpen()
	{
		_state = state.Open;
	}
	
	void setClosed()
	{
		_state = state.Closed;
	}
	
	public void ChangeChallenge(GameObject go)
	{
	}
	
	public void Show()
	{
		if(_state == state.Closed)
		{
			// Unlike TournamentSetInfo, a closed panel only moves to Moving here; nothing in this
			// class plays an animation or calls setOpen.
			_state = state.Moving;
		}
		if(_state == state.Open)
        {
            _state = state.Moving;
            Hide();
            // ReShow polls each frame until _state is Closed, which only setClosed sets, then
            // calls Show again.
            StartCoroutine(ReShow());
        }
	}
	
	public void Hide()
	{
	}
	
	IEnumerator ReShow()
	{
		while(_state != state.Closed)
			yield return null;
		
		Show();

	}
	
    public void updateInfo()
    {
		
	}
	
	
	/// <summary>
	/// Turns seconds into minutes, two-digit seconds and a three-digit field. For example, 75.25
	/// gives 1, 15 and 250, so "1:15:250". Negative input returns the fixed zero string.
	/// </summary>
	string floatToTime(float time)
	{
		if(time < 0)
		{
			return " 0:00:000";
		}
		// Multiplying by 1/60 and flooring gives whole minutes.
		int minutes = Mathf.FloorToInt(time * 0.0166666666666666666666666666667f);
		int seconds = Mathf.FloorToInt(time - minutes * 60f);
		int hundreth = Mathf.FloorToInt((time - minutes * 60) * 1000 - seconds * 1000);
		string min = minutes.ToString();
		string sec;
		if (seconds < 10)
		{
			sec = "0" + seconds.ToString();
		}
		else
		{
			sec = seconds.ToString();
		}
		string hun;
		if (hundreth < 100)
		{
			if (hundreth < 10)
			{
				hun = "00" + hundreth.ToString();
			}
			else
			{
				hun = "0" + hundreth.ToString();
			}
		}
		else
		{
			hun = hundreth.ToString();
		}
		return min + ":" + sec + ":" + hun as string;
	}
}
