using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests : GameTest {
	// A race car crossing the start line: entering it before a lap only resets the clock, leaving it starts the
	// clock, and coming back ends the lap (out 1 m at 0.1 s, turned at 10 m, back at 1 m: a lap of about 1.8 s).
	[Fact]
	public void CarCrossingTheStartLineTimesALap() {
		GameObject manager = Inactive("_RaceMgr");
		RaceMgr race = manager.AddComponent<RaceMgr>();
		race.timeLable = new GameObject("Time").AddComponent<UILabel>();
		race.timeBestLable = new GameObject("Best").AddComponent<UILabel>();
		manager.SetActive(true);
		GameObject line = new GameObject("StartLine");
		line.AddComponent<BoxCollider>().isTrigger = true;
		line.AddComponent<RaceStart>()._RaceMgr = race;
		GameObject car = new GameObject("Car");
		car.AddComponent<BoxCollider>();
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(0f, 0f, 10f);

		Engine.Run(1f, 0.02f);
		Assert.Equal(100000000000f, race.timeBest);
		Assert.NotEqual("", race.timeLable.text);
		body.velocity = -body.velocity;
		Engine.Run(1f, 0.02f);

		Assert.InRange(race.timeBest, 1.75f, 1.85f);
		Assert.StartsWith("00:01:", race.timeBestLable.text);
		Assert.True(car.transform.position.z < 0.5f);
		Assert.Empty(Engine.Errors);
	}

	// A ball rolling into a wall (layer 15) is pushed back by its own collision handler, away from the contact.
	[Fact]
	public void BallHittingAWallIsPingedBack() {
		GameObject wall = new GameObject("Wall");
		wall.layer = 15;
		wall.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 4f);
		wall.transform.position = new Vector3(2f, 0f, 0f);
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<SphereCollider>();
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(5f, 0f, 0f);
		ball.AddComponent<BallPing>();

		Engine.Run(0.5f, 0.02f);

		Assert.True(body.velocity.x < 0f);
		Assert.True(ball.transform.position.x < 1f);
		Assert.Empty(Engine.Errors);
	}

	// The screenshot uploader posts a PNG of the screen as a form file to its address, here a server on this
	// machine that the HTTP proxy setting points the placeholder host at.
	[Fact]
	public void ScreenshotIsPostedAsAPngForm() {
		string result = null;
		string request = null;
		Debug.Listener = (type, line) => { if (line.StartsWith("Finished")) result = line; };
		using (Server server = new Server(new Dictionary<string, string> { { "/screenshot.php", "OK" } })) {
			Screen.width = 64;
			Screen.height = 32;
			new GameObject("Uploader").AddComponent<ScreenUploader>().uploadNow = true;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			while (result == null && clock.ElapsedMilliseconds < 10000) {
				Engine.Frame();
			}
			Assert.True(server.requests.TryDequeue(out request));
		}

		Assert.Equal("Finished Uploading Screenshot", result);
		Assert.StartsWith("POST http://screenshots.example/screenshot.php ", request);
		Assert.Contains("name=action\r\n\r\nUpload Image", request.Replace("\"", ""));
		int png = request.IndexOf("\u0089PNG\r\n\u001a\n", StringComparison.Ordinal);
		Assert.True(png > 0);
		Assert.Equal("\0\0\0@\0\0\0 ", request.Substring(png + 16, 8));
		Assert.Empty(Engine.Errors);
	}
}
