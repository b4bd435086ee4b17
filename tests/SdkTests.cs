/*
 * Covers service features through the UI: a video cooldown reported as tips, an ad button that
 * loads a promotion icon from its file and then from a disk cache, and the SDK callback that
 * reports the mission level and shows tips. Each fact reads its results from the tips label, the
 * impression list or the log.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZPStudio;

public class SdkTests : GameTest
{
	static string Tip => UITipsShow.self.label.text;

	[Fact]
	public void VideoTipsCoolDownGuardAndCallbacks()
	{
		ExampleScene.Boot();
		VideoPlayManager.PlayVideo(default);
		Assert.Equal("Play video successfully.", Tip);
		// The immediate second call falls inside the 30-second cooldown, so the failure tip
		// replaces the success tip.
		VideoPlayManager.PlayVideo(default);
		Assert.Equal("Can't watch the video, please try later.", Tip);
		Assert.True(Logged("剩余CD时间：30"));

		int ok = 0, failed = 0;
		// The label is cleared to show that calls with callbacks set no tip. During cooldown the
		// fail callback runs once, the call passing true does not run it again, and after 31
		// seconds the success callback runs.
		UITipsShow.self.label.text = "";
		VideoPlayManager.PlayVideo(default, () => ok++, () => failed++);
		Assert.Equal(1, failed);
		VideoPlayManager.PlayVideo(default, () => ok++, () => failed++, true);
		Assert.Equal(1, failed);
		Run(31);
		VideoPlayManager.PlayVideo(default, () => ok++, () => failed++);
		Assert.Equal(1, ok);
		Assert.Equal("", Tip);
	}

	[Fact]
	public void PromotionIconLoadsFromFileThenDiskCacheElseStaysHidden()
	{
		string icon = Path.Combine(Path.GetTempPath(), "promo_icon.png");
		// The cache entry is named by the icon path's hash and is deleted first, so the first open
		// must read the icon file itself.
		string cache = Application.persistentDataPath + "/ImageCache/" + icon.GetHashCode();
		if (File.Exists(cache)) File.Delete(cache);
		File.WriteAllBytes(icon, new byte[] { 1, 2, 3 });
		int clicked = -1;
		GMGSDK.PutPromotion((int)LTAdPos.Main, new GameShowData { id = 7, icon = icon, title = "Play", clickEvt = p => clicked = p });
		int shown = GMGSDK.Impressions.Count;

		GameObject root = ExampleScene.Make("AdButton", null, false);
		root.AddComponent<LTAdButton>();
		GameObject btn = ExampleScene.Make("Button", root);
		btn.AddComponent<Button>();
		UITexture img = btn.AddComponent<UITexture>();
		Text title = ExampleScene.Add<Text>("Title", btn);
		root.SetActive(true);
		Assert.False(btn.activeSelf);
		// Within 0.2 seconds the button appears with the file's bytes as its texture, and one
		// impression for position Main and id 7 is recorded.
		Run(0.2f);
		Assert.True(btn.activeSelf);
		Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)img.mainTexture).EncodeToPNG());
		Assert.Equal("Play", title.text);
		Assert.Equal(shown + 1, GMGSDK.Impressions.Count);
		Assert.Equal(((int)LTAdPos.Main, 7), GMGSDK.Impressions[shown]);
		btn.GetComponent<Button>().onClick.Invoke();
		Assert.Equal((int)LTAdPos.Main, clicked);

		void Reopen()
		{
			// Destroying TextureTool and toggling the root over a frame makes each reopen start a
			// new load.
			Object.Destroy(GameObject.Find("TextureTool"));
			root.SetActive(false);
			Run(Frame);
			root.SetActive(true);
			Run(0.2f);
		}
		// Without the icon file the cached copy still shows the button. With both gone the button
		// stays hidden, so only one more impression is recorded.
		File.Delete(icon);
		Reopen();
		Assert.True(btn.activeSelf);
		Assert.True(Logged("WWW file Complete"));
		File.Delete(cache);
		Reopen();
		Assert.False(btn.activeSelf);
		Assert.True(Logged("WWW www Error"));
		Assert.Equal(shown + 2, GMGSDK.Impressions.Count);
	}

	[Fact]
	public void SdkCallbackReportsMissionAndShowsTips()
	{
		ExampleScene.Boot();
		// Reset(2) is expected to make GetGameLevel return 2 whichever flag is passed.
		TSingleton<TmpRecordMgr>.Instance.Reset(2);
		SDKCallback sdk = GMGSDK.Callback;
		Assert.Equal(2, sdk.GetGameLevel(true));
		Assert.Equal(2, sdk.GetGameLevel(false));
		sdk.ShowTips("Gift sent");
		Assert.Equal("Gift sent", Tip);
		Assert.True(UITipsShow.self.label.gameObject.activeSelf);
	}
}
