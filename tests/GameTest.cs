using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZPStudio;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine world and an empty saved record, and fails if the game threw
/// inside an engine message, as Unity would only have logged it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const float Frame = 0.02f;

	static GameTest()
	{
		// The payment SDK is created once per process; create it on the Java side so that tests can
		// switch the platform to Android.
		Application.platform = RuntimePlatform.Android;
		PaymentSDK.getInstance().PaymentSDKOnCreat();
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	protected GameTest()
	{
		// The payment manager lives for the process: answer a purchase an earlier test left waiting.
		TSingleton<PaymentManager>.Instance.onPaymentResult(PaymentResultCode.PAYMENT_FAILED);
		EngineLoop.Reset();
		GMGSDK.Reset();
		PlayerPrefs.DeleteAll();
	}

	public virtual void Dispose()
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Empty(EngineLoop.errors);
	}

	/// <summary>Boots, picks the mission as the mission select does, and loads its level.</summary>
	protected static void StartLevel(int mission = 1)
	{
		ExampleScene.Boot();
		TSingleton<TmpRecordMgr>.Instance.Reset(mission);
		Application.LoadLevelAsync(ConfigManager.Instance.GetLevelConfig(mission).scname);
		Run(0.1f);
	}

	protected static void Run(float seconds) => EngineLoop.Run(seconds, Frame);

	protected static bool Logged(string text) => Debug.lines.Any(l => l.Contains(text));
}
