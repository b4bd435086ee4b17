/*
 * Tests saved items and currency, mission unlocking, music and sound volume, a delayed-call
 * worker, asset bundle caching, text encoding, logging, config row parsing and an editor copy
 * menu. Each test runs on a freshly booted example scene or on bare objects. Every test class
 * inherits GameTest, so PlayerPrefs starts empty and the engine loop is reset, and a test fails if
 * game code threw inside an engine message. Time moves only through Run, which steps the simulated
 * loop in fixed 0.02 s frames. Delays and timers are checked by stepping to just before and just
 * after their deadline.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ZPStudio;

public class DataTests : GameTest
{
	/// <summary>
	/// Queues the call on the shared BackgroundWorker instance. The tests below expect it to fire
	/// once its delay has passed in scaled time.
	/// </summary>
	static void Later(float delay, BackgroundWorker.DelayRunMethod call) => BackgroundWorker.Instance.Play(delay, call);

	[Fact]
	public void ItemsCountByTagAndListWhatThePlayerHas()
	{
		ExampleScene.Boot();
		ItemManager items = TSingleton<ItemManager>.Instance;
		GameRecordUtil.AddCurrency(UICurrencyType.Coin, 50);
		// Item lists are id_count pairs joined by commas. The full list includes item 3 with count
		// 0, while GetHaveItems omits items whose count is zero.
		Assert.Equal("1_50,3_0", GameTools.getItemList());
		Assert.Equal("1_50", items.GetHaveItems());
		// Role index 1 is backed by item 3, so adding 2 makes both its count and its level read 2.
		// Weapon index 0 is backed by the player's nut count, which becomes 5.
		items.GetItemByTag(ItemManager.TAG_Role, 1).AddCount(2);
		items.GetItemByTag(ItemManager.TAG_Weapon, 0).AddCount(5);
		Assert.Equal(5, TmpRecordMgr.Instance.playerStat.NutCount);
		Assert.Equal(50, items.GetItemCount(1));
		Assert.Equal(0, items.GetItemLevel(1));
		Assert.Equal(2, items.GetItemCount(3));
		Assert.Equal(2, items.GetItemLevel(3));
		Assert.Equal(0, items.GetItemCount(5));
		// Role 1 maps to the HeroXD item, while pet 1 has no item and gives None.
		Assert.Equal(UICurrencyType.HeroXD, items.RoleId2ItemId(1));
		Assert.Equal(UICurrencyType.None, items.PetId2ItemId(1));
		Assert.Equal("1_50,3_2", items.GetHaveItems());
		Assert.Equal("1_50,3_2", GameTools.getItemList());
		// An id that is not in the config returns count 0 and writes a log line instead of
		// throwing. Logged searches the captured debug lines for that text.
		Assert.Equal(0, items.GetItemCount(99));
		Assert.True(Logged("config doesn't has itemId = 99"));
	}

	[Fact]
	public void MaxUnlockedLevelFollowsOpenMissionsAndTotalStars()
	{
		ExampleScene.Boot();
		// With no stars saved, only level 1 is open. Three stars saved under MissionStar_1 open
		// level 2, and one more under MissionStar_3 raises the maximum to 3.
		Assert.Equal(1, ItemManager.GetMaxUnLockLevel());
		PlayerPrefs.SetInt("MissionStar_1", 3);
		Assert.Equal(2, ItemManager.GetMaxUnLockLevel());
		PlayerPrefs.SetInt("MissionStar_3", 1);
		Assert.Equal(3, ItemManager.GetMaxUnLockLevel());
	}

	[Fact]
	public void BossWarningStopsMusicThenBossMusicStartsThreeSecondsLater()
	{
		ExampleScene.Boot();
		// One frame lets the music objects start the background track before its state is read.
		Run(Frame);
		AudioSource bgm = MusicManager.self.GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		musicManager mm = musicManager.self;
		AudioSource[] fx = mm.GetComponents<AudioSource>();
		// The warning stops the background music and plays its clip as a one-shot on the second
		// AudioSource. The boss track starts on the first source only after 3 s, so it is silent
		// at 2.9 s and playing at 3.1 s.
		mm.OnBossWarnig();
		Assert.False(bgm.isPlaying);
		Assert.Same(mm.bossWarning, fx[1].lastOneShot);
		Run(2.9f);
		Assert.False(fx[0].isPlaying);
		Run(0.2f);
		Assert.True(fx[0].isPlaying);
		Assert.Same(mm.bossBG, fx[0].clip);
		// Stopping the boss track hands playback back to the background music.
		mm.OnStopBossBG();
		Assert.False(fx[0].isPlaying);
		Assert.True(bgm.isPlaying);
	}

	[Fact]
	public void MusicAndEffectsFollowTheirOwnVolume()
	{
		// Music volume is set to 0 before Boot, so the background track never starts and the
		// delayed boss track also stays silent.
		PlayerPrefs.SetFloat("MusicVolumn", 0);
		ExampleScene.Boot();
		Run(Frame);
		musicManager mm = musicManager.self;
		AudioSource[] fx = mm.GetComponents<AudioSource>();
		AudioSource s = ExampleScene.Add<AudioSource>("Jumper", null);
		AudioClip jump = new AudioClip("jump"), land = new AudioClip("land");
		Assert.False(MusicManager.self.GetComponent<AudioSource>().isPlaying);
		mm.onClickBtn();
		Assert.Null(fx[1].lastOneShot);
		// Play is governed by MusicVolumn and starts the source itself. PlayEff is governed by
		// EffectVolumn and uses a one-shot, so only the jump one-shot is heard here.
		GameTools.Play(s, jump);
		GameTools.PlayEff(s, jump);
		Assert.False(s.isPlaying);
		Assert.Same(jump, s.lastOneShot);
		mm.OnBossWarnig();
		Run(3.1f);
		Assert.False(fx[0].isPlaying);

		// Volumes are read at each call rather than fixed at boot. Flipping them mid-test swaps
		// which calls are heard: the source now plays, while the muted land effect leaves the last
		// one-shot at jump.
		PlayerPrefs.SetFloat("MusicVolumn", 1);
		PlayerPrefs.SetFloat("EffectVolumn", 0);
		GameTools.Play(s, jump);
		GameTools.PlayEff(s, land);
		mm.onClickBtn();
		Assert.True(s.isPlaying);
		Assert.Same(jump, s.lastOneShot);
		Assert.Same(mm.Btnclick, fx[1].lastOneShot);
	}

	[Fact]
	public void MonsterPlaysHurtThenDeathSound()
	{
		// The object is made inactive so its fields can be wired before the component starts on
		// SetActive.
		GameObject go = ExampleScene.Make("Fatty", null, false);
		AudioSource src = go.AddComponent<AudioSource>();
		MonsterLanPangControl m = go.AddComponent<MonsterLanPangControl>();
		m.MonsterHP = 2;
		m.monsterAdSource = src;
		m.hurtClip = new AudioClip("hurt");
		m.deadClip = new AudioClip("dead");
		go.SetActive(true);
		// With HP 2, the first hurt plays the hurt clip and the second, fatal hurt plays the dead
		// clip.
		m.PangZiHurt(false);
		Assert.Same(m.hurtClip, src.lastOneShot);
		m.PangZiHurt(false);
		Assert.Same(m.deadClip, src.lastOneShot);
	}

	[Fact]
	public void PetBoxOpensWithEffectAndSoundThenClosesBoxPanel()
	{
		ExampleScene.Boot();
		UIManager ui = UIManager.instance;
		// The game_BoxOpen2 panel is opened first so the test can show that BoxClose hides it.
		ui.ShowPanel("game_BoxOpen2");
		petBoxPanel box = ui.ShowPanel("PetBox").GetComponent<petBoxPanel>();
		Assert.False(box.GiftParent.activeSelf);
		Animator anim = box.gameObject.AddComponent<Animator>();
		int close = Animator.StringToHash("close");
		// SetAni gives the box its effect object, animator and hashed parameter names. BoxClose is
		// then expected to hide the effect, set the close bool and hide game_BoxOpen2.
		box.SetAni(box.BoxEff, anim, Animator.StringToHash("open"), close);
		box.BoxOpenEff();
		Assert.True(box.BoxEff.activeSelf);
		// The open sound goes through the AudioSource on the NGUI Sound object.
		Assert.Same(box.openBox, GameObject.Find("NGUI Sound").GetComponent<AudioSource>().lastOneShot);
		box.BoxClose();
		Assert.False(box.BoxEff.activeSelf);
		Assert.True(anim.GetBool(close));
		Assert.False(ui.GetPanel("game_BoxOpen2").activeSelf);
	}

	[Fact]
	public void DelayedCallRunsAfterItsDelayAndStallsWhilePaused()
	{
		int n = 0;
		// With a 0.5 s delay, nothing has run at 0.4 s and exactly one run has happened by 0.6 s.
		Later(0.5f, () => n++);
		Run(0.4f);
		Assert.Equal(0, n);
		Run(0.2f);
		Assert.Equal(1, n);
		Later(0.1f, () => n++);
		// With timeScale 0, a full second of frames passes without the 0.1 s call firing, so the
		// delay counts scaled time. The call fires within 0.2 s once the scale is back to 1.
		Time.timeScale = 0;
		Run(1);
		Assert.Equal(1, n);
		Time.timeScale = 1;
		Run(0.2f);
		Assert.Equal(2, n);
	}

	[Fact]
	public void SceneLoadDropsPendingCallsAndANewHostTakesOver()
	{
		// Registers an empty scene named main so LoadLevelAsync has something to load.
		EngineLoop.Scenes["main"] = () => { };
		int n = 0;
		Later(0.1f, () => n++);
		GameObject host = GameObject.Find("BackgroundWorker");
		// The load destroys the worker's host object and its pending call, so n stays 0. The next
		// Later call must bring up a new BackgroundWorker object and run normally.
		Application.LoadLevelAsync("main");
		Run(0.2f);
		Assert.False(host);
		Assert.Equal(0, n);
		Later(0.1f, () => n++);
		Run(0.2f);
		Assert.Equal(1, n);
		Assert.True(GameObject.Find("BackgroundWorker"));
	}

	[Fact]
	public void BundlesAreCachedByPathAndUnloaded()
	{
		AssetBundle a = new AssetBundle(), b = new AssetBundle();
		AssetBundleManager.addAssetBundle("ui/menu", a);
		Assert.True(AssetBundleManager.getAssetBundle("ui/menu", out AssetBundle got));
		Assert.Same(a, got);
		// Lookups are case sensitive, so ui/Menu misses.
		Assert.False(AssetBundleManager.getAssetBundle("ui/Menu", out _));
		// The second add under the same path leaves a alive and b unloaded, so the cache holds b
		// afterwards. The repeated Unload on a path that is now gone must not throw.
		AssetBundleManager.addAssetBundle("ui/menu", b);
		AssetBundleManager.Unload("ui/menu", true);
		AssetBundleManager.Unload("ui/menu", true);
		Assert.True(a);
		Assert.False(b);
		Assert.False(AssetBundleManager.getAssetBundle("ui/menu", out _));
	}

	[Fact]
	public void EncodedTextDecodesBack()
	{
		// The inputs include a five-character string and non-ASCII text. Every encoded char must
		// lie between '<' and '{' inclusive and decode back to the input.
		foreach (string s in new[] { "abc", "abcde", "关卡3" })
		{
			string e = MD5Code.Encode(s);
			Assert.All(e, c => Assert.InRange(c, '<', '{'));
			Assert.Equal(s, MD5Code.Decode(e));
		}
	}

	[Fact]
	public void LogsAreColouredJoinedAndSwitchable()
	{
		// WLog wraps its parts, joined by 》《, in colour tags; a ColorDebug value picks the colour
		// and is printed as the first part. Error and warning lines get a bracketed prefix and
		// join their parts with +_+.
		WDebug.WLog("a", 1);
		WDebug.WLog(ColorDebug.红, "b");
		WDebug.WLogError("e", 2);
		WDebug.WLogWarning("w", 3);
		// The switches are turned back on in finally so a failing call cannot leave logging off
		// for later tests. None of the x lines may reach Debug.lines.
		WDebug.AllowLog = WDebug.AllowLogError = WDebug.AllowLogWarning = false;
		try
		{
			WDebug.WLog("x");
			WDebug.WLogError("x");
			WDebug.WLogWarning("x");
		}
		finally
		{
			WDebug.AllowLog = WDebug.AllowLogError = WDebug.AllowLogWarning = true;
		}
		Assert.Equal(new[] { "<color=grey><color=grey>a</color>》《1》</color>", "<color=red><color=red>红</color>》《b》</color>",
			"[Error] e+_+2", "[Warning] w+_+3" }, Debug.lines);
	}

	[Fact]
	public void ConfigRowsSplitDialogueIdsAndPrices()
	{
		// Fields split on underscores. An empty string gives null rather than an empty array, and
		// an unset idList gives null ids.
		BossTalk talk = new BossTalk { bossString = "Stop_Go back", playerString = "" };
		Assert.Equal(new[] { "Stop", "Go back" }, talk.bossDialogue);
		Assert.Null(talk.playerDialogue);
		Assert.Equal(new[] { 3, 5, 8 }, new RoleChangeList { idList = "3_5_8" }.idLists);
		Assert.Null(new RoleChangeList().idLists);
		// rmbcost is in hundredths: 650 gives 6.5 as a float and 6 as an int, so GetYuan
		// truncates.
		PayCost cost = new PayCost { rmbcost = 650 };
		Assert.Equal(6, cost.GetYuan());
		Assert.Equal(6.5f, cost.GetYuanFloat());
	}

	[Fact]
	public void CopyMenuCopiesWorldPlaceAndLocalScale()
	{
		// From's world position is the parent's (10,0,0) plus scale 2 times its local (1,2,3),
		// which is (12,4,6). To receives that world position and the rotation, but its localScale
		// is the unscaled (1,3,1).
		GameObject parent = ExampleScene.Make("Parent");
		parent.transform.position = new Vector3(10, 0, 0);
		parent.transform.localScale = new Vector3(2, 2, 2);
		Transform from = ExampleScene.Make("From", parent).transform;
		from.localPosition = new Vector3(1, 2, 3);
		from.localScale = new Vector3(1, 3, 1);
		from.rotation = Quaternion.Euler(0, 90, 0);
		Transform to = ExampleScene.Make("To").transform;
		CopyTransframEditor copier = ExampleScene.Add<CopyTransframEditor>("Copier", null);
		copier.copyTransform = new[] { to };
		copier.copyedTransform = new[] { from };
		// Runs the copy the way the editor menu would: it finds the single non-public instance
		// method whose ContextMenu item is that label and invokes it.
		typeof(CopyTransframEditor).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
			.Single(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == "开始拷贝").Invoke(copier, null);
		Assert.True(to.position == new Vector3(12, 4, 6));
		Assert.True(to.localScale == from.localScale);
		Assert.Equal(from.rotation, to.rotation);
	}
}
