/*
 * Exercises the in-level UI with xUnit facts. Each fact calls Start, which loads a level,
 * deactivates its Monster and caches the play and pause panels. The fact then drives buttons,
 * simulated Escape presses and engine steps, and checks which panels are active and the value of
 * Time.timeScale. Paused is the shared check: being paused means timeScale is 0, the pause panel
 * is on and the running panel is off. The later facts cover restart, leaving the level, game over
 * and completion, the tutorial marker, and objects kept across scene loads.
 */
using UnityEngine;
using Xunit;
using ZPStudio;

public class PanelTests : GameTest
{
	PlayPanel p;
	PausePanel pause;

	void Start()
	{
		StartLevel();
		// FindObjectOfType returns null if no active Monster is present, and the .gameObject
		// access then throws before any fact begins.
		Object.FindObjectOfType<Monster>().gameObject.SetActive(false);
		p = PlayPanel.self;
		pause = Panel("game_PAUSE").GetComponent<PausePanel>();
	}

	static GameObject Panel(string name) => UIManager.instance.GetPanel(name);

	static void Escape()
	{
		Input.Press(KeyCode.Escape);
		// One Frame step after the press gives the scene's update a chance to see the key before
		// the caller checks panels.
		EngineLoop.Step(Frame);
	}

	void Paused(bool paused)
	{
		Assert.Equal(paused ? 0 : 1, Time.timeScale);
		Assert.Equal(paused, Panel("game_PAUSE").activeSelf);
		Assert.Equal(!paused, Panel("game_running").activeSelf);
	}

	[Fact]
	public void PausesAndResumesByButtonOrEscape()
	{
		Start();
		// Running past five seconds first matters, because the next fact shows OnPause is refused
		// right after Start.
		Run(5.1f);
		p.OnPause();
		Paused(true);
		// Escape toggles in both directions: from paused it resumes, and from running it pauses
		// again.
		Escape();
		Paused(false);
		Escape();
		Paused(true);
		p.OnResume();
		Paused(false);
	}

	[Fact]
	public void PauseRefusedEarlyDeadOrOverPanelOrDemo()
	{
		Start();
		p.OnPause();
		Paused(false);
		Run(5.1f);
		// Each refusal reason is set alone and then cleared: the dead state, then the die-over
		// panel, then the demo panel.
		GameState.state = eGameState.dead;
		p.OnPause();
		Paused(false);
		GameState.state = eGameState.running;
		Panel("DieOverPanel").SetActive(true);
		Escape();
		Paused(false);
		Panel("DieOverPanel").SetActive(false);
		PlayUIManager.self.demoPanel1.SetActive(true);
		Escape();
		Paused(false);
	}

