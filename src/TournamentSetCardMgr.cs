/*
 * Lays out the tournament-set cards when one is picked. The click handlers find the card, record
 * its code and toggle it. They slide every card in transforms so the chosen one sits on targetHook
 * and the rest move off to the sides under othersHook. tempCard remembers the last card clicked so
 * CloseOpenCard can hide it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TournamentSetCardMgr : MonoBehaviour 
{
	public Transform targetHook;
	public Transform othersHook;
	
	public Transform[] transforms;
	public Vector3[] orignalPos;
	
	TournamentSetCard tempCard;
	
	void Start()
	{
	}
	
	public void MoveToHook(int number)
	{
		MonoBehaviour.print("MoveToHook");
		// The card code is the index into transforms. For example, number 2 with four cards sends
		// cards 0 and 1 to x -2000, card 2 to x 0 and card 3 to x 2000, all at y -250.
		for(int i = 0; i < transforms.Length; i++)
		{
			if(number < i)
			{
				transforms[i].parent = othersHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To(transforms[i], 0.75f, new TweenParms().Prop("localPosition", new Vector3(2000, -250, 0)).Ease(EaseType.EaseInQuad));
			}
			else if(number == i)
			{
				transforms[i].parent = targetHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To(transforms[i], 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, -250, 0)).Ease(EaseType.EaseInQuad));
			}
			else if(number > i)
			{
				transforms[i].parent = othersHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To(transforms[i], 0.75f, new TweenParms().Prop("localPosition", new Vector3(-2000, -250, 0)).Ease(EaseType.EaseInQuad));
			}
		}
	}
	
	public void MoveFromHook()
	{
		MonoBehaviour.print("TournamentSetCardMgr MoveFromHook" + transforms.Length.ToString()  + " " + orignalPos.Length.ToString());
		StartCoroutine(MoveFromHookAfter());
	}
	
	IEnumerator MoveFromHookAfter()
	{
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("MoveFromHookAfter");		
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("TournamentSetCardMgr MoveFromHook" + transforms.Length.ToString()  + " " + orignalPos.Length.ToString());
	}
	
	public void CloseOpenCard()
	{
		if(tempCard != null)
			tempCard.Hide();
	}
	
	public void Show(GameObject go)
	{
		// The clicked object sits three levels below its card.
		TournamentSetCard Card = go.transform.parent.parent.parent.GetComponent<TournamentSetCard>();
		
		if(!Card.unlocked)
			return;
		
		tempCard = Card;
		if(tempCard == null)
		{
			DDebugger.LogError("LOG ERROR");
		}
		
		TournamentMgr.instance.SelectedCardCode = tempCard.code;
		
		// A card that is Moving is skipped by both checks, so clicks during its animation do
		// nothing; Card.Show sets Moving, so the second check cannot also fire.
		if(Card._state == TournamentSetCard.state.Closed)
		{
			
			Card.Show();
			MoveToHook(Card.code);
		}
		if(Card._state == TournamentSetCard.state.Open)
        {
			Card.Hide();
		}	
		
	}
	
	public void ShowNumbered(GameObject go)
	{
		// Unlike Show, the object is the card itself, and there is no unlock check or
		// SelectedCardCode update.
		TournamentSetCard Card = go.GetComponent<TournamentSetCard>();
		
		tempCard = Card;
		if(tempCard == null)
		{
			DDebugger.LogError("LOG ERROR");
		}
		
		if(Card._state == TournamentSetCard.state.Closed)
		{
			
			Card.Show();
			MoveToHook(Card.code);
		}
		if(Card._state == TournamentSetCard.state.Open)
        {
			Card.Hide();
		}	
		
	}
}
