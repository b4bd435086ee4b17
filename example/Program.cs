using System;
using UnityEngine;
using ZPStudio;

/// <summary>
/// The start: boots the game, picks mission 1 as the mission select would, loads its level, then runs
/// frames and presses the HUD's run, jump and throw buttons and Escape, printing what results.
/// </summary>
public static class Program
{
	const float Frame = 0.02f;

	public static void Main()
	{
		Console.WriteLine("== boot ==");
		ExampleScene.Boot();
		TmpRecordMgr record = TSingleton<TmpRecordMgr>.Instance;
		record.Reset(1);
		// The weapon the player takes into the level gives the nuts to throw.
		TSingleton<ItemManager>.Instance.GetItemByTag(ItemManager.TAG_Weapon, 0).AddCount(5);
		Application.LoadLevelAsync(ConfigManager.Instance.GetLevelConfig(record.CurrentMission).scname);
		EngineLoop.Run(1, Frame);
		State("level started");

		Console.WriteLine("== run right ==");
		PlayPanel.self.OnRightButtonPress();
		EngineLoop.Run(0.5f, Frame);
		PlayPanel.self.OnControlButtonRelease();
		State("after running");

		Console.WriteLine("== jump ==");
		PlayPanel.self.OnJump();
		EngineLoop.Run(0.3f, Frame);
		State("in the air");
		EngineLoop.Run(1, Frame);

		Console.WriteLine("== throw ==");
		PlayPanel.self.OnThrow();
		EngineLoop.Run(0.5f, Frame);
		PlayPanel.self.OnThrow();
		EngineLoop.Run(1.5f, Frame);
		State("after two throws");

		Console.WriteLine("== wait for the monster ==");
		EngineLoop.Run(3, Frame);
		State("later");

		Console.WriteLine("== Escape ==");
		Input.Press(KeyCode.Escape);
		EngineLoop.Run(0.1f, Frame);
		Console.WriteLine("paused: timeScale " + Time.timeScale + ", pause panel shown " + UIManager.instance.GetPanel("game_PAUSE").activeSelf);
		Input.Press(KeyCode.Escape);
		EngineLoop.Run(0.1f, Frame);
		Console.WriteLine("resumed: timeScale " + Time.timeScale + ", HUD shown " + UIManager.instance.GetPanel("game_running").activeSelf);
	}

	static void State(string when)
	{
		PlayerControl player = PlayerControl.self;
		Monster monster = UnityEngine.Object.FindObjectOfType<Monster>();
		Console.WriteLine("-- " + when + ": player at " + player.transform.position + (player.isGrounded ? " on the ground" : " in the air")
			+ ", hearts " + player.UIHP + ", coins label '" + PlayPanel.self.coinLabel.text + "', nuts label '" + PlayPanel.self.nutCountLabel.text
			+ "', score " + TSingleton<TmpRecordMgr>.Instance.playerStat.Score + ", enemies " + TSingleton<TmpRecordMgr>.Instance.playerStat.Enemy
			+ ", monster " + (monster ? "at " + monster.transform.position : "gone") + ", camera at " + Camera.main.transform.position);
	}
}
