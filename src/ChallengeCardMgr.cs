/*
 * Lays out challenge cards as a carousel: opening one card tweens it to the centre of targetHook
 * while the rest slide off left or right under othersHook, and MoveFromHook returns each card to
 * its stored position. Show and ShowNumbered remember the chosen card in tempGO and tempCard,
 * report its code to ChallengeMgr, save, and then open or close it according to its state. Show
 * also requires the menu to be idle and the current car to be among the card's required cars.
 * CloseOpenCard and tempCardSafe read the same remembered card, so they reflect whichever show
 * call ran last.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ChallengeCardMgr : MonoBehaviour 
{
	public static ChallengeCardMgr instance;
	public Transform targetHook;
	public Transform othersHook;
	public ChallengeCard[] ChallengeCards;
	public Transform[] transforms;
	/// <summary>
	/// Resting local positions indexed like transforms; MoveFromHook reads orignalPos[i] for each
	/// transform, so it needs at least as many entries.
	/// </summary>
	public Vector3[] orignalPos;
	public GameObject tempGO;
	public ChallengeCard tempCard;
	
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{

	}
	
	/// <summary>
	/// Every card is reparented and tweened over 0.75 s at y -250: cards with an index above number
	/// go to x 2000, those below to x -2000, and the matching one to x 0. With number 2 and five
	/// cards, cards 0 and 1 go left, card 2 centres, and cards 3 and 4 go right. Show passes the
	/// card's code here, so the code picks the array index that is centred.
	/// </summary>
	public void MoveToHook(int number)
	{
		int tempInt = 0;
		for(int i = 0; i < transforms.Length; i++)
		{
			if (number < i)
			{
				transforms[i].parent = othersHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To (transforms[i], 0.75f, new TweenParms().Prop ("localPosition", new Vector3(2000,-250, 0)).Ease(EaseType.EaseInOutExpo));
			}
			else if (number == i)
			{
				transforms[i].parent = targetHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To (transforms[i], 0.75f, new TweenParms().Prop ("localPosition", new Vector3(0,-250, 0)).Ease(EaseType.EaseInOutExpo));
			}
			else if (number > i)
			{
				transforms[i].parent = othersHook.transform;
				transforms[i].localScale = Vector3.one;
				HOTween.To (transforms[i], 0.75f, new TweenParms().Prop ("localPosition", new Vector3(-2000,-250, 0)).Ease(EaseType.EaseInOutExpo));
			}
			tempInt++;
		}
	}
	
	/// <summary>
	/// Puts each card back under this object and eases it to orignalPos[i], undoing MoveToHook.
	/// </summary>
	public void MoveFromHook()
	{
		for(int i = 0; i < transforms.Length; i++)
		{
			transforms[i].parent = transform;
			transforms[i].localScale = Vector3.one;
			HOTween.To (transforms[i], 0.75f, new TweenParms().Prop ("localPosition", orignalPos[i]).Ease(EaseType.EaseInOutExpo));
		}
		
	}
	
	/// <summary>
	/// Returns true and hides the remembered card only if tempGO was set, then clears tempGO;
	/// tempCard itself is kept.
	/// </summary>
	public bool CloseOpenCard()
	{
		if (tempGO != null)
		{
			if (tempCard)
			{
				tempCard.Hide();
				
			}
			tempGO = null;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// True when no card is remembered or the remembered card is Closed, and false in any other
	/// state, such as Open.
	/// </summary>
	public bool tempCardSafe()
	{
		if (tempCard != null)
		{
			if (tempCard._state == ChallengeCard.state.Closed)
			{
				return true;
			}
			
			return false;
		}
		return true;
	}

	public void Show (GameObject go)
	{
		// tempGO is stored before the busy check, so a click ignored while the menu is busy still
		// changes what CloseOpenCard sees.
		tempGO = go;
		if (!TournamentGarageMgr.instance.MenuBusy)
		{
		ChallengeCard tempCard = go.GetComponent<ChallengeCard>();
		bool tempBool = false;
		// Linear search for the current car among the card's required cars; the first match ends
		// it.
		foreach (int c in tempCard.requiredCars)
		{print ("carCode "+c.ToString() + " "+TournamentGarageMgr.instance.currentCarNumber.ToString());
			if (c == TournamentGarageMgr.instance.currentCarNumber)
			{
				tempBool = true;
				break;
			}
		}
		
		if (tempBool == false)
		{
			print ("Wrong Car");
			// On a mismatch the required list goes to ChallengeMgr and nothing is saved, moved or
			// shown.
			ChallengeMgr.instance.WrongCar(tempCard.requiredCars);
			return;
		}
		
		tempCard.menuButton.UnHighLight();
		
		
		
		this.tempCard = tempCard;
		
			if (tempCard == null)
			{
				DDebugger.LogError("LOG ERROR");
			}
			
			
			
			MenuSounds.instance.SwapMenuBack.Play();
			
			ChallengeMgr.instance.CardPlayed = tempCard.code;
			ChallengeMgr.instance.SAVE();
			
			// A Closed card is opened and centred, an Open one is hidden, and any other state does
			// nothing.
			if (tempCard._state == ChallengeCard.state.Closed)
			{
				tempCard.Show();
				MoveToHook(tempCard.code);
			}
			if (tempCard._state == ChallengeCard.state.Open)
			{
				tempCard.Hide();
			}
		}
	}
	
	/// <summary>
	/// Same open-or-close path as Show, but without the busy check, the car check, the unhighlight
	/// or the sound.
	/// </summary>
	public void ShowNumbered(GameObject go)
	{
		ChallengeCard tempCard = go.GetComponent<ChallengeCard>();
		this.tempCard = tempCard;
		tempGO = go;
		
			if (tempCard == null)
			{
				DDebugger.LogError("LOG ERROR");
			}
			
			ChallengeMgr.instance.CardPlayed = tempCard.code;
			ChallengeMgr.instance.SAVE();
			
			if (tempCard._state == ChallengeCard.state.Closed)
			{
				tempCard.Show();
				MoveToHook(tempCard.code);
			}
			if (tempCard._state == ChallengeCard.state.Open)
			{
				tempCard.Hide();
			}
		
	}
	
}
