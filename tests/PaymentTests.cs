/*
 * Checks purchases made through the payment singleton. StartPayment freezes time, and Answer then
 * delivers the result. The tests check diamonds, role level, panels, logs and spend totals. Other
 * facts cover a charge refused on Android, a second purchase started while one is pending, the
 * daily and total spend limits, and which SDK calls reach the native layer on each platform.
 */
using System;
using UnityEngine;
using Xunit;
using ZPStudio;

public class PaymentTests : GameTest
{
	static PaymentManager Pay => TSingleton<PaymentManager>.Instance;

	/// <summary>The Java side's UnitySendMessage to the JavaInterface object.</summary>
	static void Answer(string result) => GameObject.Find("GameBoot").SendMessage("handleResult", result);

	static int Diamonds => GameRecordUtil.GetCurrency(UICurrencyType.Diamond);

	[Fact]
	public void PaidPurchaseGrantsDiamondsUnlocksRoleAndLogs()
	{
		ExampleScene.Boot();
		UIManager ui = UIManager.instance;
		PublicMenuPanel menu = ui.ShowPanel("PublicMenuPanel").GetComponent<PublicMenuPanel>();
		RoleRelatePanel role = ui.ShowPanel("Role_Panel").GetComponent<RoleRelatePanel>();
		// These values set up a pending role purchase costing 100, which the paid answer is
		// expected to complete: role 1 reaches level 1, the buy button hides and the level-up
		// button shows.
		role.winNeedCost = true;
		role.buycost = 100;
		PlayerPrefs.SetInt("RoleID", 1);
		object got = null;
		bool done = false;
		// The callback stores data when ok is true and id otherwise, so got equal to "shop" proves
		// success.
		Pay.StartPayment(ChargeID.Diamond_120, (id, ok, data) => got = ok ? data : id, "shop", () => done = true);
		Assert.Equal(0, Time.timeScale);

		Answer("1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(done);
		Assert.Equal("shop", got);
		// The 120 granted diamonds minus the role's cost of 100 leaves 20, matching the cost log
		// below.
		Assert.Equal(20, Diamonds);
		Assert.Equal(1, GameRecordUtil.GetRoleLevel(1));
		Assert.False(role.winNeedCost);
		Assert.False(role.payPoint.BuyRole.gameObject.activeSelf);
		Assert.True(role.payPoint.LevelAdd.gameObject.activeSelf);
		Assert.Equal("20", menu.goodsShow.Diamond.text);
		Assert.True(Logged("PaymentLog{\"chargeId\":\"2\",\"items\":\"2_20,3_1\"}"));
		Assert.True(Logged("CurrencyCostLog{\"currency\":\"2\",\"cost\":\"100\",\"item\":\"3\","));
		Assert.Equal(12, PayStatistics.Instance.TotalPrice);
		Assert.Equal(12, PayStatistics.Instance.DailyPay);
	}

	[Fact]
	public void UnpaidOrOverlappingPurchaseGrantsNothing()
	{
		// On Android the charge is logged as not paid, time is not frozen, and nothing is granted
		// or counted.
		Application.platform = RuntimePlatform.Android;
		ExampleScene.Boot();
		Pay.StartPayment(ChargeID.Diamond_50);
		Assert.True(Logged("PaymentJoy.doCharge(1): not paid"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Diamonds);
		Assert.Equal(0, PayStatistics.Instance.TotalPrice);

		Application.platform = RuntimePlatform.LinuxPlayer;
		// The second StartPayment, made while the first awaits its answer, is expected to be
		// ignored: one answer grants the 120 diamonds and no coins.
		Pay.StartPayment(ChargeID.Diamond_120);
		Pay.StartPayment(ChargeID.Coins_20000);
		Answer("1");
		Assert.Equal(120, Diamonds);
		Assert.Equal(0, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
	}

	[Fact]
	public void SpendTotalsResetDailyAndReachTheLimit()
	{
		ExampleScene.Boot();
		PayStatistics stats = PayStatistics.Instance;
		// Day % 28 + 1 never equals today's day, so the stored daily total is stale. The next
		// saveCost replaces 40 with the 6 from Diamond_50, and Coins_20000 then adds 10, giving
		// 16.
		PlayerPrefs.SetInt("DailyPay_Total", DateTime.Now.Day % 28 + 1);
		stats.DailyPay = 40;
		// Starting 6 below limitPrice, Diamond_50 reaches the limit. The total ends at limitPrice
		// + 10 because ChargeID.None adds nothing but an error log.
		stats.TotalPrice = PayConfig.limitPrice - 6;
		Assert.False(stats.checkLimit());
		stats.saveCost(ChargeID.Diamond_50);
		Assert.Equal(6, stats.DailyPay);
		Assert.True(stats.checkLimit());
		stats.saveCost(ChargeID.Coins_20000);
		Assert.Equal(16, stats.DailyPay);
		stats.saveCost(ChargeID.None);
		Assert.True(Logged("Get Charge Config error. chargeId = {0}+_+0"));
		Assert.Equal(PayConfig.limitPrice + 10, stats.TotalPrice);
	}

	[Fact]
	public void SdkCallsReachJavaOnlyOnAndroid()
	{
		PaymentSDK sdk = PaymentSDK.getInstance();
		string[] calls = { "pause", "exitGame", "startMoreGame", "interstitialAd" };
		void CallAll()
		{
			sdk.onPause();
			sdk.exitGame();
			sdk.startMoreGame();
			sdk.interstitialAd();
		}
		Application.platform = RuntimePlatform.Android;
		UnityActivity.Instance.InitSDK();
		CallAll();
		Assert.All(calls, c => Assert.True(Logged("PaymentJoy." + c)));
		Assert.Equal(2, sdk.getResult(ChargeID.Diamond_50));
		Assert.True(sdk.isHaveInternet && sdk.isMusic());
		Assert.False(sdk.IsDianXin() || sdk.IsYiDong() || sdk.haveMoreGame() || sdk.IsSpecialUser());
		Assert.Equal(1, sdk.getVersionCode());
		Assert.Equal(1, sdk.openInternet());

		Debug.lines.Clear();
		// Off Android no call is logged, getResult answers 1 instead of 2, and the help and about
		// strings are empty.
		Application.platform = RuntimePlatform.LinuxPlayer;
		CallAll();
		Assert.Empty(Debug.lines);
		Assert.Equal(1, sdk.getResult(ChargeID.Diamond_50));
		Assert.Equal(string.Empty, sdk.getHelpStr() + sdk.getAboutStr());
	}
}
