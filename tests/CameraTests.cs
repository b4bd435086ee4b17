/*
 * Exercises CameraControl through a started level: each test moves the player, advances the engine
 * by single Frames or longer Runs, and asserts the camera's position, projection blend, HUD panel
 * or effect state. Start starts the level and caches the camera, its transform and the player's
 * transform; Step places the player in world space and runs one frame.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	CameraControl cam;
	Transform tr, pl;

	/// <summary>
	/// Every test calls this itself before anything else, so the cached camera and transforms
	/// belong to the level that test has just started.
	/// </summary>
	void Start()
	{
		StartLevel();
		cam = CameraControl.self;
		tr = cam.transform;
		pl = PlayerControl.self.transform;
	}

	static bool Hud => UIManager.instance.GetPanel("game_running").activeSelf;

	void Step(float x, float y)
	{
		pl.position = new Vector3(x, y, 0);
		EngineLoop.Step(Frame);
	}

	[Fact]
	public void ComesBackToPlayerThenFollowsOutsideDeadZones()
	{
		Start();
		GameObject talk = UIManager.instance.GetPanel("BossTalk");
		talk.SetActive(true);
		UIManager.instance.HidePanel("game_running", false);
		tr.position = new Vector3(-10, 2, -15);
		cam.backToPlayer = true;
		EngineLoop.Step(Frame);
		// From x -10 the camera reaches only -9.6 after one frame, so the return to the player is
		// spread over frames; after the one-second Run, backToPlayer must be cleared.
		Assert.Equal(-9.6f, tr.position.x, 3);
		Run(1);
		Assert.False(cam.backToPlayer);
		Assert.False(Hud);
		Assert.True(Logged("boss talk exist"));
		talk.SetActive(false);
		cam.backToPlayer = true;
		EngineLoop.Step(Frame);
		Assert.True(Hud);

		// With the player at 0.8 the camera stays at x 0, but with the player at 3 it moves to 2,
		// so the asserts expect a trailing gap of 1 once the player leaves the dead zone.
		Step(0.8f, 0);
		Assert.Equal(0, tr.position.x, 3);
		Step(3, 0);
		Assert.Equal(2, tr.position.x, 3);
		Step(3, 6);
		Assert.InRange(pl.position.y - tr.position.y, 1.8f, 2);
		cam.OnGround(100);
		EngineLoop.Step(Frame);
		Assert.True(tr.position.y > pl.position.y + 5);
	}

	[Fact]
	public void FlightWeightlessAndOtherTargets()
	{
		Start();
		PlayerControl.self.isWeightlessnessBounce = true;
		Step(0, 6);
		Assert.Equal(pl.position.y + 3, tr.position.y, 3);
		PlayerControl.self.flight.flightEnable = true;
		Vector3 from = tr.position;
		Step(10, 6);
		Assert.Equal(from.x + 1, tr.position.x, 2);

		GameObject other = new GameObject("Other");
		other.transform.position = new Vector3(40, 0, 0);
		cam.ChangeTarget(other);
		EngineLoop.Step(Frame);
		Assert.Equal(40, tr.position.x, 3);
		cam.SetTarget(PlayerControl.self.gameObject);
		// SetTarget must snap to the target plus adjustments at once, with no frame step, whereas
		// ChangeTarget above needed a frame before reaching x 40.
		Assert.Equal(pl.position + cam.adjustments, tr.position);
	}

	[Fact]
	public void HoldsWhenDeadCompleteOrEntering()
	{
		Start();
		foreach (eGameState s in new[] { eGameState.dead, eGameState.mission_complete })
		{
			GameState.state = s;
			Step(5, 0);
			Assert.Equal(0, tr.position.x, 3);
		}
		GameState.state = eGameState.running;
		cam.doFollow = false;
		Step(5, 0);
		Assert.Equal(0, tr.position.x, 3);
		cam.OnEntranceFinished();
		Step(5, 0);
		Assert.Equal(4, tr.position.x, 3);
	}

	[Fact]
	public void BlendsProjectionOneWayThenBack()
	{
		Start();
		Camera c = Camera.main;
		cam.ProjectionChangeTime = 0.1f;
		cam.startMoveSize = 60;
		cam.endMoveSize = 30;
		cam.finalSize = 5;
		cam.ChangeProjection = true;
		EngineLoop.Step(Frame);
		Assert.False(c.orthographic);
		Assert.Equal(54, c.fieldOfView, 3);
		// Row 3 w of a projection matrix is 1 for a pure orthographic one and 0 for a perspective
		// one, so 0.2 and later 0.8 mark a matrix partway through the blend.
		Assert.Equal(0.2f, c.projectionMatrix.GetRow(3).w, 3);
		cam.ChangeProjection = true;
		Run(0.2f);
		Assert.True(c.orthographic);
		Assert.Equal(1, c.projectionMatrix.GetRow(3).w);
		Assert.False(cam.ChangeProjection);

		cam.startMoveSize = 5;
		cam.endMoveSize = 10;
		cam.finalSize = 40;
		cam.ChangeProjection = true;
		EngineLoop.Step(Frame);
		Assert.True(c.orthographic);
		Assert.Equal(6, c.orthographicSize, 3);
		Assert.Equal(40, c.fieldOfView);
		Assert.Equal(0.8f, c.projectionMatrix.GetRow(3).w, 3);
		Run(0.2f);
		Assert.False(c.orthographic);
		Assert.Equal(0, c.projectionMatrix.GetRow(3).w);
		cam.ProjectionChangeTime = 0;
		cam.ChangeProjection = true;
		Run(2 * Frame);
		Assert.True(c.orthographic);
	}

	[Fact]
	public void MirrorAndWinCameras()
	{
		Start();
		Camera c = Camera.main;
		float m = c.projectionMatrix.GetRow(0).x;
		c.gameObject.AddComponent<MirrCamera>();
		EngineLoop.Step(Frame);
		// A negated row 0 x flips the projection horizontally, which is what the added MirrCamera
		// must do within one frame.
		Assert.Equal(-m, c.projectionMatrix.GetRow(0).x);

		WinCamera win = ExampleScene.Add<WinCamera>("Win", null, false);
		win.vignet = cam.vignet;
		win.bloom = cam.bloom;
		cam.vignet.enabled = cam.bloom.enabled = true;
		win.gameObject.SetActive(true);
		Assert.False(c.enabled);
		Assert.False(cam.vignet.enabled || cam.bloom.enabled);
	}
}
