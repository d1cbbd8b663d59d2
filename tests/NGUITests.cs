/*
 * A UIButtonMessage reaches DeleteAll's deleteAll on a click but not on a press. The delete leaves
 * careerStage reading 0, removes STAT_Wins and destroys the TextureCreator object.
 */
using UnityEngine;
using Xunit;

public class NGUITests : GameTest {
	[Fact]
	public void ConfirmButtonDeletesSaveDataThroughItsButtonMessage() {
		PlayerPrefs.SetInt("careerStage", 9);
		PlayerPrefs.SetInt("STAT_Wins", 3);
		new GameObject("TextureCreator");
		GameObject menu = new GameObject("DeleteDataMenu");
		menu.AddComponent<DeleteAll>();
		GameObject button = new GameObject("Confirm");
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = menu;
		message.functionName = "deleteAll";

		button.SendMessage("OnPress", true);
		Assert.Equal(9, PlayerPrefs.GetInt("careerStage"));
		button.SendMessage("OnClick");
		Engine.Frame();

		Assert.Equal(0, PlayerPrefs.GetInt("careerStage"));
		Assert.False(PlayerPrefs.HasKey("STAT_Wins"));
		Assert.Null(GameObject.Find("TextureCreator"));
		Assert.Empty(Engine.Errors);
	}
}
