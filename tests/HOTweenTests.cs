using UnityEngine;
using Xunit;

public class HOTweenTests : GameTest {
	// The pop-up slides in after its delay, and Done is ignored until the slide's OnComplete.
	[Fact]
	public void WhatsNewPopUpSavesItsCountOnlyAfterSlidingIn() {
		GameObject go = Inactive("WhatsNew");
		go.AddComponent<WhatsNewPopUp>().showCount = 3;
		go.SetActive(true);
		Engine.Run(2f);
		Assert.InRange(go.transform.localPosition.y, 1f, 999f);
		go.SendMessage("Done");
		Assert.Equal(0, PlayerPrefs.GetInt("showCount"));
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		go.SendMessage("Done");
		Assert.Equal(3, PlayerPrefs.GetInt("showCount"));
		Engine.Run(0.7f);
		Assert.Equal(1000f, go.transform.localPosition.y, 3);
		Assert.Empty(Engine.Errors);
	}

	// The panels' pattern: a paused sequence played forward ends in OnComplete, played backwards in
	// OnRewinded, and an open panel shown again closes and reopens.
	[Fact]
	public void OptionsPanelOpensClosesAndReopensThroughItsSequence() {
		GameObject go = new GameObject("Options");
		MainOptions options = go.AddComponent<MainOptions>();
		Engine.Run(1f);
		Assert.Equal(2280f, go.transform.localPosition.x);
		options.Show();
		Engine.Run(0.5f);
		Assert.Equal(MainOptions.state.Moving, options._state);
		Engine.Run(0.6f);
		Assert.Equal(MainOptions.state.Open, options._state);
		Assert.Equal(0f, go.transform.localPosition.x);
		options.Show();
		Engine.Run(0.8f);
		Assert.True(go.transform.localPosition.x > 1000f);
		Engine.Run(1.4f);
		Assert.Equal(MainOptions.state.Open, options._state);
		Assert.Equal(0f, go.transform.localPosition.x);
	}
}
