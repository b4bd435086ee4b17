/*
 * Exercises monsters on mission 1: the walker already in the level, extra ones from
 * ExampleScene.Monster, and AI components wired to a check collider. Tests move the player or call
 * hit methods, step the loop, then read direction, facing, trigger and body activity, played
 * clips, HP and score. Several tests first stop or hide the level monster so its walking does not
 * disturb the numbers.
 */
using UnityEngine;
using Xunit;
using ZPStudio;

public class MonsterTests : GameTest
{
	static Monster LevelMonster() => Object.FindObjectOfType<Monster>();

	static GameObject Prefab(string name) => ExampleScene.Make(name, ExampleScene.Make("Prefabs", null, false));

	[Fact]
	public void WalksHurtsThePlayerAndTurnsAtMarkers()
	{
		// The level monster starts at x 12 and walks left, reaching 9.5 to 10.2 after 1 s. After 5
		// s more it has hurt the player to UIHP 2.
		StartLevel();
		Monster m = LevelMonster();
		Run(1);
		Assert.InRange(m.transform.position.x, 9.5f, 10.2f);
		Assert.True(m.monster.transform.forward.z < -0.99f);
		Run(5);
		Assert.Equal(2, PlayerControl.self.UIHP);
		// With the player moved away, the monster reverses to direction 1, faces +z, and covers
		// more than 1.5 units per second to the right.
		PlayerControl.self.transform.position = new Vector3(40, 0, 0);
		Run(3);
		Assert.Equal(1, m.direction);
		Assert.True(m.monster.transform.forward.z > 0.9f);
		float x = m.transform.position.x;
		Run(1);
		Assert.True(m.transform.position.x > x + 1.5f);
		// Mission complete deactivates the monster within a frame. The static state is set back so
		// later code sees a running game.
		GameState.state = eGameState.mission_complete;
		Run(Frame);
		Assert.False(m.gameObject.activeSelf);
		GameState.state = eGameState.running;
	}

	[Fact]
	public void ChaserFollowsThePlayerPastMarkers()
	{
		StartLevel();
		// Starting at x -5.5 with watch radius 8, the chaser is past x -4 within 1 s.
		Monster m = ExampleScene.Monster(null, new Vector3(-5.5f, 0, 0));
		m.doChase = true;
		m.watchRadius = 8;
		Run(1);
		Assert.Equal(-1, m.direction);
		Assert.True(m.transform.position.x > -4);
	}

	[Fact]
	public void StompHurtsThenKillsWithScoreAndBigCoin()
	{
		StartLevel();
		Monster m = LevelMonster();
		// Walking is stopped and the velocity zeroed so the stomp lands on a still monster.
		m.needMonsterWalk = false;
		m.mRigidbody.velocity = Vector3.zero;
		Run(0.4f);
		AudioSource a = m.GetComponent<AudioSource>();
		PlayerControl p = PlayerControl.self;
		// Dropping the player 3 above gives a first stomp that plays the hurt clip and bounces the
		// player up. Within 0.6 s more, the monster dies: the trigger is off, the dead clip plays,
		// the score is 10 with one enemy, and the player is unhurt.
		p.transform.position = m.transform.position + new Vector3(0, 3, 0);
		Run(0.3f);
		Assert.Equal(m.hurtClip, a.lastOneShot);
		Assert.True(p.MoveSpeed.y > 0);
		Assert.True(m.trigger.enabled);
		Run(0.6f);
		Assert.False(m.trigger.enabled);
		Assert.Equal(m.deadClip, a.lastOneShot);
		var stat = TSingleton<TmpRecordMgr>.Instance.playerStat;
		Assert.Equal(10, stat.Score);
		Assert.Equal(1, stat.Enemy);
		Assert.Equal(3, p.UIHP);
		// After death the body hides, the effect shows, one big coin spawns, and the monster is
		// destroyed within 3 s.
		Run(1);
		Assert.False(m.monster.activeSelf);
		Assert.True(m.effect.activeSelf);
		Assert.Single(EngineLoop.objects, g => g.name == "bigCoin(Clone)");
		Run(2);
		Assert.True(m == null);
	}

