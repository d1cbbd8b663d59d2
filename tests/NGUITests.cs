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

	[Fact]
	public void GridAndTableLayOutTheirChildren() {
		// Grid: reversed name order, inactive children left out, two cells a line; repositionNow acts next frame.
		GameObject g = new GameObject("Grid");
		UIGrid grid = g.AddComponent<UIGrid>();
		grid.cellWidth = 100f;
		grid.cellHeight = 50f;
		grid.maxPerLine = 2;
		grid.sorted = true;
		grid.reverseSorted = true;
		Transform r1 = Child(g, "Round1").transform, r2 = Child(g, "Round2").transform;
		Transform r3 = Child(g, "Round3").transform, r4 = Child(g, "Round4").transform;
		r4.gameObject.SetActive(false);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, 0f, 0f), r3.localPosition);
		Assert.Equal(new Vector3(0f, -50f, 0f), r1.localPosition);
		r4.gameObject.SetActive(true);
		grid.repositionNow = true;
		Engine.Frame();
		Assert.Equal(new Vector3(0f, 0f, 0f), r4.localPosition);
		Assert.Equal(new Vector3(100f, 0f, 0f), r3.localPosition);
		Assert.Equal(new Vector3(100f, -50f, 0f), r1.localPosition);

		// Table: cells sized by each child's widget bounds (scale) plus padding, columns as wide as their widest.
		GameObject t = new GameObject("Table");
		UITable table = t.AddComponent<UITable>();
		table.columns = 2;
		table.padding = new Vector2(2f, 3f);
		table.sorted = true;
		Transform c = Child(t, "C").transform, a = Child(t, "A").transform, b = Child(t, "B").transform;
		a.gameObject.AddComponent<UISprite>();
		b.gameObject.AddComponent<UISprite>();
		c.gameObject.AddComponent<UISprite>();
		a.localScale = new Vector3(40f, 20f, 1f);
		b.localScale = new Vector3(10f, 30f, 1f);
		c.localScale = new Vector3(20f, 10f, 1f);
		table.repositionNow = true;
		Engine.Frame();
		Assert.Equal(new Vector3(22f, -13f, 0f), a.localPosition);
		Assert.Equal(new Vector3(51f, -18f, 0f), b.localPosition);
		Assert.Equal(new Vector3(12f, -44f, 0f), c.localPosition);
	}
}
