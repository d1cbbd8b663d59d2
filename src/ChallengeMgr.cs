/*
 * Tracks challenge progress for the garage screen and builds its challenge UI. Awake loads saved
 * state, then walks every FinalChallengeGroup, asks Challenge for the passed medals of each set
 * challenge, records them as flags on its ChallengeMini and adds them to the medal totals. Start
 * then spawns one card per group over several frames, reading those flags for each card's counts,
 * ring and labels, so Awake must run first. When a challenge has just been played, Start waits for
 * the cards and reopens the played card. Stage and challenge buttons, and the challenge node that
 * gets loaded, all follow from currentCard, currentStageNumber and currentChallengeNumber.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class ChallengeMgr : MonoBehaviour 
{
	public static ChallengeMgr instance;
	
	public int unlockedTotal;
	
	public GarageMessage _GarageMessage;
	
	public Transform ChallengeGroupsMainMenu;
	public Transform ChallengeGroups;
	public GameObject ChallengeGroupsButtons;
	public GameObject ChallengeGroupButton;
	public GameObject ChallengeButton;
	public GameObject ChallengeGroup_Panel;
	
	
	public CallengeGroup[] CallengeSets;
	public FinalChallengeGroup[] FinalChallengeGroups;
	public int totalMedalCount;
	public int GoldMedalCount;
	public int SilverMedalCount;
	public int BronzeMedalCount;
	
	public ChallengeGarageInfo _ChallengeGarageInfo;
	
	private void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Runs as a coroutine. The card build it starts spreads over frames, so the return path has to
	/// poll cardAddDone before it touches any card.
	/// </summary>
	IEnumerator Start () 
	{
		
		addChallengeCards();

		if(PlayedChallenge == 1)
		{
			while(!cardAddDone)
			{
				yield return null;
			}

			didPlayedChallenge = true;
			TournamentGarageMgr.instance.showChallenges();
			// After sets setupDone to false after about 0.1 s, while this method is still in its
			// 0.7 s wait, so setupDone still ends up true.
			StartCoroutine(After());
		}
		yield return new WaitForSeconds(0.7f);
		setupDone = true;
	}

	/// <summary>
	/// Reopens the card saved in CardPlayed, which must be a valid index into the card transforms.
	/// It then clears PlayedChallenge and saves, so the reopen happens only on the first load after
	/// a challenge.
	/// </summary>
	IEnumerator After()
	{
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForEndOfFrame();
		_ChallengeCardMgr.ShowNumbered(_ChallengeCardMgr.transforms[CardPlayed].gameObject);		
		
		PlayedChallenge = 0;
		SAVE();
		setupDone = false;
	}
	
	public bool setupDone;
	
	public int totalChallengeCount;
	public int totalPassCount;
	public int totalGoldCount;
	public int totalSilverCount;
	public int totalBronzeCount;
	
	public bool didPlayedChallenge;
	public void Setup()
	{
	}

	/// <summary>
	/// Loads saved state before anything reads PlayedChallenge. The tally adds to the medal and
	/// pass fields rather than resetting them, so it relies on running once per instance.
	/// </summary>
	void Awake () 
	{
		instance = this;
		
		LOAD();
		
		if(PlayedChallenge == 1)
		{
			didPlayedChallenge = true;
		}
		
		totalChallengeCount = 0;
		
		GameObject CarHook1 = GameObject.FindGameObjectWithTag("ChallengeCardMgr");
		CarHook = CarHook1.transform;
		
		_ChallengeCardMgr = ChallengeCardMgr.instance;
		UpgradeMgr.instance = UpgradeMgr.instance;

		int groupNumber = 0;
		foreach(FinalChallengeGroup _FinalChallengeGroups in FinalChallengeGroups)
		{
			int stageCount = 0;
			bool nextChallengeFound = false;
			int GoldT = 0;
			int SilverT = 0;			
			int BronzeT = 0;

			foreach(FinalStageGroup _group in _FinalChallengeGroups.StageGroups)
			{
				int StageBronzeT = 0;
				int trans = 0;
				
				foreach(ChallengeMini _ChallengeMinis in _group.ChallengeMinis)
				{
					string code = _ChallengeMinis.code;
					
					// Unset entries are skipped entirely. Only set challenges count toward totals,
					// medals and the next-challenge search.
					if(_ChallengeMinis.Set)
					{
						totalChallengeCount++;
					}
					
					bool passed = false;
					
					if(_ChallengeMinis.Set)
					{
						// The tiers are nested: silver is checked only when bronze passed, and
						// gold only when silver passed. A challenge with gold therefore adds to
						// all three counts.
						if(Challenge.getPassedBronze(code))
						{
							BronzeT++;
							totalBronzeCount++;
							_ChallengeMinis.BronzePassed = true;
							passed = true;
							
							if(Challenge.getPassedSilver(code))
							{
								SilverT++;
								totalSilverCount++;
								_ChallengeMinis.SilverPassed = true;
								passed = true;
								
								if(Challenge.getPassedGold(code))
								{
									GoldT++;
									// Despite its name, this counts golds in the stage. Four golds
									// in one stage add one to StageGolded.
									StageBronzeT++;
									totalGoldCount++;
									_ChallengeMinis.GoldPassed = true;
									passed = true;
								}
							}
						}
						
						if(passed)
						{
							_totalPassed ++;
							totalPassCount ++;
						}
						
						if(!passed && !nextChallengeFound)
						{
							nextChallengeFound = true;
						}
					
						trans++;
					}
				}
				if(StageBronzeT == 4)
				{
					StageGolded ++;
				}
				
				stageCount++;
			}
			totalMedalCount = totalMedalCount + GoldT + SilverT + BronzeT;
			
			
			GoldMedalCount = GoldMedalCount + GoldT;
			SilverMedalCount = SilverMedalCount + SilverT;
			BronzeMedalCount = BronzeMedalCount + BronzeT;

			groupNumber++;
		}
	}
	
	public void CreateGroups()
	{
		// Destroys every existing group button and group panel. Destroy is deferred to the end of
		// the frame, so indexing children while looping stays valid.
		unlockedTotal = 0;
		
		for(int i = 0; i < ChallengeGroupsButtons.transform.childCount; i++)
		{
			GameObject.Destroy(ChallengeGroupsButtons.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0; i < ChallengeGroups.childCount; i++)
		{
			GameObject.Destroy(ChallengeGroups.GetChild(i).gameObject);
		}	
	}
	
	public int StageGolded;
	public int _totalPassed;
	
	/// <summary>
	/// Shows a one-button notice about how many more medals are needed. For example, stage 2, total
	/// 5 and target 8 puts 3 in the message and names stage 3 as the next one.
	/// </summary>
	public void StageLocked(int stage, int total, int target)
	{
		string inMessage = Language.Get("CHALLENGE_STAGE_1", "CAREER_TEXT") + stage.ToString() + "'. \n \n" + Language.Get("CHALLENGE_STAGE_2", "CAREER_TEXT") + (target - total).ToString() + Language.Get("CHALLENGE_STAGE_3", "CAREER_TEXT") + stage.ToString() + Language.Get("CHALLENGE_STAGE_4", "CAREER_TEXT") + (stage + 1).ToString() + "'.";
		
		TournamentGarageMgr.instance._GarageMessageBox.Message = inMessage;
		TournamentGarageMgr.instance._GarageMessageBox.YesFunction = string.Empty;
		TournamentGarageMgr.instance._GarageMessageBox.YesButtonText = "OK";
		TournamentGarageMgr.instance._GarageMessageBox.NoButtonText = "OK";
		TournamentGarageMgr.instance._GarageMessageBox.oneOptions = true;
		TournamentGarageMgr.instance._GarageMessageBox.NoFunction = null;
		TournamentGarageMgr.instance._GarageMessageBox.ShowOneOption(gameObject, null);
	}
	
	private Transform selectedChallengeGroup;
	
	int[] requiredCarsTemp;
	/// <summary>
	/// Fills one to three car buttons from requiredCars, each named after its car and enabled only
	/// if that car is purchased. Any other length leaves the buttons as they were. The array is
	/// kept so that ChangeCar can map a button index back to a car.
	/// </summary>
	public void WrongCar(int[] requiredCars)
	{
		requiredCarsTemp = requiredCars;
		
		string inMessage = Language.Get("CHALLENGE_REQUIRES_CAR_1", "CAREER_TEXT") + "\n";
		
		inMessage = inMessage + "\n" + Language.Get("CHALLENGE_REQUIRES_CAR_2", "CAREER_TEXT");
		
		switch(requiredCars.Length)
		{
			case 1:	
				SwapCarMessageBox.instance.CarButton1.SetActive(true);
				SwapCarMessageBox.instance.CarMenuButton1.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Name;
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton1.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton1.Disable();
				}
				SwapCarMessageBox.instance.CarButton2.SetActive(false);
				SwapCarMessageBox.instance.CarButton3.SetActive(false);	
			break;
			
			case 2:	
				SwapCarMessageBox.instance.CarButton1.SetActive(true);
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton1.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton1.Disable();
				}
				SwapCarMessageBox.instance.CarMenuButton1.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Name;
				SwapCarMessageBox.instance.CarButton2.SetActive(true);
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[1]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton2.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton2.Disable();
				}
				
				SwapCarMessageBox.instance.CarMenuButton2.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[1]].Name;
				SwapCarMessageBox.instance.CarButton3.SetActive(false);	
			break;
			
			case 3:	
				SwapCarMessageBox.instance.CarButton1.SetActive(true);
				SwapCarMessageBox.instance.CarMenuButton1.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Name;
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[0]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton1.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton1.Disable();
				}
				SwapCarMessageBox.instance.CarButton2.SetActive(true);
				SwapCarMessageBox.instance.CarMenuButton2.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[1]].Name;
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[1]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton2.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton2.Disable();
				}
				SwapCarMessageBox.instance.CarButton3.SetActive(true);
				SwapCarMessageBox.instance.CarMenuButton3.label.text = UpgradeMgr.instance.Cars[requiredCarsTemp[2]].Name;
				if(UpgradeMgr.instance.Cars[requiredCarsTemp[2]].Purcased)
				{
					SwapCarMessageBox.instance.CarMenuButton3.ReEnable();
				}
				else
				{
					SwapCarMessageBox.instance.CarMenuButton3.Disable();
				}		
			break;
		}
		
		SwapCarMessageBox.instance.Message = inMessage;
		SwapCarMessageBox.instance.YesButtonText = Language.Get("NO", "CAREER_TEXT");
		SwapCarMessageBox.instance.ShowOneOption(null, null);
	}
	
	public void ChangeCar(int car)
	{
		// car is a button index (0 to 2) into the array stored by WrongCar, not a car number.
		int changeTo = requiredCarsTemp[car];
		
		print("ChangeCar " + changeTo + UpgradeMgr.instance.Cars[changeTo].Name);
		
		// Only purchased cars are swapped in. Otherwise the call just logs and the dialog stays as
		// it is.
		if(UpgradeMgr.instance.Cars[changeTo].Purcased)
		{
			print("Change Car NOW");
			TournamentGarageMgr.instance.swapCarNumber = changeTo;
			
			TournamentGarageMgr.instance.currentCarNumber = changeTo;

			TournamentGarageMgr.instance.SAVE();
			// Swap and current car numbers are both set and saved before the swap. CarSpawnDone is
			// then cleared so WaitForCarChange can wait for the garage to report the new car.
			TournamentGarageMgr.instance.destroy = true;
			TournamentGarageMgr.instance.SwapCarNow();				
			TournamentGarageMgr.instance.CarSpawnDone = false;
			StartCoroutine(WaitForCarChange());
		}
		else
		{
			print("NO PURCASE Car NOW"); 
		}
	}
	
	/// <summary>
	/// Polls each frame until the garage marks the spawn done, then reopens the card held in tempGO
	/// after a 0.2 s pause.
	/// </summary>
	IEnumerator WaitForCarChange()
	{
		while(!TournamentGarageMgr.instance.CarSpawnDone)
		{
			yield return null;
		}
	
		yield return new WaitForSeconds (0.2f);
		
		_ChallengeCardMgr.Show(_ChallengeCardMgr.tempGO);
	}
	
	public int challengesOpened;

	/// <summary>
	/// The intro message shows only while the saved open count is 0. The count is incremented and
	/// saved at the end.
	/// </summary>
	public void openChallenges()
	{
		if(challengesOpened == 0)
		{	
			TournamentGarageMgr.instance._MultiMessage.Show( CareerMgr.instance.CHALLENGE_INTRO, 0);
		}
		
		foreach(ChallengeCard _ChallengeCard in _ChallengeCardMgr.ChallengeCards)
		{
			bool carBought = false;
			bool carFound = false;
			// A card is usable if any required car is owned. It blinks three times when the
			// current car is one of its required cars, and otherwise any blink is stopped.
			for(int i = 0; i < _ChallengeCard.requiredCars.Length; i++ )
			{
				if(UpgradeMgr.instance.Cars[_ChallengeCard.requiredCars[i]].Purcased)
				{
					carBought = true;
				}
				
				if(_ChallengeCard.requiredCars[i] == TournamentGarageMgr.instance.currentCarNumber)
				{
					carFound = true;
				}
			}
			
			if(!carBought)
			{
				_ChallengeCard.menuButton.Disable();
			}
			else	
			{
				_ChallengeCard.menuButton.ReEnable();
				if(carFound)
				{
					_ChallengeCard.menuButton.blinker.Blink(3);
				}
				else
				{
					_ChallengeCard.menuButton.blinker.Stop();
				}
			}
		}
		challengesOpened++;
		SAVE();
	}
	
	public GameObject _CardPrefab;
	public Transform CarHook;
	public ChallengeCardMgr _ChallengeCardMgr;
	
	void addChallengeCards()
	{
		cardAddDone = false;
		StartCoroutine(addChallengeCardsNow());
	}
	
	/// <summary>
	/// Sizes the manager's arrays to the group count, then builds one card per group. It yields
	/// twice per card to spread the work over frames, and sets cardAddDone only after the last
	/// card.
	/// </summary>
	IEnumerator addChallengeCardsNow()
	{
		_ChallengeCardMgr.transforms = new Transform[FinalChallengeGroups.Length];
		_ChallengeCardMgr.ChallengeCards = new ChallengeCard[FinalChallengeGroups.Length];
		_ChallengeCardMgr.orignalPos = new Vector3[FinalChallengeGroups.Length];
			
		int count = 0;

		foreach(FinalChallengeGroup _FinalChallengeGroups in FinalChallengeGroups)
		{
			yield return new WaitForEndOfFrame();
			GameObject newObject = Instantiate(_CardPrefab) as GameObject;
			Transform newObjectTrans = newObject.transform;
			newObjectTrans.parent = CarHook;
			// Cards sit in a row 270 units apart. For example, the third card (count 2) is placed
			// at x 540, y -250.
			newObjectTrans.localPosition = new Vector3((270 * count),-250,0);
			newObjectTrans.localScale = Vector3.one;

			ChallengeCard _Card = newObject.GetComponent<ChallengeCard>();
			
			_Card.requiredCars = _FinalChallengeGroups.requiredCars;
			
			_ChallengeCardMgr.transforms[count] = newObjectTrans;
			_ChallengeCardMgr.orignalPos[count] = newObjectTrans.localPosition;
			_ChallengeCardMgr.ChallengeCards[count] = _Card;
			
			_Card.code = count;
			
			_Card.TitleLabel.text = string.Empty;
			
			string textureString = string.Empty;

			textureString = "GUIExtras/" + _FinalChallengeGroups.textureName;
			
			_Card.texture.mainTexture = Resources.Load(textureString) as Texture2D;
			
			int stageCount = 0;
			
			// This flag is shared by all stages of the group. Only the first unpassed set
			// challenge in the whole group records its stage and its index within that stage.
			bool nextChallengeFound = false;
			
			yield return new WaitForEndOfFrame();	
			foreach(FinalStageGroup _group in _FinalChallengeGroups.StageGroups)
			{
				int goldTotal = 0;
				
				// Counts only set challenges within the stage, so the stored next index skips
				// unset entries.
				int goldChallengeNumber = 0;
				
				foreach(ChallengeMini _ChallengeMinis in _group.ChallengeMinis)
				{
					bool passed = false;
					
					string challengeCode = _ChallengeMinis.code;
					
					if(_ChallengeMinis.Set)
					{
						_Card.totalChallenges ++;
						if(_ChallengeMinis.GoldPassed)
						{
							_Card.GoldPassed ++;
							goldTotal ++;
							passed = true;
						}
						
						if(_ChallengeMinis.SilverPassed)
						{
							_Card.SilverPassed ++;
							passed = true;
						}
						
						if(_ChallengeMinis.BronzePassed)
						{
							_Card.BronzePassed++;
							passed = true;
						}

						if(!passed && !nextChallengeFound)
						{
							_Card.stageNextChallengeNumber[stageCount] = goldChallengeNumber;
							_Card.currentStageNumber = stageCount;
							nextChallengeFound = true;
						}
	
						goldChallengeNumber++;
					}
				}
				
				stageCount++;
			}
			
			// Each challenge can give three medals. For example, 10 challenges with 10 bronze, 6
			// silver and 2 gold give 18/30 = 0.6, shown as "60.0%". A full card shows "100%"
			// without a decimal.
			float totalChallenges = _Card.totalChallenges * 3;
			
			float totalPassed = _Card.GoldPassed + _Card.SilverPassed + _Card.BronzePassed;
			
			float percent = totalPassed/totalChallenges;
			
			_Card.ring.fillAmount = percent;
			
			if(percent < 0.99999f)
			{
				_Card.percentLabel.text = (percent * 100).ToString("F1") + "%";
			}
			else
			{
				_Card.percentLabel.text = (percent * 100).ToString("F0") + "%";
			}
				
			_Card.GoldLabel.text = _Card.GoldPassed.ToString() + "/" + _Card.totalChallenges;
			_Card.SilverLabel.text = _Card.SilverPassed.ToString() + "/" + _Card.totalChallenges;
			_Card.BronzeLabel.text = _Card.BronzePassed.ToString() + "/" + _Card.totalChallenges;	
			
			bool carFound = false;
			
			foreach(int car in _Card.requiredCars)
			{
				if(car == TournamentGarageMgr.instance.currentCarNumber)
				{	
					carFound = true;
				}
			}
			
			// Cards whose required cars do not include the current car are disabled.
			// DisabledOverride is set on their menu button.
			if(!carFound)
			{
				_Card._ChallengeCardMain.Disable();
				_Card.menuButton.DisabledOverride = true;
			}

			count++;
		}
		
		cardAddDone = true;
	}
	
	public GameObject ChallengeCardStageButtonPrefab;
	public GameObject ChallengeCardChallengeButtonPrefab;
	
	public ChallengeCard currentCard;
	public int currentStageNumber;
	public int currentChallengeNumber;
	/// <summary>
	/// Reuses the card's existing stage buttons, one per stage group, so the card must hold at
	/// least as many buttons as the group has stages. It also sets the lock state, ring and next
	/// challenge of each button.
	/// </summary>
	public void addStageButtons()
	{
		print("addStageButtons");
		
		int stageCount = 0;
		
		int GoldPassedLast = 0;
		int TotalBronze = 0;
		foreach(FinalStageGroup _group in FinalChallengeGroups[currentCard.code].StageGroups)
		{
			GameObject newObject = currentCard.stageButtons[stageCount].gameObject;
			Transform newObjectTrans = newObject.transform;
			newObjectTrans.parent = currentCard.StageButtonHook;
			newObjectTrans.localScale = Vector3.one;
			
			ChallengeCardStageButton newButton = currentCard.stageButtons[stageCount];
			MenuButton _MenuButton = newObject.GetComponent<MenuButton>();
			
			newButton.label.text = Language.Get("CHALLENGE_STAGE", "MAIN_MENU") + " " + (stageCount + 1).ToString();
			newButton.code = stageCount;
			newButton.nextChallengeNumber = currentCard.stageNextChallengeNumber[stageCount];
			_MenuButton._MenuButtonMessage.target = currentCard.CardInfo;
			if(currentCard.currentStageNumber == stageCount)
			{
				_MenuButton.HighLight();
			}
			
			
			int GoldTotall = 0;
			int Totall = 0;
			int TotalBronzel = 0;
			int TotalSilverl = 0;
			
			int Total = 0;
			
			// Total counts only set challenges. The medal checks below run for every entry, set or
			// not.
			for(int i = 0; i < _group.ChallengeMinis.Length; i++)
			{
				if(_group.ChallengeMinis[i].Set)
				{
					Total ++;
				}
				Totall ++;
				
				string code = _group.ChallengeMinis[i].code;
				
				if(Challenge.getPassedGold(code))
				{
					GoldTotall++;
				}
				if(Challenge.getPassedSilver(code))
				{
					TotalSilverl++;
				}
				
				if(Challenge.getPassedBronze(code))
				{
					TotalBronzel++;
				}
			}
			
			// Stage 0 is always unlocked. Each later stage unlocks only when the previous stage's
			// set count equals its bronze count. For example, 4 set and 4 bronze unlocks it, while
			// 4 set and 3 bronze disables the button with medalTarget 4 and medalTotal 3.
			if(stageCount == 0)
			{
				newButton.unlocked = true;
				GoldPassedLast = Total;
				TotalBronze = TotalBronzel;
				newButton.lockSprite.enabled = false;
			}
			else
			{
				newButton.lockSprite.enabled = true;
				newButton.BG.spriteName = "TournamentStage_Button";
				newButton.medalTarget = GoldPassedLast;
				newButton.medalTotal = TotalBronze;

				if(GoldPassedLast == TotalBronze)
				{
					newButton.BG.spriteName = "ChallengeStage_Button";
					newButton.unlocked = true;
					newButton.lockSprite.enabled = false;
				}
				else
				{
					_MenuButton.Disable();		
				}
				
				GoldPassedLast = Total ;
				TotalBronze = TotalBronzel;
			}
			
			float passedMedals = GoldTotall + TotalSilverl + TotalBronzel;
			// The ring fill is medals earned out of three per set challenge. For example, 4 set
			// challenges with 2 gold, 3 silver and 4 bronze give 9/12 = 0.75.
			float medalPercentage = passedMedals / (Total * 3);
			newButton.ring.fillAmount = medalPercentage;
			
			currentCard.StageButtonHook.GetComponent<UITable>().repositionNow = true;
			
			stageCount++;
		}
	}
	/// <summary>
	/// Takes the challenge list from CallengeSets but the codes and modes from FinalChallengeGroups
	/// at the same card, stage and index, so the two arrays must line up.
	/// </summary>
	public void addChallengeButtons()
	{
		StageGroup _StageGroup = CallengeSets[currentCard.code].StageGroups[currentStageNumber];
		
		int buttonCount = 0;
		
		// All four buttons are hidden first, so a stage with fewer challenges leaves the extra
		// buttons hidden.
		currentCard.challengeButtons[0].gameObject.SetActive(false);
		currentCard.challengeButtons[1].gameObject.SetActive(false);
		currentCard.challengeButtons[2].gameObject.SetActive(false);
		currentCard.challengeButtons[3].gameObject.SetActive(false);
		
		foreach(GameObject _GameObject in _StageGroup.Challenges)
		{
			currentCard.challengeButtons[buttonCount].gameObject.SetActive(true);
			GameObject newObject = currentCard.challengeButtons[buttonCount].gameObject;
			MenuButton newMenuButton = newObject.GetComponent<MenuButton>();
			Transform newObjectTrans = newObject.transform;
			newObjectTrans.parent = currentCard.ChallengesButtonsHook;
			newObjectTrans.localScale = Vector3.one;

			ChallengeCardChallengeButton _ChallengeCardChallengeButton = currentCard.challengeButtons[buttonCount];

			_ChallengeCardChallengeButton.code = buttonCount;
			newMenuButton._MenuButtonMessage.target = currentCard.CardInfo;
			
			UICheckbox _UICheckbox = newObject.GetComponent<UICheckbox>();
			
			_UICheckbox.radioButtonRoot = currentCard.ChallengesButtonsHook;
			
			if(currentChallengeNumber == buttonCount)
			{
				newMenuButton.HighLight();
			}
			else
			{
				newMenuButton.UnHighLight();
			}

			// Only the highest tier shows, since gold is checked first and the chain stops at the
			// first match.
			string challengeCode = FinalChallengeGroups[currentCard.code].StageGroups[currentStageNumber].ChallengeMinis[buttonCount].code;
			if(Challenge.getPassedGold(challengeCode))
			{
				_ChallengeCardChallengeButton.medalSprite.spriteName = "Medal_Gold_half";
			}
			else if(Challenge.getPassedSilver(challengeCode))
			{
				_ChallengeCardChallengeButton.medalSprite.spriteName = "Medal_Silver_half";
			}
			else if(Challenge.getPassedBronze(challengeCode))
			{
				_ChallengeCardChallengeButton.medalSprite.spriteName = "Medal_Bronze_half";
			}
			else
			{
				_ChallengeCardChallengeButton.medalSprite.spriteName = "Medal_None_half";
			}
			
			int mode = FinalChallengeGroups[currentCard.code].StageGroups[currentStageNumber].ChallengeMinis[buttonCount].mode;
			// Modes 5 and 6 share the multi-ball icon. Any other mode keeps whatever icon the
			// button already had.
			switch(mode)
			{
			case 1:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_TimeAttack";
			break;
			
			case 2:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_GoalScorer";
			break;
			
			case 3:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_GoalDefence";
			break;
			
			case 4:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_AI";
			break;
			
			case 5:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_MultiBall";
			break;
			
			case 6:
				_ChallengeCardChallengeButton.icon.spriteName = "ChallengeTab_MultiBall";
			break;
			}
			
			_ChallengeCardChallengeButton.icon.MakePixelPerfect();
			buttonCount++;
		}
		
		currentCard.ChallengesButtonsHook.GetComponent<UITable>().repositionNow = true;
	}

	void addChallengesUI(CallengeGroup _group, int number)
	{
	}

	void SelectChallengeGroup(GameObject inGO)
	{
		ChallengeGroupButton _ButtonTournamentTeam = inGO.GetComponent<ChallengeGroupButton>();

		TournamentGarageMgr.instance._GarageMessageBox.Hide();
		
		// The group number is stored before the spec check, so it is saved even when the group
		// does not open.
		DData.SetInt("ChallengeGroup", _ButtonTournamentTeam.groupNumber);
		
		
		if(_ButtonTournamentTeam.requiresSpec)
		{
			if(UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].getOverrideSpec() == _ButtonTournamentTeam.spec)
			{
				selectedChallengeGroup = _ButtonTournamentTeam.GroupTransform;
		
				_GarageMessage.Hide();
				
				TournamentGarageMgr.instance.ChallengeGroupOpen();
				
				print("Good");
			}
			else
			{
				// On a spec mismatch it offers a car change. YES runs ShowCarListFromChallenges on
				// the garage manager, and the group stays closed.
				TournamentGarageMgr.instance._GarageMessageBox.Message ="This set of challenges require your car to be " + getSpecLetter(_ButtonTournamentTeam.spec) + "-Spec.\n\nWould you like to change your car now?";
				TournamentGarageMgr.instance._GarageMessageBox.NoButtonText = "NO THANKS";
				TournamentGarageMgr.instance._GarageMessageBox.YesButtonText = "YES";				
				TournamentGarageMgr.instance._GarageMessageBox.Show(TournamentGarageMgr.instance.gameObject, null);
				
				TournamentGarageMgr.instance._GarageMessageBox.YesFunction = "ShowCarListFromChallenges";
				
				if(UIScaler.scaledDown)
				{
					TournamentGarageMgr.instance.HideMainBar(0);
				}
							
				print("Bad");
			}
		}
		else
		{
			selectedChallengeGroup = _ButtonTournamentTeam.GroupTransform;

			// The main menu slides out over 0.4 s. The group slides in with a 0.4 s delay, so the
			// two moves do not overlap. The spec-matched branch above opens the group without
			// these tweens.
			HOTween.To(ChallengeGroupsMainMenu, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * TournamentGarageMgr.instance.RightOffSet).Ease(EaseType.EaseInQuad));
			
			HOTween.To(_ButtonTournamentTeam.GroupTransform, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).Delay(0.4f));
			
			_GarageMessage.Hide();
			
			TournamentGarageMgr.instance.ChallengeGroupOpen();

			print("Good");
		}
	}

	void SelectChallengeGroupWithButton(ChallengeGroupButton _ButtonTournamentTeam)
	{
		selectedChallengeGroup = _ButtonTournamentTeam.GroupTransform;
		
		HOTween.To(ChallengeGroupsMainMenu, 0.4f, new TweenParms().Prop("localPosition", Vector3.left * TournamentGarageMgr.instance.RightOffSet).Ease(EaseType.EaseInQuad));
		
		HOTween.To(_ButtonTournamentTeam.GroupTransform, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).Delay(0.4f));
		
		_GarageMessage.Hide();
		
		TournamentGarageMgr.instance.ChallengeGroupOpen();
	}

	/// <summary>
	/// Shows the info panel for the pressed button's challenge and a Start button, hiding the main
	/// bar on scaled-down screens.
	/// </summary>
	void SelectChallenge(GameObject inGO)
	{
		if(UIScaler.scaledDown)
		{
			TournamentGarageMgr.instance.HideMainBar(0);
		}
		
		TournamentGarageMgr.instance.showStandingsCover();
		
		_GarageMessage.Hide();
		
		ChallengeButton _ChallengeButton = inGO.GetComponent<ChallengeButton>();
		
		_ChallengeGarageInfo._challenge = _ChallengeButton._Challenge;
		
		_ChallengeGarageInfo.Show();
		
		TournamentGarageMgr.instance.showSelectButton("Start", 0.2f);
	}
	
	void StartChallenge(GameObject inGO)
	{
		DDebugger.Log("StartChallenge");
		
		// The path is built from one-based numbers. For example, card 0, stage 1, challenge 2
		// loads "ChallengeNodes/C1S2N3". If the node or its Challenge is missing, nothing starts.
		GameObject nodeObject = Resources.Load("ChallengeNodes/C" + (currentCard.code + 1) + "S" + (currentStageNumber + 1) + "N" + (currentChallengeNumber + 1)) as GameObject;
		Challenge gameChallenge = null;
		
		if(nodeObject)
		{
			gameChallenge = nodeObject.GetComponent<Challenge>();
		}
		if( gameChallenge )
		{
			TournamentGarageMgr.instance.SelectChallenge(gameChallenge);
		}
	}
	
	/// <summary>
	/// Loads the same node path as StartChallenge and returns null when the resource or component
	/// is absent.
	/// </summary>
	public Challenge GetChallenge()
	{	
		GameObject nodeObject = Resources.Load("ChallengeNodes/C" + (currentCard.code + 1) + "S" + (currentStageNumber + 1) + "N" + (currentChallengeNumber + 1)) as GameObject;
		Challenge gameChallenge = null;
		
		if(nodeObject)
		{
			gameChallenge = nodeObject.GetComponent<Challenge>();
		}
		
		return gameChallenge;
	}

	public void BackToGroups()
	{
		// Reverses the group-open slide: the group leaves to the right, then the menu returns
		// after 0.4 s. The back button is re-enabled only when that second tween completes.
		HOTween.To(selectedChallengeGroup, 0.4f, new TweenParms().Prop("localPosition", Vector3.right * TournamentGarageMgr.instance.RightOffSet).Ease(EaseType.EaseInQuad));
		HOTween.To(ChallengeGroupsMainMenu, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).Delay(0.4f).OnComplete(ReEnableBackButton));
		_ChallengeGarageInfo.Hide();
		TournamentGarageMgr.instance.hideSelectButton();
		_GarageMessage.Hide();
	}
	
	void ReEnableBackButton()
	{
		TournamentGarageMgr.instance.backDisabled = false;
	}
	
	/// <summary>
	/// Maps 0 to 5 onto F down to A. For example, 3 gives "C". Any other value gives an empty
	/// string.
	/// </summary>
	public string getSpecLetter(int spec)
	{
		string inLetter = string.Empty;
		
		switch(spec)
		{
		case 0:
			inLetter = "F";
		break;
		
		case 1:
			inLetter = "E";
		break;
		
		case 2:
			inLetter = "D";
		break;
		
		case 3:
			inLetter = "C";
		break;
		
		case 4:
			inLetter = "B";
		break;
		
		case 5:
			inLetter = "A";
		break;
		}
		
		return inLetter;
	}
	
	public bool cardAddDone;
	
	/// <summary>
	/// A value of 1 marks a return from a played challenge. Start and After then reopen card
	/// CardPlayed, and After resets the value to 0.
	/// </summary>
	public int PlayedChallenge;
	
	public int CardPlayed;
	
	public int StagePlayed;
	
	/// <summary>
	/// Reads the four persisted values from DData. StagePlayed is only loaded and saved here.
	/// </summary>
	void LOAD()
	{
		challengesOpened = DData.GetInt("challengesOpened");
		
		PlayedChallenge = DData.GetInt("PlayedChallenge");
		
		CardPlayed = DData.GetInt("CardPlayed");
		
		StagePlayed = DData.GetInt("StagePlayed");
	}
	
	public void SAVE()
	{
		DData.SetInt("challengesOpened", challengesOpened);
		
		DData.SetInt("PlayedChallenge", PlayedChallenge);
		
		DData.SetInt("CardPlayed", CardPlayed);
		
		DData.SetInt("StagePlayed", StagePlayed);
	}	
}