	[Fact]
	public void HitsCountOncePerHurtWindowAndDeathPlaysCombo()
	{
		StartLevel();
		Monster m = LevelMonster();
		Run(0.4f);
		m.hitPoint = m.monster;
		// The prefab explosion spawns a Boom clone and hides the body for about 0.5 s. The throw
		// hit in that window does not kill it. The enum overload then disables the attack trigger
		// at once and kills it with the combo2 clip.
		m.OnExplode(Prefab("Boom"));
		m.OnThrowHit();
		Run(0.1f);
		Assert.True(GameObject.Find("Boom(Clone)"));
		Assert.False(m.monster.activeSelf);
		Assert.True(m.trigger.enabled);
		Run(0.5f);
		Assert.True(m.monster.activeSelf);
		m.OnExplode(ExplodeType.Normal);
		Assert.False(m.triggerAttack.enabled);
		Run(0.1f);
		Assert.False(m.trigger.enabled);
		Assert.Equal("combo2", m.GetComponent<AudioSource>().lastOneShot.name);
	}

	[Fact]
	public void ResetsAfterDeathAndStopsWhileAbsorbed()
	{
		StartLevel();
		Monster m = LevelMonster();
		Vector3 start = new Vector3(12, 0, 0);
		Run(0.4f);
		m.SetHp(1);
		m.OnThrowHit();
		Run(1);
		Assert.False(m.monster.activeSelf);
		// ResetState puts the monster back at x 12 with its body shown. After SetHp(2), it walks
		// left again within 0.5 s with all its colliders on.
		m.ResetState();
		m.SetHp(2);
		Assert.Equal(start, m.transform.position);
		Assert.True(m.monster.activeSelf);
		Run(0.5f);
		Assert.True(m.monster.activeSelf && m.triggerAttack.enabled && m.GetComponent<Collider>().enabled);
		Assert.True(m.transform.position.x < start.x - 0.5f);
		// A head hit enables the trigger, plays headHitClip, sets the monster's upward velocity to
		// 15 and leaves the player's vertical speed at 0.
		m.HeadHit();
		Assert.True(m.trigger.enabled);
		Assert.Equal(m.headHitClip, m.GetComponent<AudioSource>().lastOneShot);
		Assert.Equal(15, m.mRigidbody.velocity.y);
		Assert.Equal(0, PlayerControl.self.MoveSpeed.y);
		// Absorption hides the trigger object and freezes movement. Finishing it hides the body
		// and makes the rigidbody kinematic.
		m.InitAdsored();
		Assert.False(m.trigger.gameObject.activeSelf);
		float x = m.transform.position.x;
		Run(0.5f);
		Assert.Equal(x, m.transform.position.x);
		m.FinishAdsorbed();
		Assert.False(m.monster.activeSelf);
		Assert.True(m.mRigidbody.isKinematic);
	}

	[Fact]
	public void ShooterTurnsToThePlayerAndShootsOrHurtsDirectly()
	{
		StartLevel();
		LevelMonster().needMonsterWalk = false;
		Monster m = ExampleScene.Monster(null, new Vector3(-3, 0, 0));
		m.isShootMonster = true;
		m.shootCD = 2;
		m.startAttackTime = 0.3f;
		m.shootSwift = new Vector3(1, 1, 0);
		m.shootDirection = Vector3.right;
		m.shootForce = 2;
		m.shootSound = new AudioClip("shoot");
		GameObject b = Prefab("Bullet");
		b.AddComponent<Rigidbody>();
		b.AddComponent<BoxCollider>().isTrigger = true;
		b.AddComponent<MonsterBullet>();
		m.shootPrefab = b;
		// The first shot comes at 0.3 s, and the bullet moves shootForce 2 along x, so it covers
		// 0.2 in 0.1 s.
		Run(0.36f);
		Transform bullet = GameObject.Find("Bullet(Clone)").transform;
		float bx = bullet.position.x;
		Run(0.1f);
		Assert.Equal(bx + 0.2f, bullet.position.x, 3);
		// By 0.8 s the bullet has hit the player and is gone: UIHP is 2 and the player is pushed
		// past x 1. The shooter faces the player with direction 1.
		Run(0.34f);
		PlayerControl p = PlayerControl.self;
		Assert.Equal(1, m.direction);
		Assert.Equal(m.shootSound, m.GetComponent<AudioSource>().lastOneShot);
		Assert.Equal(2, p.UIHP);
		Assert.True(p.transform.position.x > 1);
		Assert.False(GameObject.Find("Bullet(Clone)"));
		// Without a prefab, the next shot after shootCD 2 hurts the player directly, to UIHP 1.
		m.shootPrefab = null;
		Run(2);
		Assert.Equal(1, p.UIHP);
		// With the player out of range, the shooter stops attacking and walks right again.
		p.transform.position = new Vector3(40, 0, 0);
		float x = m.transform.position.x;
		Run(0.5f);
		Assert.False(m.isAttack);
		Assert.True(m.transform.position.x > x + 0.5f);
	}

