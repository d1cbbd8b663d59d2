using UnityEngine;
using Xunit;

public class MessagesTests : GameTest {
	// A career pop-up shown with a one-page MessageSet and step 19; a click on its button
	// sends Next, which closes it and runs the step: two free boosts, saved.
	[Fact]
	public void CareerPopUpClosedByItsButtonRunsItsStep() {
		MatchSettings.player1BoostCount = 0;
		GameObject go = Inactive("MultiMessage");
		GameObject button = Inactive("Button");
		MultiMessage message = go.AddComponent<MultiMessage>();
		message.MessagePanel = new GameObject("Panel").AddComponent<UIPanel>();
		message.MessagePanelTable = new GameObject("Table").AddComponent<UITable>();
		message.MessagePanelHook = message.MessagePanelTable.transform;
		message.managerTexture = new GameObject("Manager").AddComponent<UITexture>();
		message.ButtonTitleField = new GameObject("ButtonTitle").AddComponent<UILabel>();
		message.menuButton = button.AddComponent<MenuButton>();
		message.menuButton._MenuButtonMessage = new MenuButtonMessage { target = go, Function = "Next" };
		go.SetActive(true);
		button.SetActive(true);
		MessageSet set = new GameObject("Set").AddComponent<MessageSet>();
		set.Messages = new MessageGroup[] { new MessageGroup { Messages = new MessageEntry[0], ButtonString = "OK" } };

		message.Show(set, 19);
		Engine.Run(2f);
		button.SendMessage("OnClick");
		Engine.Run(1f);

		Assert.Equal(MultiMessage.state.Closed, message._state);
		Assert.Equal(2, PlayerPrefs.GetInt("player1BoostCount"));
		Assert.Empty(Engine.Errors);
	}
}
