/*
 * Runs the tournament card of the garage menu: HOTween sequences slide the card and its tabs on
 * and off screen, and updateInfo fills labels, progress bar and icons from the selected tournament
 * and match. Show toggles it, calling ShowStart when Closed and Hide when Open; opening sequences
 * run updateInfo at their start and setOpen at their end, which swaps the preview car and fades in
 * the AI texture once it spawns. Tab buttons close the info panel held in temp, then waitForClose
 * opens the new one after the old reports Closed, but only while the card is Open and no panel is
 * Moving.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;


/// <summary>
/// Awake stores this component in the static instance and OnDestroy clears it, so other code
/// reaches the card through TournamentCard.instance.
/// </summary>
public class TournamentCard : MonoBehaviour {
	public static TournamentCard instance;	
	public int code;
	/// <summary>
	/// The card's lifecycle. Show and ShowStart set Moving before any sequence plays, setOpen sets
	/// Open when an opening sequence finishes, and setClosed sets Closed when the closing sequence
	/// finishes or the opening one is rewound.
	/// </summary>
	public enum state{
		Closed = 0,
		Moving = 1,
		Open = 2,
		
	};
	/// <summary>
	/// Tween target used only for timing: sequences tween it to 1 so that its OnStart, OnComplete
	/// and OnRewinded callbacks fire at chosen points. Its value is not read anywhere in this
	/// class.
	/// </summary>
	public float tempEnd;
	public state _state;
	/// <summary>
	/// The latest opening sequence; Close pauses it before building closeSequence. Both are created
	/// with AutoKill, so each show or close builds a fresh one.
	/// </summary>
	Sequence sequence;
	Sequence closeSequence;
	
	public TournamentCardMgr _TournamentCardMgr;
	public ChallengeCardInfo _ChallengeCardInfo;
	public Transform GroupsButtonsHook;
	public GameObject CardInfo;
	public Transform MainTab;
	public Transform stageTabs;
	public Transform NextMatchTab;
	public Transform ResultsTab;
	public Transform GroupTab;
	public Transform FixturesTab;
	
	public Transform FixturesResultsTab;
	public Transform ResultsResultsTab;
	public Transform GroupResultsTab;
	
	public UILabel TitleLabel;
	public UIFilledSprite progressSprite;
	public UILabel progressLabel;
	
	public int totalChallenges;
	public int GoldPassed;
	public int SilverPassed;
	public int BronzePassed;
	
	public UIFilledSprite ring;
	public UILabel percentLabel;
	public UILabel GoldLabel;
	public UILabel SilverLabel;
	public UILabel BronzeLabel;
	public BoxCollider cover;
	
	//Next Match
	public UITexture texture;
	public UITexture textureThumb;
	public UISprite iconSprite;
	public UISprite iconSpriteExtra1;
	public UISprite iconSpriteExtra2;
	public GameObject iconWC;
	
	public int[] requiredCars;
	
	public MenuButton Button_nextMatch;
	public MenuButton Button_Fixtures;
	public MenuButton Button_Groups;
	public MenuButton Button_Quit;
	
	
	public TournamentOverViewTable _TournamentOverViewTable;
	public GameObject GroupButton;
	public GameObject TableButton;
	public UITable tabsTable;
	
	public Transform BigTitleHook;
	public UILabel BigTitleLabel;
	
	public UITexture AI_TEXTURE;
	/// <summary>
	/// Kept so each new fade of AI_TEXTURE kills the previous one first; the fade out in Close and
	/// the fade in from waitForCarSpawn would otherwise both tween the same color.
	/// </summary>
	Sequence AI_Texture_Sequence;
	
	/// <summary>
	/// Sets up the hidden layout that the Show sequences tween from: card at x 2000, main tab at
	/// the origin, stage tabs 130 to the left and the content tabs 700 to the left. Internal panels
	/// start with updates switched off.
	/// </summary>
	void Awake(){
		
		instance = this;		
		// Boost options are shown only past career stage 10; without a CareerMgr instance both
		// objects keep their scene state.
		if(CareerMgr.instance){
			if(CareerMgr.instance.careerStage > 10){
				BoostOptions.SetActive(true);
				NoBoostGO.SetActive(false);
			}
			else{
				BoostOptions.SetActive(false);
				NoBoostGO.SetActive(true);
				
			}
		}
	
		PreviewCamera.enabled = false;
		PreviewFlag.SetActive(false);
		transform.localPosition = new Vector3(2000f,0f,0f);
		
		// TournamentMgr.instance must already exist when this card wakes, since it is read here
		// with no check.
		_TournamentCardMgr = TournamentMgr.instance._TournamentCardMgr;
		
		MainTab.localPosition = Vector3.zero;
		stageTabs.localPosition = Vector3.left * 130;
		
		
		NextMatchTab.localPosition = Vector3.left * 700;
		ResultsTab.localPosition = Vector3.left * 700;
		FixturesTab.localPosition = Vector3.left * 700;
		GroupTab.localPosition = Vector3.left * 700;
		FixturesTab.localPosition = Vector3.left * 700;
		
		ResultsResultsTab.localPosition = Vector3.left * 700;
		GroupResultsTab.localPosition = Vector3.left * 700;
		
		
		DisableInternalPanels();
	}
	
	/// <summary>
	/// Shows the Groups tab only when the tournament has group games, labelled TABLE for league
	/// tournaments and GROUPS otherwise.
	/// </summary>
	void setup(){
		if(TournamentMgr.instance.SelectedTournament._GroupGameSchedule.Length > 0 ){
			GroupButton.SetActive(true);
			if(TournamentMgr.instance.SelectedTournament.LeagueTournament){
				Button_Groups.label.text = Language.Get("TABLE","MAIN_MENU");
			}
			else{
				Button_Groups.label.text = Language.Get("GROUPS","MAIN_MENU");
			}		
		}
		else{
			GroupButton.SetActive(false);
		}
		
		// Asks the NGUI table to lay the tab buttons out again, because the Groups button may have
		// just been shown or hidden.
		tabsTable.repositionNow = true;
	}
	
	/// <summary>
	/// Opening path used by Show, entered with _state already set to Moving.
	/// </summary>
	void ShowStart(){
		print ("ShowStart");
		
		// With no current match the card cannot be filled, so the saved TournamentStarted flag is
		// reset to 0 and the card returns to Closed, letting a later Show try again.
		if(TournamentMgr.instance.match == null){
			DData.SetInt("TournamentStarted",0);
			DDebugger.LogError("FUCK MATCH MISSING");
			_state = state.Closed;
			return;
		}
		
		if(Button_Groups.gameObject){
			Button_Groups.UnHighLight();
		}
		Button_Fixtures.UnHighLight();
		Button_nextMatch.HighLight();
				
		MenuSounds.instance.SwapMenu.Play();
		
		setup();
		TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsCardOpen;
		// The opponent is whichever slot the player is not in: player as car 2 means the garage
		// swaps in Team1Car, otherwise Team2Car. The swap itself runs later, from setOpen.
		if(TournamentMgr.instance.match.playerIsCar2){
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team1Car;
		}
		else{
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team2Car;
		}
		TournamentGarageMgr.instance.destroy = true;
		
		PreviewCamera.enabled = true;
		// In World Cup tournaments the preview flag shows the texture at Resources path "Flags/"
		// plus the opponent's long flag name.
		if(TournamentMgr.instance.SelectedTournament.isWC){
			string textureString = "Flags/"+MatchSettings.team2NameLongFlag;
			Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
			PreviewFlag.renderer.material.mainTexture = newTexture;
			PreviewFlag.SetActive(true);
		}		
		
		// temp holds the info panel currently shown; tab buttons close it before opening their
		// own.
		temp = NextMatchInfo;
		NextMatchInfo._state = TournamentCardInfo.state.Open;
			
		// Timeline: at 0 s a 0.01 s tween runs updateInfo as it starts (and setClosed if rewound);
		// at 0.05 s three 0.75 s slides begin; sequence.duration is then 0.8 s, so the last 0.1 s
		// tween runs from 0.8 s and calls setOpen at about 0.9 s.
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed) 
		));
	

		// The AI texture starts fully transparent and is faded back in by waitForCarSpawn once the
		// opponent car has spawned.
		AI_TEXTURE.color = Color.clear;
		float speed = 0.75f;
		sequence.Insert(0.05f,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-320,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f,HOTween.To (stageTabs,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f,HOTween.To (NextMatchTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		
		sequence.Insert(sequence.duration,HOTween.To (this, 0.1f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setOpen)
		));
		
		sequence.Play();		
		// Loads the stadium picture and refreshes car 2 right away, while the slide animation
		// plays.
		OpenNextMatch2();
	}
	
	/// <summary>
	/// Opens the results panel layout directly: main tab to x -265 and the results panel to -120,
	/// with the table shown as its slide starts. There is no state check here; _state becomes Open
	/// only through setOpen at the end.
	/// </summary>
	public void ShowStartResults(){
		ResultsResultsInfo._state = TournamentCardInfo.state.Open;
		Open = ResultsResultsInfo;
		temp = ResultsResultsInfo; 

		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed) 
		));
		
		float speed = 0.75f;
		sequence.Insert(0.05f,HOTween.To (MainTab,speed,new TweenParms()
		   .Prop("localPosition", new Vector3(-265,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f,HOTween.To (ResultsResultsTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-120,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		    .OnStart(ResultsResultsInfo.showTable)
		));
		
		sequence.Insert(sequence.duration,HOTween.To (this, 0.1f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setOpen)
		));
		
		sequence.Play();		
	}
	
	/// <summary>
	/// Two phases of 0.75 s each: from 0.05 s the main tab returns to 0 and the results panel
	/// slides to -700, hiding its table; from 0.8 s the main tab moves to -265 and the group
	/// results panel to -120, showing its table. The last tween runs from 1.55 s and calls setOpen
	/// at 1.65 s.
	/// </summary>
	public void ShowGroupsFromResults(){
		ResultsResultsInfo._state = TournamentCardInfo.state.Closed;
		GroupResultsInfo._state = TournamentCardInfo.state.Open;
		Open = GroupInfo;
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed) 
		));
		float speed = 0.75f;
		
		
		sequence.Insert(0.05f,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition",  Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
			
		sequence.Insert(0.05f,HOTween.To (ResultsResultsTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-700,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		    .OnStart(ResultsResultsInfo.hideTable)
		));
		
		sequence.Insert(0.05f+speed,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-265,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
			
		
		sequence.Insert(0.05f +speed,HOTween.To (GroupResultsTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-120,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		    .OnStart(GroupResultsInfo.showTable)
		));

		
		sequence.Insert(sequence.duration,HOTween.To (this, 0.1f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setOpen)
		));
		
		sequence.Play();		
	}
	
	/// <summary>
	/// Chooses the next-match background from the stadium of the schedule entry at the current
	/// TournamentStage. That entry must exist and carry a TournamentMatchDetails; a stadium not in
	/// the switch leaves the path empty.
	/// </summary>
	void LoadNextMatchTexture(){
		string textureString = string.Empty;
		
		TournamentMatchDetails nextMatchDetils = TournamentMgr.instance.SelectedTournament._MatchSchedule[TournamentMgr.instance.TournamentStage].GetComponent<TournamentMatchDetails>();
		switch(nextMatchDetils.stadium){
			case Tournament.StadiumsAll.City_Day:
			textureString = "GUIExtras/NextMatch_CityDay";
			break;
			case Tournament.StadiumsAll.City_Night:
			textureString = "GUIExtras/NextMatch_CityNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Day:
			textureString = "GUIExtras/NextMatch_OutdoorDirtDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Night:
			textureString = "GUIExtras/NextMatch_OutdoorDirtNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Day:
			textureString = "GUIExtras/NextMatch_OutdoorGrassDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Night:
			textureString = "GUIExtras/NextMatch_OutdoorGrassNight";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Day:
			textureString = "GUIExtras/NextMatch_EuroDay";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Night:
			textureString = "GUIExtras/NextMatch_EuroNight";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Day:
			textureString = "GUIExtras/NextMatch_WC_Day";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Night:
			textureString = "GUIExtras/NextMatch_WC_Night";
			break;
			
			case Tournament.StadiumsAll.Stadium_Ice:
			textureString = "GUIExtras/NextMatch_Ice";
			break;
		}	
		DDebugger.LogError( "textureString ="+textureString);
		Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
		texture.mainTexture = newTexture;
	}
	
	/// <summary>
	/// Goes back from the group results panel to the next-match view. It reads
	/// TournamentMgr.instance.match directly, so a match must be set.
	/// </summary>
	public void ShowNextMatchFromGroups(){
		
		
		LoadNextMatchTexture();
		
		setup();
		PreviewCamera.enabled = true;
		if(TournamentMgr.instance.SelectedTournament.isWC){
			string textureString = "Flags/"+MatchSettings.team2NameLongFlag;
			Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
			PreviewFlag.renderer.material.mainTexture = newTexture;
			PreviewFlag.SetActive(true);
		}
		
		TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsCardOpen;
		Button_nextMatch.HighLight();
		
		if(TournamentMgr.instance.match.playerIsCar2){
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team1Car;
		}
		else{
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team2Car;
		}
		
		AI_TEXTURE.color = Color.clear;
		GroupInfo._state = TournamentCardInfo.state.Closed;
		
		NextMatchInfo._state = TournamentCardInfo.state.Open;
		Open = NextMatchInfo;
		this.temp = this.NextMatchInfo;
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed) 
		));
		
		float speed = 0.75f;
		
		// The group results table is hidden at once, before the sequence plays, rather than from a
		// tween callback.
		GroupResultsInfo.hideTable();
		sequence.Insert(0.05f,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f,HOTween.To (GroupResultsTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-700,0,0) )
		    .Ease(EaseType.EaseOutExpo) 
		));
			
		// Second phase, starting at 0.8 s once the group panel has left: stage tabs, main tab at
		// -320 and the next-match tab slide into the same places that ShowStart uses.
		sequence.Insert(0.05f+speed,HOTween.To (stageTabs,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f+speed,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-320,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f+speed,HOTween.To (NextMatchTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(sequence.duration,HOTween.To (this, 0.1f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setOpen)
		));
		
		sequence.Play();		
	}
	
	/// <summary>
	/// Goes back from the results panel to the next-match view, mirroring ShowNextMatchFromGroups,
	/// with the same two-phase timing.
	/// </summary>
	public void ShowNextMatchFromResults(){
		
		LoadNextMatchTexture();
		
		print("ShowNextMatchFromResults");
		setup();
		PreviewCamera.enabled = true;
		
		if(TournamentMgr.instance.SelectedTournament.isWC){
			string newTextureString = "Flags/"+MatchSettings.team2NameLongFlag;
			Texture2D newFlagTexture = Resources.Load(newTextureString ) as Texture2D;
			PreviewFlag.renderer.material.mainTexture = newFlagTexture;
			PreviewFlag.SetActive(true);
		}
		
		Button_nextMatch.HighLight();
		TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsCardOpen;
		if(TournamentMgr.instance.match.playerIsCar2){
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team1Car;
		}
		else{
			TournamentGarageMgr.instance.swapCarNumber  = TournamentMgr.instance.match.Team2Car;
		}
		
		AI_TEXTURE.color = Color.clear;
		ResultsResultsInfo._state = TournamentCardInfo.state.Closed;
		
		NextMatchInfo._state = TournamentCardInfo.state.Open;
		Open = NextMatchInfo;
		temp = NextMatchInfo;
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
			.OnStart(updateInfo)
			.OnRewinded(setClosed) 
		));
		float speed = 0.75f;
		ResultsResultsInfo.hideTable();
		
		// Picks the next-match background from the stadium of the current schedule entry, using
		// the same mapping as LoadNextMatchTexture.
		string textureString = string.Empty;
		TournamentMatchDetails nextMatchDetils = TournamentMgr.instance.SelectedTournament._MatchSchedule[TournamentMgr.instance.TournamentStage].GetComponent<TournamentMatchDetails>();
		switch(nextMatchDetils.stadium){
			case Tournament.StadiumsAll.City_Day:
			textureString = "GUIExtras/NextMatch_CityDay";
			break;
			case Tournament.StadiumsAll.City_Night:
			textureString = "GUIExtras/NextMatch_CityNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Day:
			textureString = "GUIExtras/NextMatch_OutdoorDirtDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Night:
			textureString = "GUIExtras/NextMatch_OutdoorDirtNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Day:
			textureString = "GUIExtras/NextMatch_OutdoorGrassDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Night:
			textureString = "GUIExtras/NextMatch_OutdoorGrassNight";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Day:
			textureString = "GUIExtras/NextMatch_WC_Day";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Night:
			textureString = "GUIExtras/NextMatch_WC_Night";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Day:
			textureString = "GUIExtras/NextMatch_EuroDay";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Night:
			textureString = "GUIExtras/NextMatch_EuroNight";
			break;
			case Tournament.StadiumsAll.Stadium_Ice:
			textureString = "GUIExtras/NextMatch_Ice";
			break;
		}	
		
		DDebugger.LogError( "textureString ="+textureString);
		Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
		texture.mainTexture = newTexture;
		
		sequence.Insert(0.05f,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f,HOTween.To (ResultsResultsTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-700,0,0) )
		    .Ease(EaseType.EaseOutExpo) 
		));
			
		sequence.Insert(0.05f+speed,HOTween.To (stageTabs,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f+speed,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-320,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(0.05f+speed,HOTween.To (NextMatchTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
		sequence.Insert(sequence.duration,HOTween.To (this, 0.1f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setOpen)
		));
		
		// Called before Play, so the stadium picture and car 2 are refreshed before the first
		// frame of the slide.
		OpenNextMatch2();	
		sequence.Play();		
	}
	
	/// <summary>
	/// Does nothing if no opening sequence was ever built. Pausing that sequence keeps its final
	/// setOpen callback from firing while the card closes.
	/// </summary>
	void Close(){
		
		if(sequence == null)return;
		
		if(Button_Groups.gameObject){
			Button_Groups.UnHighLight();
		}
		Button_Fixtures.UnHighLight();
		Button_nextMatch.UnHighLight();
		MenuSounds.instance.SwapMenuBack.Play();
		sequence.Pause();
		
		// Closing timeline: the main tab and stage tabs return to their hidden places over 1 s,
		// and a 0.5 s tween added at 1 s calls setClosed at about 1.5 s. The content tabs are not
		// moved here; Hide closes the info panels separately.
		closeSequence = new Sequence(new SequenceParms().AutoKill(true));

		closeSequence.Insert(0,HOTween.To (this,0.01f ,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo)
		));
		float speed = 1f;
		
		
		closeSequence.Insert(0,HOTween.To (MainTab,speed,new TweenParms()
		    .Prop("localPosition", Vector3.zero)
		    .Ease(EaseType.EaseOutExpo) 
		));
		
	
		closeSequence.Insert(0,HOTween.To (stageTabs,speed,new TweenParms()
		    .Prop("localPosition", new Vector3(-130,0,0))
		    .Ease(EaseType.EaseOutExpo) 
		));
		

		// The AI texture fade to transparent runs as its own 0.5 s sequence, outside
		// closeSequence.
		if(AI_Texture_Sequence != null){
			AI_Texture_Sequence.Kill();
			
		}
		AI_Texture_Sequence = new Sequence(new SequenceParms().AutoKill(true));
		AI_Texture_Sequence.Append(HOTween.To (AI_TEXTURE,0.5f,new TweenParms().Prop("color", new Color(0f,0f,0f, 0f))));
		AI_Texture_Sequence.Play();
		
		closeSequence.Insert(closeSequence.duration,HOTween.To (this, 0.5f,new TweenParms()
		    .Prop("tempEnd", 1 )
		    .Ease(EaseType.EaseOutExpo) 
			.OnComplete(setClosed)
		));
		

		closeSequence.Play();		
	}
	
	/// <summary>
	/// Skipped while the garage is in TournamentsProcessingResults1, so the card stays Moving with
	/// its cover on. Otherwise the card is marked Open, the cover collider is switched off, the
	/// garage menu is freed and the opponent car swap starts.
	/// </summary>
	void setOpen(){
		DDebugger.LogError("------------------ TOurnament card setOpen - "+TournamentGarageMgr.instance._MenuState);
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.TournamentsProcessingResults1)return;
		_state = TournamentCard.state.Open;
		cover.enabled = false;
		TournamentGarageMgr.instance.MenuBusy = false;
		TournamentGarageMgr.instance.SwapCarNow();
		StartCoroutine(waitForCarSpawn());
	}
	/// <summary>
	/// Polls every frame until the garage reports the car spawned; if that flag never becomes true,
	/// this keeps waiting. It then waits for the end of the frame before the boost offer.
	/// </summary>
	IEnumerator waitForCarSpawn(){
		while(TournamentGarageMgr.instance.CarSpawnDone == false){
			yield return null;
		}
		yield return new WaitForEndOfFrame();
		// An ad-based boost is offered at most once per card. It needs career stage above 10,
		// fewer than 2 player boosts, a 50% random roll and an available video.
		if(boostGiven == false && CareerMgr.instance.careerStage > 10 && MatchSettings.player1BoostCount < 2){			
			if(UnityEngine.Random.value > 0.5f){
				if(Store.instance.isVideoAvaliable()){
					boostGiven = true;
					TournamentGarageMgr.instance.BoostForAd();
				}
			}
		}
		yield return new WaitForSeconds(0.4f);
		DDebugger.LogError("waitForCarSpawn done");
		
		if(AI_Texture_Sequence != null){
			AI_Texture_Sequence.Kill();
		}
		// After a 0.4 s pause the AI texture goes to opaque black over 0.5 s and then to full
		// white tint over 3 s.
		AI_Texture_Sequence = new Sequence(new SequenceParms().AutoKill(true));
		AI_Texture_Sequence.Append(HOTween.To (AI_TEXTURE,0.5f,new TweenParms().Prop("color", new Color(0,0,0, 1f))));
		AI_Texture_Sequence.Append(HOTween.To (AI_TEXTURE,3f,new TweenParms().Prop("color", new Color(1,1,1, 1f))));
		AI_Texture_Sequence.Play();
	}
	/// <summary>
	/// End state of the closing sequence, also reached when an opening sequence is rewound: the
	/// cover collider is back on and the internal panels stop updating.
	/// </summary>
	void setClosed(){
		_state = TournamentCard.state.Closed;
		cover.enabled = true;	
		DisableInternalPanels();
	}
	
	/// <summary>
	/// Never reset in this class, so the boost offer in waitForCarSpawn happens at most once for
	/// the life of this component.
	/// </summary>
	bool boostGiven;
	
	/// <summary>
	/// Another script or the inspector can set this flag; Update then clears it and enables the
	/// panels once, on the next frame.
	/// </summary>
	public bool EnableInternalPanelsNow;
	public UIPanel[] InternalPanels;
	void Update(){
		if(EnableInternalPanelsNow){
			EnableInternalPanelsNow = false;
			EnableInternalPanels();
		}
	}
	
	/// <summary>
	/// Clears both DontUpdate and SingleUpdate on every internal panel. DisableInternalPanels sets
	/// only DontUpdate and leaves SingleUpdate as it was.
	/// </summary>
	public void EnableInternalPanels(){
		DDebugger.LogError("EnableInternalPanels TOURNAMENT CARD");
		for(int i = 0; i < InternalPanels.Length ; i++){
			InternalPanels[i].DontUpdate = false;
			InternalPanels[i].SingleUpdate = false;
		}
	}
	
	public void DisableInternalPanels(){
		for(int i = 0; i < InternalPanels.Length ; i++){
			InternalPanels[i].DontUpdate = true;
		}
	}
	
	/// <summary>
	/// Works as a toggle on _state. Closed leads to Moving, ShowStart and panel updates; Open leads
	/// to Moving and Hide; while Moving, only the info and sprites are refreshed. The first branch
	/// leaves the state as Moving or Closed, so both branches never run in one call.
	/// </summary>
	public void Show(){
		
		// updateInfo runs here and again when the opening sequence starts, so labels are already
		// filled before the slide.
		updateInfo();
		if(TournamentMgr.instance.SelectedTournament){
			Debug.LogError("CHANGE Tournament_Groups_1234");
			if(TournamentMgr.instance.SelectedTournament.isWC){
				GroupsButtonSprite.spriteName = "Tournament_Groups_1234.psd";
			}
			else{
				GroupsButtonSprite.spriteName = "Tournament_Groups";
			}
			
			GroupsButtonSprite.MakePixelPerfect();
		}
		// Boost options here need career stage above 9.
		if(CareerMgr.instance.careerStage > 9){
			BoostOptions.SetActive(true);
			NoBoostGO.SetActive(false);
		}
		else{
			BoostOptions.SetActive(false);
			NoBoostGO.SetActive(true);
		}
		print ("CARD Show");
		if(_state == state.Closed){
			_state = state.Moving;
			ShowStart();
			EnableInternalPanels();
		}
		if(_state == state.Open){
			_state = state.Moving;
			Hide();
		}
	}
	
	/// <summary>
	/// Turns off the preview camera and flag, closes the info panels, then slides the card itself
	/// shut through Close.
	/// </summary>
	public void Hide(){
		PreviewCamera.enabled = false;
		PreviewFlag.SetActive(false);
		NextMatchInfo.Close();
		ResultsInfo.Close();
		GroupInfo.Close();
		FixturesInfo.Close();
		
		ResultsResultsInfo.Close();
		GroupResultsInfo.Close();
		
		Close();
	}
	
	/// <summary>
	/// Waits frame by frame until the card is fully Closed and then calls Show, which opens it
	/// again.
	/// </summary>
	IEnumerator ReShow(){
		while(_state != state.Closed){
			yield return null;
		}
		Show();
	}
	
	public Tournament currentTournament;
		
	public UILabel NextMatchLabel;
	public UILabel TeamLabel;
	public UILabel NextLabel;
	
	public TournamentCardInfo NextMatchInfo;
	public TournamentCardInfo ResultsInfo;
	public TournamentCardInfo GroupInfo;
	public TournamentCardInfo FixturesInfo;
	public TournamentCardInfo ResultsResultsInfo;
	public TournamentCardInfo GroupResultsInfo;
	public TournamentCardInfo FixturesResultsInfo;
	
	/// <summary>
	/// temp is the panel being shown or about to be shown. Open is the panel being closed during a
	/// tab switch, which waitForClose polls.
	/// </summary>
	public TournamentCardInfo temp;
	public TournamentCardInfo Open;
	
	public Camera PreviewCamera;
	public GameObject PreviewFlag;
	
	public GameObject TournamentCardGroupButtonPrefab;
	public Transform TournamentCardGroupButtonHook;
	
	/// <summary>
	/// Fills the card from TournamentMgr. Progress reads stage over schedule length minus 1: stage
	/// 3 with 7 schedule entries shows "3/6" and tweens the bar to 0.5 over 2 s.
	/// </summary>
	public void updateInfo(){
		
		currentTournament = TournamentMgr.instance.SelectedTournament;
		if(TournamentMgr.instance.SelectedTournament){
			Debug.LogError("CHANGE Tournament_Groups_1234");
			if(TournamentMgr.instance.SelectedTournament.isWC){
				GroupsButtonSprite.spriteName = "Tournament_Groups_1234.psd";
			}
			else{
				GroupsButtonSprite.spriteName = "Tournament_Groups";
			}
			
			GroupsButtonSprite.MakePixelPerfect();
		}
		
		print("updateInfo card"+TournamentMgr.instance.SelectedTournament.getNameHigh());
		TitleLabel.text = TournamentMgr.instance.SelectedTournament.getNameHigh();
		BigTitleLabel.text = TitleLabel.text;
		progressLabel.text = TournamentMgr.instance.TournamentStage.ToString()+"/"+(currentTournament._MatchSchedule.Length - 1).ToString();
				
		float filled = (((float)TournamentMgr.instance.TournamentStage/((float)currentTournament._MatchSchedule.Length - 1)));
		Holoville.HOTween.HOTween.To(progressSprite, 2f, new Holoville.HOTween.TweenParms().Prop("fillAmount", filled).Ease(EaseType.EaseOutExpo));
		// Stages below the number of group games count as group rounds; later stages show a red
		// NGUI-coloured knockout prefix. The round shown is stage plus 1, so stage 0 reads round
		// 1.
		if(TournamentMgr.instance.SelectedTournament._GroupGameSchedule.Length > TournamentMgr.instance.TournamentStage){
			NextMatchLabel.text = Language.Get("GROUP_LOW","MAIN_MENU")+" - "+Language.Get("ROUND_LOW","MAIN_MENU")+" "+((TournamentMgr.instance.TournamentStage + 1).ToString());
		}else{
			NextMatchLabel.text = "[DD0000]"+Language.Get("KNOCK_OUT_LOW","MAIN_MENU")+"[-] - "+Language.Get("ROUND_LOW","MAIN_MENU")+" "+((TournamentMgr.instance.TournamentStage + 1).ToString());
		}
		
		// Without a match, the title and progress are filled but the team label, kick-off label
		// and icons keep their old values.
		if( TournamentMgr.instance.match == null){
			DDebugger.LogError("Missing TournamentMgr.instance.match");
			return;
		}
		
		
		// A saved matchCon of 1 turns the button into continue; any other value shows kick-off.
		if(DData.GetInt("matchCon") == 1){
			NextLabel.text = Language.Get("CONTINUE_MATCH" ,"MAIN_MENU");
		}
		else{
			NextLabel.text = Language.Get("KICK_OFF" ,"MAIN_MENU");
		}
		
		// The opponent is Team1 when the player is car 2, otherwise Team2. In World Cup mode, if
		// the opponent's long name equals the player's chosen international team, AltTeam is shown
		// instead; names are localised only in that mode.
		if(TournamentMgr.instance.match.playerIsCar2){
			if(TournamentMgr.instance.SelectedTournament.isWC){
				if(TournamentMgr.instance.match.Team1.name_long != TournamentMgr.instance.customPlayersInterTeam){
					TeamLabel.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam,"INTER_TEAMS")+" VS "+Language.Get(TournamentMgr.instance.match.Team1.name_long,"INTER_TEAMS");
				}
				else{
					TeamLabel.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam,"INTER_TEAMS")+" VS "+Language.Get(TournamentMgr.instance.AltTeam.name_long,"INTER_TEAMS");
				}
			}
			else{
				TeamLabel.text = TournamentMgr.instance.customPlayersTeamName+" VS "+TournamentMgr.instance.match.Team1.name_long;
			}
		}
		else{
			if(TournamentMgr.instance.SelectedTournament.isWC){
				if(TournamentMgr.instance.match.Team2.name_long != TournamentMgr.instance.customPlayersInterTeam){
				TeamLabel.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam,"INTER_TEAMS")+" VS "+Language.Get(TournamentMgr.instance.match.Team2.name_long,"INTER_TEAMS");
				}
				else{
					TeamLabel.text = Language.Get(TournamentMgr.instance.customPlayersInterTeam,"INTER_TEAMS")+" VS "+Language.Get(TournamentMgr.instance.AltTeam.name_long,"INTER_TEAMS");
				}
			}
			else{
				TeamLabel.text = TournamentMgr.instance.customPlayersTeamName+" VS "+TournamentMgr.instance.match.Team2.name_long;
			}
		}
		
		String textureString = string.Empty;
		DDebugger.Log("Update Texture");
		
		iconSprite.enabled = true;
		iconSpriteExtra1.enabled = true;
		iconSpriteExtra2.enabled = true;
		
		// If both the league and ladder flags are set, the ladder icon wins because it is assigned
		// later; with neither set, the general tournament icon is used.
		if(TournamentMgr.instance.SelectedTournament.LeagueTournament){
			iconSprite.spriteName = "TournamentCard_icon_leauge";
		}
		if(TournamentMgr.instance.SelectedTournament.LadderTournament){
			iconSprite.spriteName = "TournamentCard_icon_ladder";
		}
		if( (TournamentMgr.instance.SelectedTournament.LadderTournament == false) &&
			(TournamentMgr.instance.SelectedTournament.LeagueTournament == false)){
			iconSprite.spriteName = "TournamentCard_icon_tournament";
		}
		
		// World Cup cards hide all three icon sprites and show iconWC in their place.
		if(TournamentMgr.instance.SelectedTournament.isWC){		
			iconSprite.enabled = false;		
			iconSpriteExtra1.enabled = false;		
			iconSpriteExtra2.enabled = false;		
			iconWC.SetActive(true);
		}
		else{
			iconWC.SetActive(false);
		}		
		iconSprite.MakePixelPerfect();	

		if(_state == state.Open){
			Debug.Log("ALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEXALEX ALEX");
		}
		
	}
	
	//Tab Buttons
	public void OpenNextMatch(){
		// A tab switch is allowed only while the card is Open, no info panel is Moving and the
		// target panel is not already Open.
		if(_state != state.Open)return;
		if(NextMatchInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupInfo._state == TournamentCardInfo.state.Moving)return;
		if(FixturesInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(NextMatchInfo._state == TournamentCardInfo.state.Open)return;
		
		MenuSounds.instance.SwapMenuBack.Play();
		string textureString = string.Empty;
		
		TournamentMatchDetails nextMatchDetils = TournamentMgr.instance.SelectedTournament._MatchSchedule[TournamentMgr.instance.TournamentStage].GetComponent<TournamentMatchDetails>();
		switch(nextMatchDetils.stadium){
			case Tournament.StadiumsAll.City_Day:
			textureString = "GUIExtras/NextMatch_CityDay";
			break;
			case Tournament.StadiumsAll.City_Night:
			textureString = "GUIExtras/NextMatch_CityNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Day:
			textureString = "GUIExtras/NextMatch_OutdoorDirtDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Night:
			textureString = "GUIExtras/NextMatch_OutdoorDirtNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Day:
			textureString = "GUIExtras/NextMatch_OutdoorGrassDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Night:
			textureString = "GUIExtras/NextMatch_OutdoorGrassNight";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Day:
			textureString = "GUIExtras/NextMatch_EuroDay";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Night:
			textureString = "GUIExtras/NextMatch_EuroNight";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Day:
			textureString = "GUIExtras/NextMatch_WC_Day";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Night:
			textureString = "GUIExtras/NextMatch_WC_Night";
			break;
			case Tournament.StadiumsAll.Stadium_Ice:
			textureString = "GUIExtras/NextMatch_Ice";
			break;
		}	
		DDebugger.LogError( "textureString ="+textureString);
		Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
		texture.mainTexture = newTexture;
		
		if(Button_Groups.gameObject){
			Button_Groups.UnHighLight();
		}
		Button_Fixtures.UnHighLight();
		Button_nextMatch.HighLight();
		
		// Refreshes the opponent car for the next match before the preview camera is turned on.
		TournamentMgr.instance.UpdateCar2();
		
		PreviewCamera.enabled = true;
		if(TournamentMgr.instance.SelectedTournament.isWC){
			string newTextureString = "Flags/"+MatchSettings.team2NameLongFlag;
			Texture2D newFlagTexture = Resources.Load(newTextureString ) as Texture2D;
			PreviewFlag.renderer.material.mainTexture = newFlagTexture;
			PreviewFlag.SetActive(true);
		}
		
		print("OpenNextMatch");
		// The outgoing panel must be saved in Open before temp is pointed at the new one;
		// waitForClose waits on Open and then opens temp.
		Open = temp;
		Open.Close();
		temp = NextMatchInfo;	
		StartCoroutine(waitForClose());
		
	}
	
	/// <summary>
	/// Refreshes the stadium picture, tab highlights and car 2 with no state checks and no panel
	/// switch. ShowStart and ShowNextMatchFromResults call it alongside their own slide sequences.
	/// </summary>
	public void OpenNextMatch2(){
		string textureString = string.Empty;
		
		TournamentMatchDetails nextMatchDetils = TournamentMgr.instance.SelectedTournament._MatchSchedule[TournamentMgr.instance.TournamentStage].GetComponent<TournamentMatchDetails>();
		switch(nextMatchDetils.stadium){
			case Tournament.StadiumsAll.City_Day:
			textureString = "GUIExtras/NextMatch_CityDay";
			break;
			case Tournament.StadiumsAll.City_Night:
			textureString = "GUIExtras/NextMatch_CityNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Day:
			textureString = "GUIExtras/NextMatch_OutdoorDirtDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Dirt_Night:
			textureString = "GUIExtras/NextMatch_OutdoorDirtNight";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Day:
			textureString = "GUIExtras/NextMatch_OutdoorGrassDay";
			break;
			case Tournament.StadiumsAll.OutDoor_Grass_Night:
			textureString = "GUIExtras/NextMatch_OutdoorGrassNight";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Day:
			textureString = "GUIExtras/NextMatch_WC_Day";
			break;
			case Tournament.StadiumsAll.Stadium_WC_Night:
			textureString = "GUIExtras/NextMatch_WC_Night";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Day:
			textureString = "GUIExtras/NextMatch_EuroDay";
			break;
			case Tournament.StadiumsAll.Stadium_Euro_Night:
			textureString = "GUIExtras/NextMatch_EuroNight";
			break;
			case Tournament.StadiumsAll.Stadium_Ice:
			textureString = "GUIExtras/NextMatch_Ice";
			break;
		}	
		DDebugger.LogError( "textureString ="+textureString);
		
		if(Button_Groups.gameObject){
			Button_Groups.UnHighLight();
		}
		Button_Fixtures.UnHighLight();
		Button_nextMatch.HighLight();
		
		Texture2D newTexture = Resources.Load(textureString ) as Texture2D;
		texture.mainTexture = newTexture;
		
		TournamentMgr.instance.UpdateCar2();
	}
	
	/// <summary>
	/// Same gating as OpenNextMatch. TournamentMgr fills the results before the switch starts.
	/// </summary>
	public void OpenResults(){
		if(_state != state.Open)return;
		if(NextMatchInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupInfo._state == TournamentCardInfo.state.Moving)return;
		if(FixturesInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsInfo._state == TournamentCardInfo.state.Open)return;
		
		MenuSounds.instance.SwapMenuBack.Play();
		TournamentMgr.instance.showResults();
		
		print("OpenResults");
		Open = temp;
		Open.Close();
		temp = ResultsInfo;
		StartCoroutine(waitForClose());
	}
	
	
	public Transform GroupsTrans;

	public GameObject GroupTabsBG;
	public UILabel GroupTitlelabel;
	public UILabel GroupSublabel;
	public Transform GroupTabelBGTrans;
	public UIPanel GroupTabelPanel;
	public GameObject FirstBar;
	public GameObject SecondBar;
	

	public MenuButton GroupA_Button;
	public MenuButton GroupB_Button;
	public MenuButton GroupC_Button;
	public MenuButton GroupD_Button;
	public MenuButton GroupE_Button;
	public MenuButton GroupF_Button;
	public MenuButton GroupG_Button;
	public MenuButton GroupH_Button;
	
	public GameObject GroupA_GO;
	public GameObject GroupB_GO;
	public GameObject GroupC_GO;
	public GameObject GroupD_GO;
	public GameObject GroupE_GO;
	public GameObject GroupF_GO;
	public GameObject GroupG_GO;
	public GameObject GroupH_GO;
	
	/// <summary>
	/// Lays out the groups panel before it opens. League tournaments get one tall table: the tab
	/// background and all eight group objects are hidden, the content moves up 144, the subtitle is
	/// made transparent, and a larger background and clip range are used.
	/// </summary>
	void SetupGroupTabs(){	
		
		
		DDebugger.LogError("SetupGroupTabs");
		
		
		if(TournamentMgr.instance.SelectedTournament.LeagueTournament == true){
			DDebugger.LogError("LEAGUE");
			
			GroupTabsBG.SetActive(false);
			
			
			GroupsTrans.localPosition = Vector3.up *144f;
			
			GroupTitlelabel.text = Language.Get("LEAGUE_TABLE","MAIN_MENU");
			GroupSublabel.color = Color.clear;
			
			GroupTabelBGTrans.localScale = new Vector3(524,377,1);
			GroupTabelPanel.clipRange = new Vector4(103.5f, -62, 562,337);
			
			FirstBar.SetActive(true);
			SecondBar.SetActive(false);
			
			GroupA_GO.SetActive(false);
			GroupB_GO.SetActive(false);
			GroupC_GO.SetActive(false);
			GroupD_GO.SetActive(false);
			GroupE_GO.SetActive(false);
			GroupF_GO.SetActive(false);
			GroupG_GO.SetActive(false);
			GroupH_GO.SetActive(false);
		}
		else{
			GroupTabsBG.SetActive(true);
			FirstBar.SetActive(true);
			SecondBar.SetActive(true);
			
			
			GroupsTrans.localPosition = Vector3.zero;
			GroupTitlelabel.text = Language.Get("GROUP_STANDINGS","MAIN_MENU");
			GroupSublabel.color = Color.white;
			
			// Group layout: shorter background and clip range. World Cup cards give the first four
			// buttons numbered icons; other tournaments use lettered icons.
			GroupTabelBGTrans.localScale = new Vector3(524,228,1);
			GroupTabelPanel.clipRange = new Vector4(103.5f, 4, 562,199);
			if(TournamentMgr.instance.SelectedTournament.isWC){	
				
				GroupA_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_1";
				GroupB_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_2";
				GroupC_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_3";
				GroupD_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_4";
				GroupA_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupB_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupC_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupD_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
			}
			else{
				GroupA_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_A";
				GroupB_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_B";
				GroupC_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_C";
				GroupD_Button.icon.GetComponent<UISprite>().spriteName = "TournamentGroupLetters_Button_D";
				GroupA_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupB_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupC_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
				GroupD_Button.icon.GetComponent<UISprite>().MakePixelPerfect();
			}
				
			
			// The group count decides how many group objects are active, with the first group's
			// button highlighted: 2 shows A and B, 4 shows A to D, 8 shows all eight. Any other
			// count leaves the objects as they were.
			switch(TournamentMgr.instance.SelectedTournament._TournamentGroups.Count){
				case 2:
					GroupA_Button.HighLight();
					GroupB_Button.UnHighLight();
					GroupC_Button.UnHighLight();
					GroupD_Button.UnHighLight();
					GroupA_GO.SetActive(true);
					GroupB_GO.SetActive(true);
					GroupC_GO.SetActive(false);
					GroupD_GO.SetActive(false);
					GroupE_GO.SetActive(false);
					GroupF_GO.SetActive(false);
					GroupG_GO.SetActive(false);
					GroupH_GO.SetActive(false);
	
				break;
				case 4:
					GroupA_Button.HighLight();
					GroupB_Button.UnHighLight();
					GroupC_Button.UnHighLight();
					GroupD_Button.UnHighLight();
					GroupA_GO.SetActive(true);
					GroupB_GO.SetActive(true);
					GroupC_GO.SetActive(true);
					GroupD_GO.SetActive(true);
					GroupE_GO.SetActive(false);
					GroupF_GO.SetActive(false);
					GroupG_GO.SetActive(false);
					GroupH_GO.SetActive(false);
				break;
				case 8:
					DDebugger.LogError("WORLD CUP");
					GroupA_Button.HighLight();
					GroupB_Button.UnHighLight();
					GroupC_Button.UnHighLight();
					GroupD_Button.UnHighLight();
					GroupE_Button.UnHighLight();
					GroupF_Button.UnHighLight();
					GroupG_Button.UnHighLight();
					GroupH_Button.UnHighLight();
					
					GroupA_GO.SetActive(true);
					GroupB_GO.SetActive(true);
					GroupC_GO.SetActive(true);
					GroupD_GO.SetActive(true);
					GroupE_GO.SetActive(true);
					GroupF_GO.SetActive(true);
					GroupG_GO.SetActive(true);
					GroupH_GO.SetActive(true);
					
				break;
			}
		}

		TournamentCardGroupButtonHook.GetComponent<UITable>().repositionNow = true;
	}
	
	public GameObject NoBoostGO;
	public GameObject BoostOptions;
	public UISprite GroupsButtonSprite;
	/// <summary>
	/// The print runs before the gating checks, so it logs even when the switch is refused.
	/// </summary>
	public void OpenGroups(){
		print("OpenGroups");
		if(_state != state.Open)return;
		if(NextMatchInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupInfo._state == TournamentCardInfo.state.Moving)return;
		if(FixturesInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupInfo._state == TournamentCardInfo.state.Open)return;
		
		MenuSounds.instance.SwapMenuBack.Play();
		
		// The group tabs are laid out before TournamentMgr fills the group data and the panel
		// switch begins.
		SetupGroupTabs();
		TournamentMgr.instance.showGroups();
		
		if(Button_Groups.gameObject){
			Button_Groups.HighLight();
		}
		Button_Fixtures.UnHighLight();
		Button_nextMatch.UnHighLight();
		
		Open = temp;
		Open.Close();
		temp = GroupInfo;
		StartCoroutine(waitForClose());
	}
	
	public void OpenFixtures(){
		print("OpenFixtures");
		if(_state != state.Open)return;
		if(NextMatchInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupInfo._state == TournamentCardInfo.state.Moving)return;
		if(FixturesInfo._state == TournamentCardInfo.state.Moving)return;
		if(ResultsResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(GroupResultsInfo._state == TournamentCardInfo.state.Moving)return;
		if(FixturesInfo._state == TournamentCardInfo.state.Open)return;
		
		if(Button_Groups.gameObject){
			Button_Groups.UnHighLight();
		}
		Button_Fixtures.HighLight();
		Button_nextMatch.UnHighLight();
		
		MenuSounds.instance.SwapMenuBack.Play();
		
		// The overview table is built before the current panel starts closing.
		_TournamentOverViewTable.SetupCard();
		Open = temp;
		
		Open.Close();		
		temp = FixturesInfo;
		StartCoroutine(waitForClose());
	}
	
	/// <summary>
	/// Polls every frame; the new panel opens only once the outgoing one reports Closed, and the
	/// swap sound plays at that moment.
	/// </summary>
	IEnumerator waitForClose(){
		while(Open._state != TournamentCardInfo.state.Closed){
			yield return null;
		}
		MenuSounds.instance.SwapMenu.Play();
		temp.Open();
	}
	
	/// <summary>
	/// Clears the static reference when the card is destroyed, so it does not point at a destroyed
	/// object.
	/// </summary>
	void OnDestroy(){
		instance = null;
	}
}
