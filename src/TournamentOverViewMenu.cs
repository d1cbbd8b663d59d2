using UnityEngine;

[System.Serializable]
public class TournamentOverViewMenuSetup {
	public TournamentOverViewCard       _TournamentOverViewMenuCard;

	public GameObject                   ButtonPrefab;

	public TournamentOverViewCard       _TournamentOverViewMenuCardGroup;



}
////////////////////////////////////////////////////////////
////////////////////// TOURNAMENT MENU CARD SCRIPT
////////////////////////////////////////////////////////////
public class TournamentOverViewMenu : MonoBehaviour {

	//////////////////////////////////////////
	///   menu states, shows how many cards are open or not
	///
	public enum MenuState {
		Clear,					// No cards
		FixturesOpen,			// 1 card open
		GroupOpen,				// 1 card open
	}

	// menu setup
	public             TournamentOverViewMenuSetup Setup;

	// shows the title of the competition (EG - The World Championship)
	public             GameObject Title;

	// a pointer to the table where the individual buttons are instantiated too
	public             GameObject TableGO;

	// if this menu is busy, turn to on so no buttons will not work awaiting the menu animation to finish
	public bool menuDisabled = false;

	// menu states
	public             MenuState _MenuState = MenuState.Clear;

	//////////////////////////////////////////
	///   Sets up the menu from a tournament pointer
	///
	public void SetupOverView(Tournament _Tournament) {

		// shows the title of the competition (EG - The World Championship)
		Title.GetComponent<UILabel>().text = _Tournament.Name;

		// close ALL cards
		for (int i = 0; i < TableGO.transform.childCount; i++) {
			// Object.Destroy only takes effect at the end of the frame, so childCount stays fixed
			// during this loop and indexing by i still visits every old child once.
			Object.Destroy(TableGO.transform.GetChild(i).gameObject);
		}
		// create the first button (the fixture button
		GameObject _go = Instantiate(Setup.ButtonPrefab) as GameObject;
		// The fixtures button is created first and named "_", while group buttons are named "_0",
		// "_1" and so on, so the fixtures button sorts ahead of the groups when the table orders
		// children by name.
		_go.name                    = "_";
		_go.transform.parent        = TableGO.transform;
		_go.transform.localPosition = Vector3.zero;
		_go.transform.localScale    = Vector3.one;

		TournamentOverviewMenuButton _TournamentOverviewMenuButton = _go.GetComponent<TournamentOverviewMenuButton>();
		_TournamentOverviewMenuButton.LableName.text               = "Fixtures & Results";
		

		// repositionNow only flags the table, so setting it before the group buttons are added
		// still lays them out on the table's next update.
		TableGO.GetComponent<UITable>().repositionNow = true;
		// loop all groups
		for (int i = 0; i < _Tournament._TournamentGroups.Count; i++) {
			GameObject _go2 = Instantiate(Setup.ButtonPrefab) as GameObject;
			_go2.transform.parent        = TableGO.transform;
			_go2.transform.localPosition = Vector3.zero;
			_go2.transform.localScale    = Vector3.one;
			_go2.name                    = "_" + i;

			TournamentOverviewMenuButton _TournamentOverviewMenuButton2 = _go2.GetComponent<TournamentOverviewMenuButton>();
			_TournamentOverviewMenuButton2.LableName.text               = _Tournament._TournamentGroups[i].Name;
			// GroupID is the index into _TournamentGroups, and the group card later uses it as
			// groupID, so the button order must match the list order.
			_TournamentOverviewMenuButton2.GroupID                      = i;

			_TournamentOverviewMenuButton2.isGroup                      = true;
		}
	}

	//////////////////////////////////////////
	/// a card button, show it
	///
	private void ShowCard(GameObject button) {
		TournamentOverviewMenuButton _TournamentOverviewMenuButton = button.GetComponent<TournamentOverviewMenuButton>();
		print(_TournamentOverviewMenuButton.LableName.text);

		// While menuDisabled is set, every press is ignored; this method never clears it, so
		// whatever finishes the card animation has to reset it or the menu stays locked.
		if (!menuDisabled) {
			menuDisabled = true;

			switch (_MenuState) {
			case MenuState.Clear:
				// if this button is a group
				if (_TournamentOverviewMenuButton.isGroup == true) {
					_MenuState                                           = MenuState.GroupOpen;

					// show the card
					TournamentMgr.instance.ShowOverViewMenuCardGroup(0f);
						TournamentMgr.instance.Setup._GroupCard.TitleLable   = _TournamentOverviewMenuButton.LableName.text;
						TournamentMgr.instance.Setup._GroupCard.__Tournament = TournamentMgr.instance.SelectedTournament;
						TournamentMgr.instance.Setup._GroupCard.stage        = TournamentMgr.instance.TournamentStage;
						TournamentMgr.instance.Setup._GroupCard.groupID      = _TournamentOverviewMenuButton.GroupID;
				} else {
					_MenuState                                               = MenuState.FixturesOpen;

					// setup the table
					Setup._TournamentOverViewMenuCard.SetupFixtures(TournamentMgr.instance.SelectedTournament, 0f);

					// show the card
					TournamentMgr.instance.ShowOverViewMenuCard(0f);
				}
				break;
			case MenuState.GroupOpen:
				if (_TournamentOverviewMenuButton.isGroup == true) {
					_MenuState                                           = MenuState.GroupOpen;

					// show the card
					TournamentMgr.instance.Setup._GroupCard.TitleLable   = _TournamentOverviewMenuButton.LableName.text;
					TournamentMgr.instance.Setup._GroupCard.__Tournament = TournamentMgr.instance.SelectedTournament;
					TournamentMgr.instance.Setup._GroupCard.stage        = TournamentMgr.instance.TournamentStage;
					TournamentMgr.instance.Setup._GroupCard.groupID      = _TournamentOverviewMenuButton.GroupID;
					TournamentMgr.instance.ShowOverViewMenuCardGroup(0f);
				} else {
					_MenuState                                           = MenuState.FixturesOpen;

					// Switching from a group card to fixtures hides the group card at once, then
					// fills the fixtures at 0.75 and shows them at 0.8, so the two cards do not
					// overlap on screen.
					TournamentMgr.instance.HideOverViewMenuCardGroup(0f);
					// setup the table
					Setup._TournamentOverViewMenuCard.SetupFixtures(TournamentMgr.instance.SelectedTournament, 0.75f);

					// show the card
					TournamentMgr.instance.ShowOverViewMenuCard(0.8f);
				}
				break;
			case MenuState.FixturesOpen:
				if (_TournamentOverviewMenuButton.isGroup == true) {
					_MenuState                                           = MenuState.GroupOpen;
					// Going from fixtures to a group hides the fixtures card and shows the group
					// card with the title, stage and groupID of the pressed group.
					TournamentMgr.instance.HideOverViewMenuCard(0f);
					TournamentMgr.instance.Setup._GroupCard.TitleLable   = _TournamentOverviewMenuButton.LableName.text;
					TournamentMgr.instance.Setup._GroupCard.__Tournament = TournamentMgr.instance.SelectedTournament;
					TournamentMgr.instance.Setup._GroupCard.stage        = TournamentMgr.instance.TournamentStage;
					TournamentMgr.instance.Setup._GroupCard.groupID      = _TournamentOverviewMenuButton.GroupID;
					TournamentMgr.instance.ShowOverViewMenuCardGroup(0.8f);
				} else {
					// do nothing is already open
				}
				break;
			default:
				break;
			}
		}
	}
}