	[Fact]
	public void StompOnAnAiMonsterHurtsItAndBouncesThePlayer()
	{
		StartLevel();
		LevelMonster().gameObject.SetActive(false);
		GameObject go = ExampleScene.Make("Fatty", null, false);
		var lan = go.AddComponent<MonsterLanPangControl>();
		lan.speed = 0;
		lan.MonsterHP = 2;
		BoxCollider attack = ExampleScene.Add<BoxCollider>("Attack", go);
		attack.isTrigger = true;
		attack.center = new Vector3(0, 1, 0);
		// Speed 0 keeps the monster still. Its attack trigger spans y 0 to 2, so the player
		// dropped from y 3 lands on it: HP goes 2 to 1, the player is unhurt and bounces.
		attack.size = new Vector3(1, 2, 1);
		attack.gameObject.AddComponent<MonsterAttackTrigger>().monsterType = ColliderType.蓝胖子怪物;
		go.SetActive(true);
		PlayerControl p = PlayerControl.self;
		p.transform.position = new Vector3(0, 3, 0);
		Run(0.3f);
		Assert.Equal(1, lan.MonsterHP);
		Assert.Equal(3, p.UIHP);
		Assert.True(p.MoveSpeed.y > 0);
	}

	static T Ai<T>(ColliderType type, float y) where T : Component
	{
		// Each AI gets a MonsrerCheckCollider child of the given type and a turnTag marker at x 2
		// on its own height. The heights are 5 apart, so no AI touches another's marker.
		GameObject go = ExampleScene.Make(type.ToString(), null, false);
		go.transform.position = new Vector3(0, y, 0);
		T ai = go.AddComponent<T>();
		MonsrerCheckCollider c = ExampleScene.Add<MonsrerCheckCollider>("Check", go);
		c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		c.monsterType = type;
		c.monsterAIObj = go;
		go.SetActive(true);
		BoxCollider marker = ExampleScene.Add<BoxCollider>("Marker", null);
		marker.isTrigger = true;
		marker.tag = "turnTag";
		marker.transform.position = new Vector3(2, y, 0);
		return ai;
	}

	static void Explode(Component ai) => ai.GetComponentInChildren<MonsrerCheckCollider>().OnExplode();

	[Fact]
	public void CheckColliderForwardsMarkersAndExplosionsToTheAi()
	{
		var lan = Ai<MonsterLanPangControl>(ColliderType.蓝胖子怪物, 0);
		var chuan = Ai<MonsterChuanChuan>(ColliderType.串串怪物, 5);
		var zhu = Ai<BarrierShiZhuControl>(ColliderType.石柱障碍物, 10);
		zhu.moveDirection = Vector3.right;
		var shoot = Ai<MonsterShootControl>(ColliderType.射击怪物, 15);
		Run(1);
		// After 1 s the three asserted AIs have met their markers: two report direction -1 and the
		// pillar's moveDirection has flipped to left.
		Assert.Equal(-1, lan.direction);
		Assert.Equal(-1, chuan.direction);
		Assert.Equal(Vector3.left, zhu.moveDirection);
		lan.transform.position = new Vector3(1.2f, 0, 0);
		Run(Frame);
		Assert.Equal(-1, lan.direction);
		lan.MonsterHP = 2;
		Explode(lan);
		Explode(chuan);
		Explode(zhu);
		Explode(shoot);
		Run(Frame);
		// One explosion destroys the MonsterChuanChuan and MonsterShootControl objects but leaves
		// the 2-HP MonsterLanPangControl and the pillar. A second explosion destroys the
		// MonsterLanPangControl.
		Assert.True(lan && !chuan && zhu && !shoot);
		Explode(lan);
		Run(Frame);
		Assert.False(lan);
	}
}
