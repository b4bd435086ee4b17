/*
 * Starting a level must spawn the player with 3 health, show the running HUD panel and show a zero
 * coin label.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void LevelStartCreatesThePlayerAndShowsTheHud()
	{
		StartLevel();
		Assert.True(PlayerControl.self);
		Assert.Equal(3, PlayerControl.self.UIHP);
		Assert.True(UIManager.instance.GetPanel("game_running").activeSelf);
		Assert.Equal("X 0", PlayPanel.self.coinLabel.text);
	}
}
