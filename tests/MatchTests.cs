/*
 * Checks that a ball driven into each goal scores for the right team. It registers a ball prefab,
 * builds only the HUD parts a goal touches, and makes a disabled match manager with its power-up
 * managers beside two goals. After one frame it sets play on by hand, pushes the ball each way,
 * and checks the scores, the state and the stats.
 */
using UnityEngine;
using Xunit;

public class MatchTests : GameTest {
	/// <summary>
	/// Each call makes a new object, so every sprite field gets its own sprite.
	/// </summary>
	static UISprite Sprite() {
		return new GameObject("Sprite").AddComponent<UISprite>();
	}

	[Fact]
	public void BallEnteringAGoalScoresForTheTeamAttackingIt() {
		MatchSettings.ResetSetting();
		GameObject ballPrefab = Engine.Prefab("Ball");
		ballPrefab.layer = 9;
		ballPrefab.AddComponent<SphereCollider>();
		ballPrefab.AddComponent<Rigidbody>().useGravity = false;
		ballPrefab.AddComponent<ballScript>();
		Resources.Register("Balls/Ball", ballPrefab);

		// The parts of the match HUD that a goal reaches.
		MatchGUIMgr gui = Inactive("GameGUI").AddComponent<MatchGUIMgr>();
		gui._H2HScoreBoard = gui.gameObject.AddComponent<H2HScoreBoard>();
		gui._GoalText = gui.gameObject.AddComponent<GoalText>();
		gui.ScreenCover = Sprite();
		// The GUI object stays inactive, so the static instance is set directly.
		MatchGUIMgr.instance = gui;
		BoostGauge gauge = new GameObject("BoostGauge").AddComponent<BoostGauge>();
		gauge.RingSprite = Sprite();
		gauge.glowSprite = Sprite();
		GameObject timerGO = Inactive("BallTimer");
		BallTimer timer = timerGO.AddComponent<BallTimer>();
		timer.RingSprite = Sprite();
		timer.glowSprite = Sprite();
		timer._light = timerGO.AddComponent<Light>();
		timerGO.SetActive(true);
		GameObject input = Inactive("InputMgr");
		input.AddComponent<InputMgr>().enabled = false;
		input.SetActive(true);

		// The match manager loads the match ball; play is on.
		GameObject powerUps = Inactive("PowerUps");
		GameObject m = Inactive("MatchMgr");
		MatchMgr match = m.AddComponent<MatchMgr>();
		// With the manager disabled its per-frame update does not run, so the test sets the state
		// itself.
		match.enabled = false;
		match.balls = new string[] { "Ball" };
		match._GoldenBallMgr = powerUps.AddComponent<GoldenBallMgr>();
		match._TwoXBallMgr = powerUps.AddComponent<TwoXBallMgr>();
		match._PickUpMgr = powerUps.AddComponent<PickUpMgr>();
		m.SetActive(true);
		Goal("goal1", -20f);
		Goal("goal2", 20f);
		// One frame lets the manager load the ball before its velocity is set.
		Engine.Frame();
		match._state = MatchMgr.GameStateID.inPlay;

		// Goal 2 is the one team 1 attacks.
		match.ball.rigidbody.velocity = new Vector3(60f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.Equal(0, match.matchScoreTeam2);
		Assert.Equal(MatchMgr.GameStateID.goalScored, match._state);

		// Goal 1, team 1's own goal, scores for team 2.
		match._state = MatchMgr.GameStateID.inPlay;
		match.ball.position = Vector3.zero;
		match.ball.rigidbody.velocity = new Vector3(-60f, 0f, 0f);
		Engine.Run(1f);
		Assert.Equal(1, match.matchScoreTeam1);
		Assert.Equal(1, match.matchScoreTeam2);
		// The stats count from team 1's side: one goal scored, one against.
		Assert.Equal(1, StatsTracker.GoalsScored);
		Assert.Equal(1, StatsTracker.GoalsAgainst);
		Assert.Empty(Engine.Errors);
	}
}
