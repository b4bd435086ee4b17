/*
 * Drives the play-screen HUD through its button and display methods on mission 1. It covers
 * running, jumping, flight, throwing, counters, hearts and stars, armor and magnet timers, and the
 * magnet buy dialog. Start boots and loads the level, then caches the panel, the player control
 * and the player stat, so each test calls it first. Assertions read label text and colour, tween
 * and object activity, counts and timeScale after stepping the loop.
 */
using UnityEngine;
using Xunit;
using ZPStudio;

public class HudTests : GameTest
{
	PlayPanel p;
	PlayerControl pc;
	PlayerStat stat;

	void Start()
	{
		StartLevel();
		p = PlayPanel.self;
		pc = PlayerControl.self;
		stat = TSingleton<TmpRecordMgr>.Instance.playerStat;
	}

	static int Count(UICurrencyType t) => GameRecordUtil.GetCurrency(t);

	[Fact]
	public void RunsJumpsAndThrowsFromButtons()
	{
		Start();
		Transform t = pc.transform;
		// Holding left for 0.25 s carries the player past x -1.9. After release and a jump, x
		// stays fixed through the 1.2 s in the air, so horizontal motion stops on release.
		p.OnLeftButtonPress();
		Run(0.25f);
		float x = t.position.x;
		Assert.True(x < -1.9f);
		p.OnControlButtonRelease();
		p.OnJump();
		Run(0.2f);
		Assert.True(t.position.y > 2);
		Run(1);
		Assert.Equal(x, t.position.x);
		Assert.True(pc.isGrounded);
		p.OnRightButtonPress();
		Run(0.1f);
		p.OnControlButtonRelease();
		// With 2 nuts, a throw spends one. The nut then hits the level monster, which plays its
		// hurt clip.
		stat.NutCount = 2;
		p.OnThrow();
		Assert.Equal(1, stat.NutCount);
		Monster m = Object.FindObjectOfType<Monster>();
		Assert.Equal(m.hurtClip, m.GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void InFlightJumpPressesFlightAndThrowIsRefused()
	{
		Start();
		// With flight enabled, the jump button presses flight instead of queueing a jump and shows
		// GuideHand. Throwing is refused, so the nut count stays 2.
		pc.flight.flightEnable = true;
		stat.NutCount = 2;
		p.OnJump();
		Assert.True(pc.flight.isFlightPressed);
		Assert.Equal(0, pc.wantedJumpTime);
		Assert.True(UIManager.instance.GetPanel("GuideHand").activeSelf);
		p.OnThrow();
		Assert.Equal(2, stat.NutCount);
		p.OnJumpRelese();
		Assert.False(pc.flight.isFlightPressed);
	}

	[Fact]
	public void ShowsCountsHeartsStarsAndFlashes()
	{
		Start();
		Run(1);
		TweenScale coin = p.coinSprite.GetComponent<TweenScale>();
		Assert.False(coin.enabled);
		GameRecordUtil.AddCurrency(UICurrencyType.Coin, 7);
		// Labels follow currency and stat without a frame step. Setting isCoinUp enables the coin
		// tween, and a negative nut count shows an empty label.
		p.isCoinUp = true;
		stat.NutCount = 5;
		Assert.Equal("X 7", p.coinLabel.text);
		Assert.Equal("5", p.nutCountLabel.text);
		Assert.True(coin.enabled);
		stat.NutCount = -999;
		Assert.Equal("", p.nutCountLabel.text);

		TSingleton<TmpRecordMgr>.Instance.Star = 2;
		// Star 2 leaves the third star hidden. The hurt flashes heart index 2 and hides it once
		// the flash ends, and the hurt effect clone is gone within 1.6 s.
		pc.OnHurt(1, false);
		EngineLoop.Step(Frame);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(p.stars, s => s.activeSelf));
		Assert.True(p.bloods[2].GetComponent<TweenScale>().enabled);
		Run(0.5f);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(p.bloods, s => s.activeSelf));
		Assert.True(GameObject.Find("HurtEffect(Clone)"));
		Run(1.1f);
		Assert.False(GameObject.Find("HurtEffect(Clone)"));

		// The coin label turns yellow, white, yellow again, and is white by about 3 s.
		p.flshLabel();
		Assert.Equal(Color.yellow, p.coinLabel.color);
		Run(0.6f);
		Assert.Equal(Color.white, p.coinLabel.color);
		Run(0.5f);
		Assert.Equal(Color.yellow, p.coinLabel.color);
		Run(2);
		Assert.Equal(Color.white, p.coinLabel.color);
	}

	[Fact]
	public void ArmorAndMagnetRunTheirTimers()
	{
		Start();
		// Each activation spends one armor or one magnet and starts a 5 s timer shown as mm:ss.
		// While armor is up, a hurt leaves UIHP at 3.
		DataUtil.SetInt("Armor", 2);
		p.ActiveArmor();
		GameRecordUtil.AddCurrency(UICurrencyType.Tools2_Magnet, 1);
		p.ActiveMagnet();
		EngineLoop.Step(Frame);
		Assert.Equal(1, DataUtil.GetInt("Armor"));
		Assert.Equal(0, Count(UICurrencyType.Tools2_Magnet));
		Assert.Equal("00:05", p.AmourTime.text);
		Assert.Equal("00:05", p.MagentTime.text);
		pc.OnHurt(1, false);
		Assert.Equal(3, pc.UIHP);
		// The label mirrors magnetTime directly, so 12 shows 00:12.
		pc.magnetTime = 12;
		EngineLoop.Step(Frame);
		Assert.Equal("00:12", p.MagentTime.text);
		pc.magnetTime = 1;
		Run(5);
		Assert.False(p.AmourObject.activeSelf);
		Assert.False(p.MagnetCDbutton.activeSelf);
	}

	[Fact]
	public void MagnetWithoutStockOpensTheBuyDialog()
	{
		Start();
		GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 10);
		GameObject panel = UIManager.instance.GetPanel("BuyPanel");
		BuyPanel buy = panel.GetComponent<BuyPanel>();
		// With no magnets in stock, the buy panel opens and pauses time. Closing restores
		// timeScale 1 without buying; buying spends 10 diamonds for 10 magnets and closes the
		// panel.
		p.ActiveMagnet();
		Run(0.2f);
		Assert.True(panel.activeSelf);
		Assert.Equal("Magnet x10: 10 diamonds", buy.label.text);
		Assert.Equal(0, Time.timeScale);
		buy.OnClose();
		Assert.Equal(0, Count(UICurrencyType.Tools2_Magnet));
		Assert.Equal(1, Time.timeScale);
		p.ActiveMagnet();
		Run(0.2f);
		buy.OnBuy();
		Assert.Equal(10, Count(UICurrencyType.Tools2_Magnet));
		Assert.Equal(0, Count(UICurrencyType.Diamond));
		Assert.False(panel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}
}
