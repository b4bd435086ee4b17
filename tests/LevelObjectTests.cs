/*
 * Tests level props: a moving platform and a lift, flexing spikes, falling stones tied to trigger
 * zones and a checkpoint, a helper that throws at enemies, the score and coin pools, a frog's
 * random clips, spring bones under wind, and particles driven by real time. Helpers build objects
 * inactive, set their fields, then activate them, so components see their configuration when they
 * start. Prefab puts each template under an inactive Prefabs parent. Spawned copies appear as
 * (Clone) objects that tests find by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZPStudio;

public class LevelObjectTests : GameTest
{
	static GameObject Prefab(string name) => ExampleScene.Make(name, ExampleScene.Make("Prefabs", null, false));

	[Fact]
	public void PlatformShuttlesWithPausesAndALiftWithoutThem()
	{
		StartLevel();
		// Platform is the one in mission 1's level. The expected positions show it holding at x
		// 30, travelling to 34, holding there, and returning to 30. The lift's readings show it
		// moving with no hold.
		Transform p = GameObject.Find("Platform").transform;
		MoveObstacle lift = ExampleScene.Add<MoveObstacle>("Lift", null);
		lift.firstDirection = MoveObstacle.MoveDirection.向下;
		lift.moveDistance = 2;
		lift.moveTime = 0.5f;
		Run(0.3f);
		Assert.Equal(30, p.position.x);
		Assert.True(lift.transform.position.y < -1);
		Run(1.3f);
		Assert.Equal(34, p.position.x);
		Run(0.2f);
		Assert.Equal(34, p.position.x);
		Assert.True(lift.transform.position.y > -0.5f);
		Run(0.7f);
		Assert.InRange(p.position.x, 30.5f, 33.5f);
		Run(0.6f);
		Assert.Equal(30, p.position.x);
	}

	static FlexibleControl Flex(bool single, float length)
	{
		GameObject go = ExampleScene.Make("Flex", null, false);
		FlexibleControl f = go.AddComponent<FlexibleControl>();
		f.isSingleFlex = single;
		f.flexLength = length;
		// Flex time and both stay times are 0.5 s, so a cycle is extend, stay, shorten, stay.
		f.flexTime = f.extendStayTime = f.shortenStayTime = 0.5f;
		f.needFlexObj = Prefab("Spike");
		// The spike template is 2 units wide, which matches the 2-unit spacing of the spread
		// copies at 0, 2, -2 and 4.
		f.needFlexObj.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		go.SetActive(true);
		return f;
	}

	static float[] Xs(Transform t) => Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).localPosition.x).ToArray();

	[Fact]
	public void FlexStretchesOrSpreadsCopiesAndPullsBack()
	{
		FlexibleControl single = Flex(true, 3);
		// The single flex scales itself to flexLength on x and rises by UpDistance, then shrinks
		// back to scale 1 and y 0.
		single.isNeedMoveUp = single.FirstUpOrDown = true;
		single.UpDistance = 1;
		// Length 3.5 yields four copies and length 2 yields two. All copies start and end stacked
		// at local x 0.
		Transform multi = Flex(false, 3.5f).transform;
		Transform two = Flex(false, 2).transform;
		Run(0.3f);
		Assert.Equal(1, single.transform.childCount);
		Assert.Equal(new float[4], Xs(multi));
		Run(1);
		Assert.Equal(new Vector3(3, 1, 1), single.transform.localScale);
		Assert.Equal(1, single.transform.position.y);
		Assert.Equal(new float[] { 0, 2, -2, 4 }, Xs(multi));
		Run(1);
		Assert.Equal(Vector3.one, single.transform.localScale);
		Assert.Equal(0, single.transform.position.y);
		Assert.Equal(new float[4], Xs(multi));
		Assert.Equal(new float[2], Xs(two));
	}

	/// <summary>
	/// The trigger box is centred one unit above the zone's origin at the given x.
	/// </summary>
	static T Zone<T>(GameObject root, float x) where T : Component
	{
		T t = ExampleScene.Add<T>("Zone", root);
		BoxCollider b = t.gameObject.AddComponent<BoxCollider>();
		b.isTrigger = true;
		b.center = Vector3.up;
		t.transform.position = new Vector3(x, 0, 0);
		return t;
	}

	static FallStoneControl Stone(GameObject root, float x, float[] stay)
	{
		GameFallStoneTrigger t = Zone<GameFallStoneTrigger>(root, x);
		t.fallStone = root.GetComponent<GameFallStoneManager>();
		// moveTime has one entry per move, which is one more than the stays because of the final
		// drop to 0. stayTime has one entry per stay height.
		return new FallStoneControl { stoneObj = Prefab("Stone"), startPoint = 10, stayPoint = stay, trigger = t,
			moveTime = Enumerable.Repeat(0.5f, stay.Length + 1).ToArray(), stayTime = Enumerable.Repeat(0.5f, stay.Length).ToArray() };
	}

	[Fact]
	public void StonesStepDownInTriggerOrderAndResetAtTheCheckpoint()
	{
		StartLevel();
		GameObject root = ExampleScene.Make("FallStones", null, false);
		root.transform.position = new Vector3(50, 0, 0);
		GameFallStoneManager mgr = root.AddComponent<GameFallStoneManager>();
		mgr.stoenList = new[] { Stone(root, 50, new[] { 6f, 3f }), Stone(root, 60, new[] { 5f }) };
		Zone<ResurrectPoint>(root, 70);
		root.SetActive(true);
		Transform player = PlayerControl.self.transform;
		// Stones are named Stone_ plus their index in stoenList.
		float Y(int i) => GameObject.Find("Stone_" + i).transform.position.y;
		void Go(float x, float seconds)
		{
			player.position = new Vector3(x, 0, 0);
			Run(seconds);
		}
		// Entering the second zone first leaves stone 1 at 10, so stones start only in list order.
		Go(60, 0.3f);
		Assert.Equal(10, Y(1));
		// Stone 0 moves 0.5 s to 6 and stays 0.5 s, then 3, then 0, reaching each height about one
		// second apart.
		Go(50, 0.8f);
		Assert.Equal(6, Y(0));
		Run(1);
		Assert.Equal(3, Y(0));
		Run(1);
		Assert.Equal(0, Y(0));
		Assert.Equal(10, Y(1));
		Go(60, 0.8f);
		Assert.Equal(5, Y(1));
		Run(1.2f);
		Assert.Equal(0, Y(1));
		// The ResurrectPoint zone at x 70 returns both stones to 10.
		Go(70, 0.1f);
		Assert.Equal(10, Y(0));
		Assert.Equal(10, Y(1));
		Go(50, 0.6f);
		Assert.Equal(6, Y(0));
		// A checkpoint hit mid-fall snaps stone 0 back to 10. A short re-entry followed by another
		// checkpoint hit keeps it at 10.
		Go(70, 0.6f);
		Assert.Equal(10, Y(0));
		Go(50, 0.2f);
		Go(70, 0.6f);
		Assert.Equal(10, Y(0));
	}

	[Fact]
	public void HelperFollowsTurnsAndThrowsAtEnemiesInRange()
	{
		StartLevel();
		GameObject go = ExampleScene.Make("Helper", null, false);
		go.transform.position = new Vector3(6, 0, 0);
		HelperControl h = go.AddComponent<HelperControl>();
		Animator anim = h.helperAnimator = ExampleScene.Add<Animator>("Model", go);
		anim.gameObject.AddComponent<HelperAnimator>();
		h.moveSpeed = 0.1f;
		h.initTime = 0.2f;
		h.moveDistance = 3;
		h.attackInterval = 0.5f;
		h.checkEnemyRadius = 4;
		// Enemies are sought on layer 10 within radius 4. The enemy at the origin is at most 3
		// units away once the helper has stopped.
		h.checkLayerMask = 1 << 10;
		h.attackPrefab = Prefab("Nut");
		h.attackPrefab.AddComponent<Rigidbody>();
		h.attackFirstPos = new Vector3(0.5f, 1, 0);
		h.attackSpeed = new Vector3(10, 0, 0);
		go.SetActive(true);
		Run(0.1f);
		Assert.Equal(6, go.transform.position.x);
		// From x 6 the helper walks left and stops between x 2.5 and 3. There its speed parameter
		// is 0 and its forward points along -z.
		Run(1.4f);
		Assert.InRange(go.transform.position.x, 2.5f, 3);
		Assert.Equal(0, anim.GetFloat(Animator.StringToHash("HelperSpeed")));
		Assert.Equal(-1, go.transform.forward.z, 3);
		int attack = Animator.StringToHash("HelperAttack");
		Assert.False(anim.GetBool(attack));
		GameObject enemy = ExampleScene.Make("Enemy");
		enemy.AddComponent<BoxCollider>();
		enemy.layer = 10;
		Run(0.6f);
		Assert.True(anim.GetBool(attack));
		// DoThrow is sent as an animation event would send it. The nut appears at attackFirstPos
		// and gets attackSpeed, both mirrored on x: (-0.5,1,0) and (-10,0,0).
		anim.SendMessage("DoThrow");
		Rigidbody nut = GameObject.Find("Nut(Clone)").GetComponent<Rigidbody>();
		Assert.Equal(go.transform.position + new Vector3(-0.5f, 1, 0), nut.transform.position);
		Assert.Equal(new Vector3(-10, 0, 0), nut.velocity);
		Run(1.4f);
		Assert.True(anim.GetBool(attack));
	}

	[Fact]
	public void ScoreCoinHeartStarAndNutPopFromPoolsAndGoBack()
	{
		StartLevel();
		ScoreManager s = ScoreManager.self;
		PlayerControl.self.OnHurt(1, false);
		// After these calls the score and coin pools each hold one object, and so do the heart,
		// star and nut pools. The earlier hurt lets the heart restore UIHP to 3, and the star adds
		// 1.
		s.Create(50, 1);
		s.Create(0, 3);
		s.Create(0, 4);
		s.CreateNut();
		Assert.Equal("+50", Assert.Single(s.scorePrefabParent.GetComponentsInChildren<ScoreLabel>()).label.text);
		CoinEffect coin = Assert.Single(s.coinPrefabParent.GetComponentsInChildren<CoinEffect>());
		foreach (GameObject p in new[] { s.heartPrefabParent, s.statPrefabParent, s.nutPrefabParents })
			Assert.Single(p.GetComponentsInChildren<CoinEffect>());
		Run(0.5f);
		Assert.Equal(3, PlayerControl.self.UIHP);
		Assert.Equal(1, TSingleton<TmpRecordMgr>.Instance.Star);
		// By 1.1 s the coin has reached the HUD coin label and gone inactive, and the score label
		// has left its pool.
		Run(0.6f);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal(PlayPanel.self.coinLabel.transform.position, coin.transform.position);
		Assert.Empty(s.scorePrefabParent.GetComponentsInChildren<ScoreLabel>());
		// The pooled coin object is reused rather than a new one made.
		s.Create(50, 1);
		Assert.True(coin.gameObject.activeSelf);
		Transform label = Assert.Single(s.scorePrefabParent.GetComponentsInChildren<ScoreLabel>()).transform;
		float y = label.localPosition.y;
		Run(1.1f);
		// A score label rises 20 units over its life. The Vector3 overload reuses that label and
		// again ends 20 above its start.
		Assert.Equal(y + 20, label.localPosition.y, 3);
		s.Create(50, Vector3.zero);
		Run(1.1f);
		Assert.Equal(y + 20, label.localPosition.y, 3);
	}

	[Fact]
	public void CoinPoolGrowsResetsAllAndWorldCoinsNeedTheHud()
	{
		StartLevel();
		ScoreManager s = ScoreManager.self;
		// Requesting 101 coins grows the pool to 101 children. ResetAll clears every one of them
		// within a frame.
		s.Create(0, -1, 101);
		Assert.Equal(101, s.coinPrefabParent.GetComponentsInChildren<CoinEffect>().Length);
		Assert.Equal(101, s.coinPrefabParent.transform.childCount);
		ScoreList.ResetAll();
		Run(Frame);
		Assert.Empty(s.coinPrefabParent.GetComponentsInChildren<CoinEffect>());
		// After 0.5 s three world coins sit at (5,1), (6,8) and (7,15), steps of 1 right and 7 up.
		// With the PlayPanel inactive, a second call adds none.
		s.CreatCoin(new Vector3(5, 1, 0));
		Run(0.5f);
		Vector3[] Coins() => EngineLoop.objects.Where(g => g.name == "WorldCoin(Clone)").Select(g => g.transform.position).ToArray();
		Assert.Equal(new[] { new Vector3(5, 1, 0), new Vector3(6, 8, 0), new Vector3(7, 15, 0) }, Coins());
		PlayPanel.self.gameObject.SetActive(false);
		s.CreatCoin(Vector3.zero);
		Run(0.5f);
		Assert.Equal(3, Coins().Length);
	}

	[Fact]
	public void FrogPlaysRandomClipsOneAfterAnother()
	{
		Animation a = ExampleScene.Add<Animation>("Frog", null, false);
		a.gameObject.AddComponent<Forg>();
		a.gameObject.SetActive(true);
		var seen = new HashSet<string>();
		// Forty one-second steps must show more than one clip, and every clip seen must be one of
		// the three names.
		for (int i = 0; i < 40; i++)
		{
			Run(1);
			seen.Add(a.clip);
		}
		Assert.Subset(new HashSet<string> { "croak_01", "hop_01", "idle_01" }, seen);
		Assert.True(seen.Count > 1);
	}

	[Fact]
	public void WindSwingsBonesAndCollidersPushThemAway()
	{
		GameObject go = ExampleScene.Make("Hair", null, false);
		SpringManager sm = go.AddComponent<SpringManager>();
		go.AddComponent<RandomWind>();
		SpringBone Bone(float x)
		{
			SpringBone b = ExampleScene.Add<SpringBone>("Bone", go);
			b.transform.localPosition = new Vector3(x, 0, 0);
			return b;
		}
		// The ball sits 0.15 right of and 0.5 above the blocked bone, with radius 0.3. It pushes
		// that bone's up vector toward negative x, while the free bone leans toward positive x
		// with the wind.
		SpringBone free = Bone(0), blocked = Bone(5);
		SpringCollider c = ExampleScene.Add<SpringCollider>("Ball", go);
		c.transform.localPosition = new Vector3(5.15f, 0.5f, 0);
		c.radius = 0.3f;
		blocked.colliders = new[] { c };
		sm.springBones = new[] { free, blocked };
		go.SetActive(true);
		Run(1);
		Assert.True(free.springForce.x > 0);
		Assert.True(free.transform.up.x > 0.05f);
		Assert.True(blocked.transform.up.x < -0.1f);
		// Clicking the GUI button labelled Wind! clears the free bone's spring force within 0.1 s.
		GUI.click = "Wind!";
		Run(0.1f);
		Assert.Equal(Vector3.zero, free.springForce);
	}

	[Fact]
	public void ParticlesRunOnRealTimeOnlyWhilePaused()
	{
		GameObject go = ExampleScene.Make("Sparks", null, false);
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		go.AddComponent<UnpauseParticleSystem>();
		go.SetActive(true);
		// At normal time scale the component leaves the system stopped. While paused, it advances
		// ps.time by real time, 0.2 s over 0.2 s of frames.
		Run(0.2f);
		Assert.Equal(0, ps.time);
		Assert.False(ps.isPlaying);
		Time.timeScale = 0;
		Run(0.2f);
		Assert.Equal(0.2f, ps.time, 3);
		Assert.True(ps.isPlaying);
	}
}
