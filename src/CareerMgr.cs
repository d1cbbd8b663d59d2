/*
 * Drives the garage tutorial and later prompt messages from a saved career stage. Awake loads
 * careerStage and goldenBalls through DData and publishes this component as the static instance.
 * Start, unless H2HMode is 1, waits for ChallengeMgr setup and then branches on the stage, mostly
 * through startDelay. Each stage checks challenge, upgrade or tournament progress, shows a
 * MultiMessage and highlights one set of menu buttons. When progress is made it raises careerStage
 * and calls SAVE, so the next garage load resumes from there. Several coroutines poll other
 * managers every frame until a condition holds, then advance the stage or show a follow-up; stage
 * 11 runs ProgressMessages for daily-deal, challenge and tournament prompts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CareerMgr : MonoBehaviour {
	
	/// <summary>
	/// Camera path handed to the garage camera controller for the non-looping intro in stage 0.
	/// </summary>
	public Transform IntroCameraSet;
	
	/// <summary>
	/// Saved progress marker read by DelayedStart and startDelay. The values handled here are 0, 1
	/// and 3 to 11; any other value makes Start do nothing further. It is written to DData only
	/// when SAVE is called.
	/// </summary>
	public int careerStage;
	public GarageCameraController _GarageCameraController;
	/// <summary>
	/// Element 0 is the challenge that stage 0 sets up as the match to play.
	/// </summary>
	public GameObject[] SpecialEvents;
	
	public MessageSet TrophyTest;
	public MessageSet IntroMessage;
	
	public MessageSet TutorialCompleteMessage;
	public MessageSet NEED_2BUY_CAR_RETURN;
	public MessageSet FIRST_CHALLENGE_LOST;
	public MessageSet FIRST_CHALLENGE_WON;
	public MessageSet GOTO_ACHADEMY_FIRST;
	public MessageSet GOTO_ACHADEMY_SECOND;
	public MessageSet FIRST_MEDALS;
	public MessageSet FIRST_4GOLD_MEDALS;
	public MessageSet FIRST_4GOLD_MEDALS_2;
	public MessageSet CAN_AFFORD_FSPEC_PARTS;
	public MessageSet CAR_NOT_APPROVED;
	public MessageSet CAR_NOW_APPROVED;
	public MessageSet CHALLENGE_INTRO;
	public MessageSet SELECT_TEAM_NAME;
	public MessageSet PICKED_TEAMNAME;
	public MessageSet LETS_PICK_TEAMNAME;
	public MessageSet QUIT_TOURNAMENT;
	public MessageSet CAR_MENU_INTRO;
	public MessageSet BOUGHT_FIRST_CAR;
	public MessageSet UPGRADE_CENTER_WELCOME;
	public MessageSet FIRST_TOURNAMENT_WON;
    public MessageSet SECOND_CHALLENGE_WON;
    public MessageSet SECOND_CHALLENGE_WON_2;
	
	public MessageSet TOURNAMENT_UPGRADE_CAR;
	public MessageSet TOURNAMENT_UPGRADE_CAR_MAXED;
	public MessageSet TOURNAMENT_WON;
	public MessageSet TOURNAMENT_LOSE_FINAL;
	public MessageSet TOURNAMENT_NOT_TOP;
	public MessageSet TOURNAMENT_RUNNERUP;
	public MessageSet TOURNAMENT_KNOCKED_OUT;
	public MessageSet TOURNAMENT_GROUP_KNOCKOUT;
	public MessageSet TOURNAMENT_NO_PROGRESS;
	
	public MessageSet PAINT_WELCOME;

    public MessageSet H2H_WC_WELCOME;
	public MessageSet WC_ENTER;
	public MessageSet WC_TEAM;
	
	/// <summary>
	/// Loaded and saved together with careerStage; nothing in this class changes it.
	/// </summary>
	public int goldenBalls;
	
	public MessageSet PRO_PASSED_GOLD_SHOW_OFFER;
	public MessageSet PRO_PASSED_SILVER_UPGRADE;
	public MessageSet PRO_PASSED_BRONZE_UPGRADE;
	public MessageSet PRO_CHALLENGE_UPGRADES;
	public MessageSet PRO_PAINTSHOP;
	public MessageSet PRO_WON_TOUR_BUY_NEW_CAR;
	public MessageSet PRO_WON_TOUR_OFFER;
	public MessageSet PRO_CONTINUE_TOUR_UPGRADE;
	public MessageSet PRO_CONTINUE_TOUR_ACHADEMY;
	public MessageSet PRO_WELCOME_BACK;
	public MessageSet PRO_LOST_TOUR_ACHADEMY;
	public MessageSet PRO_LOST_TOUR_BOOST;
	public MessageSet PRO_LOST_TOUR_UPGRADE;
	
	/// <summary>
	/// Static, so it outlives scene reloads. ProgressMessages sets it from the last-launch date and
	/// clears it after showing a daily message.
	/// </summary>
	public static bool processDailyBonus;
    public static bool processDailyBonusMiss = false;
    public MessageSet DAILY_DEAL_MISS;
	/// <summary>
	/// Cycled in order by the DAILYDEAL index. A null entry shows nothing but still advances the
	/// index.
	/// </summary>
	public MessageSet[] DailyReturn;
	
	/// <summary>
	/// Counts the lost-tournament boost offers made in waitForMainMenu; after two, other prompts
	/// are used. It is not part of SAVE, so the count lasts only as long as the static field.
	/// </summary>
	private static int freeBoost;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so callers see null once this component is gone.
	/// </summary>
	public static CareerMgr instance = null;
	
	void OnDestroy ()
	{
		instance = null;
	}
	
	void Awake ()
	{
		instance = this;
		// LOAD runs here, before this component's Start, so careerStage is ready when DelayedStart
		// reads it.
		LOAD();
	}
	// Use this for initialization
	void Start () {
        // In H2H mode the whole career flow is skipped, although the stage has still been loaded.
        if (DData.GetInt("H2HMode") == 1)
        {
            return;
        }
        StartCoroutine(DelayedStart());
	}

    private IEnumerator DelayedStart()
    {
        // Polled every frame so that the stage checks below read ChallengeMgr values only after
        // its setup has finished.
        while (!ChallengeMgr.instance.setupDone)
        {
            yield return null;
        }
        DDebugger.LogError("Career Mgr + " + careerStage);
		switch(careerStage)
		{
			case 0:// Intro and setup game for first challenge
                // The intro message appears after 8 seconds while the camera plays the intro path
                // once. The match is preset to the first special event, with car1_Type 0 and
                // car2_Type -1.
                StartCoroutine(startDelay(8));
                _GarageCameraController.disableSpinCam = true;
                _GarageCameraController.AnimationSet = IntroCameraSet;
				_GarageCameraController.ShouldLoop = false;
				_GarageCameraController.timer = 4;
				MatchSettings.MatchType = SpecialEvents[0].GetComponent<Challenge>().getChallengeMode();
				MatchSettings._ChallengeSetup = SpecialEvents[0];
				CarSetupSettings.car1_Type = 0;
				CarSetupSettings.car2_Type = -1;
				MatchSettings.requiresMatchBall = false;
			break;
			case 1://Race Done, launch next challenge explain medal count
                CashButton.instance.showCoins = true;
                CashButton.instance.SAVE();
				// Stage 1 grants 12000 cash on each garage load until this message closes: its
				// step (2) moves careerStage on to 3 and opens the first-car shop.
				CashMgr.addCash(12000, false);
				TournamentGarageMgr.instance._MultiMessage.Show(TutorialCompleteMessage, (int)MultiMessage.MESSAGES.Play_CHALLENGE);
			break;
			case 3://After airplane animation
				// Shown straight away on every load at stage 3; nothing in this class moves the
				// stage off 3.
				TournamentGarageMgr.instance._MultiMessage.Show(NEED_2BUY_CAR_RETURN,(int)MultiMessage.MESSAGES.MEDAL_EXPLAIN_MORE);
			break;
			case 4://Goto Availible page
				// Stages 4 to 11 all go through startDelay with no wait, and that method holds the
				// per-stage checks.
				StartCoroutine(startDelay(0));
			break;
			case 5://Goto Achademy
				StartCoroutine(startDelay(0));
			break;
			case 6://wait for, explain challange rewards, to hit 4 gold medals
				StartCoroutine(startDelay(0));
			break;
			case 7://goto Car settings message
				StartCoroutine(startDelay(0));
			break;
			case 8://Tournamanet info
				StartCoroutine(startDelay(0));
			break;
			case 9://won tournmanet
				StartCoroutine(startDelay(0));
			break;
			case 10://wait for message to close then goto medals info 
				StartCoroutine(startDelay(0));
			break;
			case 11://Do progress mesasge
				StartCoroutine(startDelay(0));
			break;
		}
    }

    private IEnumerator startDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
		switch(careerStage)
		{
			case 0:
				TournamentGarageMgr.instance._MultiMessage.Show(IntroMessage, 1);
			break;
			case 4:
				// Stage 4 moves on only once a challenge has been played; until then it shows
				// GOTO_ACHADEMY_FIRST on every load.
				if(ChallengeMgr.instance.didPlayedChallenge)
				{
					careerStage = 5;
					// Saved before the reward is paid, so the next load takes the stage 5 branch
					// and does not pay again.
					SAVE();
					// A medal count of zero shows the lost message and pays 300, and any medal
					// pays 200.
					if(ChallengeMgr.instance.totalMedalCount == 0)
					{
						TournamentGarageMgr.instance._MultiMessage.Show(FIRST_CHALLENGE_LOST, (int)MultiMessage.MESSAGES.NONE);
						Tracker.TimedEvent("Career 5 - First Challenge Lost");
						CashMgr.addCash(300, false);
						TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
						TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
						TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
						TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
					}
					else
					{
						TournamentGarageMgr.instance._MultiMessage.Show(FIRST_CHALLENGE_WON, (int)MultiMessage.MESSAGES.NONE);
						Tracker.TimedEvent("Career 5 - First Challenge Won");
						CashMgr.addCash(200, false);
						TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
						TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
						TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
						TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
					}
				}
				else
				{
					TournamentGarageMgr.instance._MultiMessage.Show(GOTO_ACHADEMY_FIRST, (int)MultiMessage.MESSAGES.NONE);
					TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
					TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
				}
			break;
			case 5:
				if(ChallengeMgr.instance.didPlayedChallenge)
				{	
                    // Needs more than one bronze medal, so at least two. A played challenge with
                    // one bronze or fewer shows nothing and leaves the stage at 5.
                    if (ChallengeMgr.instance.BronzeMedalCount > 1)
                    {
                        //show another new button bring up medal/gold ball conv
                        TournamentGarageMgr.instance._MultiMessage.Show(SECOND_CHALLENGE_WON, (int)MultiMessage.MESSAGES.GIVE_GOLD_BALL);
                        CashButton.instance.showBalls = true;
                        CashButton.instance.SAVE();
                        CashButton.instance.ChangeTotalCash(false,false,true,true,0f);
                        // Grants 5 balls after the ball counter display has been turned on and
                        // saved.
                        CashMgr.addBall(5, false);
                        TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
                        TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
                        TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
                        TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
                        careerStage = 6;
                        Tracker.TimedEvent("Career 6 - Second Challenge");
                        SAVE();
                    }
				}
				else
				{
					TournamentGarageMgr.instance._MultiMessage.Show(GOTO_ACHADEMY_SECOND, (int)MultiMessage.MESSAGES.NONE);
					TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
				    TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
				}
			break;
			case 6:
                bool passed = false;
				// Four passed challenges with the stage golded (StageGolded 1) shows the all-gold
				// message, and any other four-pass shows the plain medals message. Both pay 3000
				// and move to stage 7.
				if( ChallengeMgr.instance._totalPassed == 4 && ChallengeMgr.instance.StageGolded == 1)//All 4 golds
				{
					CashMgr.addCash(3000, false);
					TournamentGarageMgr.instance._MultiMessage.Show(FIRST_4GOLD_MEDALS, (int)MultiMessage.MESSAGES.NONE);
                    passed = true;
				}
				else if( ChallengeMgr.instance._totalPassed == 4 )//All medals
				{
					CashMgr.addCash(3000, false);
					passed = true;
					TournamentGarageMgr.instance._MultiMessage.Show(FIRST_MEDALS, (int)MultiMessage.MESSAGES.NONE);
				}
				
				// On a pass, waitCloseAchademy backs out once the message closes and the upgrade
				// menu is highlighted. waitForCarUpgrade then moves the stage to 8 when the car
				// leaves stock spec.
				if(passed)
				{
					careerStage = 7;
					Tracker.TimedEvent("Career 7 - Four Challenges Passed");
					SAVE();
					
					StartCoroutine(waitCloseAchademy());
					
					TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.UpgradeCar.HighLight();
					TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
					TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
					StartCoroutine(waitForCarUpgrade());
				}
				else
				{
					// Fewer than four passes keeps the stage at 6 and steers the player back to
					// challenges.
					TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.HighLight();
				    TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
				}
			break;
			case 7:
				// Checks the car currently selected in the garage; any spec other than STOCK
				// counts as upgraded.
				if(UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].currentSpec != UpgradeMgr.SPEC_MODES.STOCK)//IF bought attributes yes...
				{
					careerStage = 8;
					Tracker.TimedEvent("Career 8 - Car Upgraded");
					DDebugger.LogError("What fuck");
					SAVE();
					TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
					TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Disable();
					TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
					TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
				}
				else//Highlight the upgrade menu if you have not updated at least one car spec
				{
					TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
					TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.UpgradeCar.HighLight();
					TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
					TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
					TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
					
					// The same wait that stage 6 starts, so reloading at stage 7 still ends in
					// stage 8 once an upgrade is made.
					StartCoroutine(waitForCarUpgrade());
				}
			break;
			case 8:
				// Stage 8 only sets the menu buttons; nothing here changes the stage.
				TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Disable();
				TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
				TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();

			break;
			case 9:
				TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Disable();
				TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
				TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
				
				// Only the first tournament of the first set decides stage 9. A win count above
				// zero moves the stage to 10 and waits for the trophy to be collected.
				Tournament _tournament = TournamentMgr.instance.TournamentSets[0].Tournaments[0].GetComponent<Tournament>();
				if(_tournament.winCount>0)
				{
					DDebugger.LogError("FUCK HE WON IT");
					careerStage = 10;
					Tracker.TimedEvent("Career 10 - Won First Tournament");
					SAVE();
					StartCoroutine(waitForTrophyCollect());
				}
			break;
			case 10:
				TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Disable();
				TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
				// Stage 10 shows this message on each load; nothing in this class moves it to 11.
				TournamentGarageMgr.instance._MultiMessage.Show(FIRST_TOURNAMENT_WON, 11);
			break;
			case 11:
                 // At stage 11, every garage load runs ProgressMessages.
                 StartCoroutine(ProgressMessages());
			break;
		}
    }

    private IEnumerator ProgressMessages()
	{
		// The first launch of a new day brings the daily deal; a day or more missed in between brings the missed one.
		string lastLaunch = DData.GetString("LastLaunch");
		// An empty stored value sets neither flag, and a stored date equal to today leaves both as
		// they were. Because the flags are static, values set earlier in the same run carry over.
		if(lastLaunch != "" && lastLaunch != System.DateTime.Now.ToShortDateString())
		{
			processDailyBonus = true;
			// The miss flag is true unless the last launch matches yesterday's date string. A
			// launch yesterday gives the normal deal; one two days back gives DAILY_DEAL_MISS.
			processDailyBonusMiss = lastLaunch != System.DateTime.Now.AddDays(-1).ToShortDateString();
		}
		yield return new WaitForSeconds(1f);
		DDebugger.Log("ProgressMessages played challenge " + ChallengeMgr.instance.didPlayedChallenge + "careerStage" + careerStage);
        // A daily message takes the whole launch, so the challenge and tournament branches below
        // are not checked when it runs.
        if (processDailyBonus)
		{
            if (processDailyBonusMiss)
            {
                // The missed-deal message does not advance the DAILYDEAL index, so the next
                // regular deal is the one that was already due.
                TournamentGarageMgr.instance._MultiMessage.Show(DAILY_DEAL_MISS, DAILY_DEAL_MISS.special);
                processDailyBonusMiss = processDailyBonus = false;
            }
            else
            {
                int message = DData.GetInt("DAILYDEAL");
                MessageSet _messageSet = DailyReturn[message];
                // For a set whose special is 66, an unpurchased decal is looked up first, and its
                // sprite and name are passed to the message before Show.
                if (_messageSet && _messageSet.special == 66)
                {
                    PaintMgr.instance.FindUnpurchasedDecal();
                    TournamentGarageMgr.instance._MultiMessage.SpriteString = PaintMgr.instance.FindUnpurchasedDecalSprite;
                    TournamentGarageMgr.instance._MultiMessage.TextFromString = PaintMgr.instance.FindUnpurchasedDecalName;
                }
                if (_messageSet)
                {
                    Debug.LogWarning(_messageSet.gameObject.name);
                    TournamentGarageMgr.instance._MultiMessage.Show(_messageSet, _messageSet.special);
                }
                // The index advances with wrap-around. With 5 entries, index 4 becomes 5, which is
                // more than 4, so it resets to 0.
                message++;
                if (message > DailyReturn.Length - 1)
                {
                    message = 0;
                }
                DData.SetInt("DAILYDEAL", message);
                processDailyBonus = processDailyBonusMiss = false;
            }
		}
		else if(ChallengeMgr.instance.didPlayedChallenge)
		{
			// Checked in order, and the first true flag wins. Gold and an improved best show
			// nothing. Silver, bronze and no improvement each have about a 50% chance of an
			// upgrade prompt, only if the car is below max spec.
			if(!MatchSettings.challengeFinished)
			{
				DDebugger.Log("challenge not finished");
			}
			else if(MatchSettings.JustPassedGold)
			{
				DDebugger.Log("just passed gold");
			}
			else if(MatchSettings.JustPassedSilver)
			{
				DDebugger.Log("just passed silver");
				if(!UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].HitMaxSpec && UnityEngine.Random.value > 0.5f)
					TournamentGarageMgr.instance._MultiMessage.Show(PRO_PASSED_SILVER_UPGRADE, PRO_PASSED_SILVER_UPGRADE.special);
			}
			else if(MatchSettings.JustPassedBronze)
			{
				DDebugger.Log("just passed bronze");
				if(!UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].HitMaxSpec && UnityEngine.Random.value > 0.5f)
					TournamentGarageMgr.instance._MultiMessage.Show(PRO_PASSED_BRONZE_UPGRADE, PRO_PASSED_BRONZE_UPGRADE.special);
			}
			else if(MatchSettings.BestImproved)
			{
				DDebugger.Log("Best time improved");
			}
			else
			{
				DDebugger.Log("Best time not improved");
				if(!UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].HitMaxSpec && UnityEngine.Random.value > 0.5f)
					TournamentGarageMgr.instance._MultiMessage.Show(PRO_CHALLENGE_UPGRADES,PRO_CHALLENGE_UPGRADES.special);
			}
		}
		else
		{
			DDebugger.Log("in tournament ? "+ TournamentMgr.instance.TournamentStarted);
			DDebugger.Log("in tournament Processing Results? "+ TournamentMgr.instance.processingResults);
			// These three checks are separate ifs, not a chain. When results are being processed
			// after the tournament has ended, the prompt is deferred to waitForMainMenu.
			if(TournamentMgr.instance.processingResults && !TournamentMgr.instance.TournamentStarted)
			{
				DDebugger.Log("Player Knocked Out or won?");
				StartCoroutine(waitForMainMenu());
			}
			if(!ChallengeMgr.instance.didPlayedChallenge && !TournamentMgr.instance.processingResults && !TournamentMgr.instance.TournamentStarted)
			{
				DDebugger.Log("Player not doing anything");
				if(PaintMgr.instance.CarPaints[TournamentGarageMgr.instance.currentCarNumber] != null && PaintMgr.instance.CarPaints[TournamentGarageMgr.instance.currentCarNumber].layers[1] != null && !PaintMgr.instance.CarPaints[TournamentGarageMgr.instance.currentCarNumber].layers[1].purcased)
				{
					// The paint prompt shows about one time in five, and only when layer 1 of the
					// current car's paint exists and is not purchased.
					if(UnityEngine.Random.value>0.8f)
						TournamentGarageMgr.instance._MultiMessage.Show(PRO_PAINTSHOP,PRO_PAINTSHOP.special);
				}
			}
			if(!TournamentMgr.instance.processingResults && TournamentMgr.instance.TournamentStarted)
			{
				DDebugger.Log("Player continueing tournament");
				// About 70% of these launches give a prompt. Half of those offer the academy
				// (about 35% overall); the other half offer an upgrade, which is dropped when the
				// car is at max spec.
				if(UnityEngine.Random.value>0.3f)
				{
					if(UnityEngine.Random.value>0.5f)
						TournamentGarageMgr.instance._MultiMessage.Show(PRO_CONTINUE_TOUR_ACHADEMY,PRO_CONTINUE_TOUR_ACHADEMY.special);
					else
					{
						if(!UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].HitMaxSpec)
							TournamentGarageMgr.instance._MultiMessage.Show(PRO_CONTINUE_TOUR_UPGRADE,PRO_CONTINUE_TOUR_UPGRADE.special);
					}
				}
			}
		}
		yield return new WaitForEndOfFrame(); // wait the end of frame to make sure not doing stuff at the same time as loading 
		// The date is written in the device's short date format, the one compared with at the start.
		DData.SetString("LastLaunch", System.DateTime.Now.ToShortDateString()); // record the last time the user played the game (for daily alert)
	}
	
	//wait for mainmenu
	private IEnumerator waitForMainMenu()
	{
		// Waits until the garage is back on the main menu, then half a second more, before
		// choosing the result prompt.
		while(TournamentGarageMgr.instance._MenuState != TournamentGarageMgr.MenuState.Main)
		{
			yield return null;
		}
		DDebugger.LogError("Back to Main Menu");
		yield return new WaitForSeconds(.5f);
		if(TournamentMgr.instance.playerWon)
		{
			//check for new car
			if(!TournamentMgr.instance.alreadyWon && TournamentGarageMgr.instance.FindCar(false))
				TournamentGarageMgr.instance._MultiMessage.Show(PRO_WON_TOUR_BUY_NEW_CAR, PRO_WON_TOUR_BUY_NEW_CAR.special);
			DDebugger.Log("Player won? new car or enter exclusive offer?");
		}
		else
		{
			DDebugger.Log("Player lost? Upgrade car or spend time in achademy?");
			// After a loss with no earlier win and fewer than 3 boosts used, the first two offers
			// are the boost. After that there is a 5% academy prompt, otherwise an upgrade prompt
			// unless the car is maxed.
			if(!TournamentMgr.instance.alreadyWon && MatchSettings.player1BoostCount<3)
			{
				if(freeBoost<2)
				{
					TournamentGarageMgr.instance._MultiMessage.Show(PRO_LOST_TOUR_BOOST,PRO_LOST_TOUR_BOOST.special);
					freeBoost++;
				}
				else
				{
					if(UnityEngine.Random.value>0.95f)
						TournamentGarageMgr.instance._MultiMessage.Show(PRO_LOST_TOUR_ACHADEMY,PRO_LOST_TOUR_ACHADEMY.special);
					else
					{
						if(!UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].HitMaxSpec)
							TournamentGarageMgr.instance._MultiMessage.Show(PRO_LOST_TOUR_UPGRADE,PRO_LOST_TOUR_UPGRADE.special);
					}
				}
			}
		}
	}
	
	private IEnumerator waitForTrophyCollect()
	{
		// Polls the trophy screen every frame, then waits 2 seconds before showing the won
		// message.
		while(!TournamentGarageMgr.instance._TrophyScreen.trophyCollected)
		{
			yield return null;
		}
		yield return new WaitForSeconds(2);
		TournamentGarageMgr.instance._MultiMessage.Show(FIRST_TOURNAMENT_WON, 11);
	}
	
	/// <summary>
	/// Sums the costs of the current car's FSpec nodes that are not purchased, skipping null nodes.
	/// For example, costs of 100 (bought), 250 and 400 give 650.
	/// </summary>
	private int findAmountForUpgrades()
	{
		int total = 0;
		foreach(UpgradeNode node in UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].FSpecNodes)
		{
			if(node!=null)
			{
				if(!node.purchased)
				{
					total+=node.cost;	
				}
			}
		}
		return total;
	}
	
	
	/// <summary>
	/// Waits half a second, then waits until the MultiMessage is Closed, then calls
	/// BackButtonCallBack three times, 0.8 seconds apart.
	/// </summary>
	private IEnumerator waitCloseAchademy()
	{
		yield return new WaitForSeconds(.5f);
		while(TournamentGarageMgr.instance._MultiMessage._state != MultiMessage.state.Closed)
		{
			yield return null;
		}
		TournamentGarageMgr.instance.BackButtonCallBack();
		yield return new WaitForSeconds(.8f);
		TournamentGarageMgr.instance.BackButtonCallBack();
		yield return new WaitForSeconds(.8f);
		TournamentGarageMgr.instance.BackButtonCallBack();
	}
	
	/// <summary>
	/// Polls _Message, the GarageMessage, rather than _MultiMessage.
	/// </summary>
	private IEnumerator waitForMessage()
	{
		yield return new WaitForSeconds(.5f);
		DDebugger.LogError("waitForMessage 1");
		while(TournamentGarageMgr.instance._Message._state != GarageMessage.state.Closed)
		{
			yield return null;
		}
		DDebugger.LogError("waitForMessage 2");
		// Starts at 999999 so that the first unpurchased node's cost becomes the running minimum.
		int cost = 999999;
		foreach(UpgradeNode node in UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].FSpecNodes)
		{
			if(node!=null && !node.purchased && node.cost < cost)
			{
				cost = node.cost;	
			}
			if(CashMgr.getTotalCash()>cost)
			{
				TournamentGarageMgr.instance.BackButtonCallBack();
				TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
				TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.UpgradeCar.HighLight();
				TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
				TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
				TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
			}
			StartCoroutine(waitForCarUpgrade());
		}
	}
	
	
	private IEnumerator waitForCarUpgrade()
	{

		// Re-reads currentCarNumber every frame, so the check follows whichever car is selected.
		while(UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].currentSpec == UpgradeMgr.SPEC_MODES.STOCK)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		// After the spec changes, also waits for _FIAApproved to report done before
		// CAR_NOW_APPROVED is shown.
		while(!TournamentGarageMgr.instance._FIAApproved.done)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		print("CAR UPGRADED ");
		TournamentGarageMgr.instance.BackButtonCallBack();
		TournamentGarageMgr.instance._MultiMessage.Show(CAR_NOW_APPROVED, (int)MultiMessage.MESSAGES.GO_COMPETITIVE);
		TournamentGarageMgr.instance._MenuButtons.CarMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.HighLight();
		TournamentGarageMgr.instance._MenuButtons.UpgradeCar.Disable();
		TournamentGarageMgr.instance._MenuButtons.MyCars.Disable();
		TournamentGarageMgr.instance._MenuButtons.PaintMenu.Disable();
		TournamentGarageMgr.instance._MenuButtons.CarDealer.Disable();
		// Sets stage 8 and saves, the same result as the stage 7 path in startDelay.
		careerStage = 8;
		Tracker.TimedEvent("Career 8 - Car Upgraded");
		SAVE();
	}
	#region Utils
	/// <summary>
	/// Maps true to 1 and false to 0.
	/// </summary>
	int bool2int(bool _bool)
	{
		int completed = 0;
		if(_bool)
			completed = 1;
		return completed;
	}

	/// <summary>
	/// Only exactly 1 gives true; 0, 2 and -1 all give false.
	/// </summary>
	bool int2bool(int _int)
	{
		bool completed = false;
		if(_int == 1)
			completed = true;
		return completed;
	}
	#endregion
	
	public void LOAD ()
	{	

		// Reads the same DData keys that SAVE writes.
		careerStage = DData.GetInt("careerStage");
		goldenBalls = DData.GetInt("goldenBalls");

	}
	
	public void SAVE ()
	{
		// Writes both values on every call.
		DData.SetInt("careerStage",careerStage);
		DData.SetInt("goldenBalls",goldenBalls);
	}


}
