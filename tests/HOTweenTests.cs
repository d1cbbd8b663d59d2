using System;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

public class HOTweenTests : GameTest {
	public class Target : MonoBehaviour {
		public float value;
		Color tint = Color.black;
		public Color Tint { get { return tint; } set { tint = value; } }
		public string text = "";
	}

	// J60: the pop-up slides in after its delay, and Done is ignored until the slide's OnComplete.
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

	[Fact]
	public void TweensKeepTheirEaseDelayLoopsAndTargets() {
		Target a = new GameObject("A").AddComponent<Target>();
		int completed = 0;
		HOTween.To(a, 1f, new TweenParms().Prop("value", 2).Ease(EaseType.EaseInOutExpo).Delay(1f).OnComplete(() => completed++));
		HOTween.To(a, 1f, new TweenParms().Prop("Tint", Color.white).Ease(EaseType.EaseOutExpo));
		Engine.Frame(0.5f);
		Assert.Equal(0f, a.value);
		Assert.Equal(0.96875f, a.Tint.r, 4);
		Engine.Frames(2, 0.5f);
		Assert.Equal(1f, a.value, 4);
		Engine.Frames(2, 0.5f);
		Assert.Equal(2f, a.value);
		Assert.Equal(1, completed);

		// Yoyo loops at double speed go there and back; a sequence starts paused until played.
		Sequence yoyo = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
		yoyo.Insert(1f, HOTween.To(a, 1f, new TweenParms().Prop("value", 4).Ease(EaseType.Linear)));
		Engine.Frame(0.5f);
		Assert.Equal(2f, a.value);
		yoyo.timeScale = 2f;
		yoyo.Play();
		Engine.Frames(2, 0.5f);
		Assert.Equal(4f, a.value, 4);
		Engine.Frame(0.25f);
		Assert.Equal(3f, a.value, 4);
		Engine.Frames(2, 0.5f);
		Assert.Equal(2f, a.value, 4);

		// A destroyed target is dropped quietly; Kill stops the rest; a lost manager comes back.
		Target b = new GameObject("B").AddComponent<Target>();
		HOTween.To(b, 1f, new TweenParms().Prop("value", 1));
		UnityEngine.Object.Destroy(b.gameObject);
		Engine.Frames(2, 0.5f);
		Assert.Equal(1, HOTween.Kill());
		UnityEngine.Object.Destroy(((HOTween)UnityEngine.Object.FindObjectOfType(typeof(HOTween))).gameObject);
		Engine.Frame(0.5f);
		HOTween.To(a, 1f, new TweenParms().Prop("value", 0).Ease(EaseType.Linear));
		Engine.Frames(3, 0.5f);
		Assert.Equal(0f, a.value);
		Assert.Throws<NotSupportedException>(() => HOTween.To(a, 1f, new TweenParms().Prop("text", "x")));
		Assert.Empty(Engine.Errors);
	}
}
