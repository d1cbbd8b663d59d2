using UnityEngine;
using Xunit;

public class BootTests : GameTest {
	[Fact]
	public void BootSceneLoadsFirstScene() {
		new GameObject("Boot").AddComponent<LoadSceneOnInit>();
		Engine.Frames(2);
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}
}