	[Fact]
	public void RestartReloadsTheMission()
	{
		Start();
		PlayerControl.self.OnHurt(1, false);
		Run(5.1f);
		Assert.False(p.bloods[2].activeSelf);
		p.OnPause();
		PlayerControl old = PlayerControl.self;
		PlayerStat stat = TSingleton<TmpRecordMgr>.Instance.playerStat;
		stat.NutCount = 3;
		pause.OnRestart();
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.gameObject.activeSelf);
		// Unity's bool conversion of the destroyed old player is false, while self now refers to a
		// new live instance.
		Assert.False(old);
		Assert.True(PlayerControl.self);
		Assert.Equal(0, stat.NutCount);
		Assert.Equal(Time.time, stat.gameTime);
		Assert.True(Panel("Panel_LOADING").activeSelf);
		// The loading panel clears after one Frame step and the start panel shows; 0.1 seconds
		// later the running panel returns, and so does the third blood icon the hurt had hidden.
		EngineLoop.Step(Frame);
		Assert.False(Panel("Panel_LOADING").activeSelf);
		Assert.True(Panel("game_START").activeSelf);
		Run(0.1f);
		Assert.True(Panel("game_running").activeSelf);
		Assert.True(p.bloods[2].activeSelf);
	}

	[Fact]
	public void StoreAndBackToMainLeaveTheLevel()
	{
		Start();
		// timeScale is forced to 0 before each exit to show that both Store and BackToMain restore
		// it to 1.
		Time.timeScale = 0;
		pause.OnStore();
		Assert.Equal(1, Time.timeScale);
		Assert.False(PlayerControl.self);
		EngineLoop.Step(Frame);
		Assert.True(Panel("Panel_MISSION_New").activeSelf);
		Time.timeScale = 0;
		pause.OnBackToMain();
		Assert.Equal(1, Time.timeScale);
		EngineLoop.Step(Frame);
		Assert.True(Panel("Role_Panel").activeSelf);
	}

	[Fact]
	public void GameOverFirstTimeAndComplete()
	{
		Start();
		p.GameOver();
		Assert.False(Panel("game_running").activeSelf);
		Assert.True(Panel("DieOver3Panel").activeSelf);
		Assert.False(Panel("DieOverPanel").activeSelf);
		p.GameComplete();
		Assert.True(Panel("game_COMPLETE").activeSelf);
	}

	[Fact]
	public void GameOverWithRoleAboveLevelTwo()
	{
		Start();
		// Raising role 1 above level two switches game over from DieOver3Panel to DieOverPanel.
		GameRecordUtil.AddRoleLevel(1, 3);
		p.GameOver();
		Assert.True(Panel("DieOverPanel").activeSelf);
		Assert.False(Panel("DieOver3Panel").activeSelf);
	}

	[Fact]
	public void PlayUiDelaysCompleteAddsPanelsAndShowsHud()
	{
		Start();
		PlayUIManager ui = PlayUIManager.self;
		ui.ShowCompletePanel();
		// The 2.9 and 0.2 second runs bracket the completion delay: the panel is hidden at 2.9
		// seconds and shown by 3.1.
		Run(2.9f);
		Assert.False(ui.gameCompletePanel.activeSelf);
		Run(0.2f);
		Assert.True(ui.gameCompletePanel.activeSelf);
		GameObject added = ui.AddPanel(ExampleScene.Make("Extra", null, false));
		Assert.True(added.activeSelf);
		Assert.Equal(ui.transform, added.transform.parent);
		ui.playPanel.SetActive(false);
		ui.OnInitOver();
		Assert.True(ui.playPanel.activeSelf);
	}

	[Fact]
	public void TutorialMarkerFollowsAndPausesUntilRestart()
	{
		Start();
		TutorialItem item = Panel("TutorialMarker").GetComponent<TutorialItem>();
		Transform target = ExampleScene.Make("Target").transform;
		// The zone is made inactive so its item, target and trigger collider are set before it
		// wakes.
		TutorialTrigger zone = ExampleScene.Add<TutorialTrigger>("Zone", null, false);
		zone.item = item;
		zone.target = target;
		zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		zone.transform.position = new Vector3(3, 1, 0);
		zone.gameObject.SetActive(true);
		p.OnRightButtonPress();
		Run(0.5f);
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Vector3 c = Camera.main.transform.position;
		// With the target at the camera's x and y, the marker is expected at (0, -1000); moving
		// the target one unit right must give a positive x.
		target.position = new Vector3(c.x, c.y, 0);
		EngineLoop.Step(Frame);
		Assert.Equal(0, item.transform.position.x, 3);
		Assert.Equal(-1000, item.transform.position.y, 3);
		target.position += Vector3.right;
		EngineLoop.Step(Frame);
		Assert.True(item.transform.position.x > 0);
		pause.OnRestart();
		Assert.False(item.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void KeptObjectsSurviveSceneLoads()
	{
		StartLevel();
		GameObject kept = ExampleScene.Make("Kept", null, false);
		ExampleScene.Make("Child", kept);
		kept.AddComponent<DonDestroyOnLoad>();
		kept.SetActive(true);
		GameObject plain = ExampleScene.Make("Plain");
		GameObject level = GameObject.Find("Level");
		// After the load, the kept object and its child survive, the plain object and the old
		// Level are gone, and a new Level with its managers exists.
		Application.LoadLevelAsync("game01");
		Assert.True(kept && kept.transform.GetChild(0).gameObject);
		Assert.False(plain || level);
		Assert.True(GameObject.Find("Level") && UIManager.instance && ConfigManager.Instance);
	}
}
