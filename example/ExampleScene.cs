/*
 * Builds the game's scenes in code: Make and Add create named objects, component fields are
 * assigned directly as an inspector would, and each root is switched on only once it is filled.
 * Boot registers Level in EngineLoop.Scenes as the builder for all three mission names, and a
 * no-op for "main", before it builds the boot objects and the UI root. UIRoot must build the HUD
 * before the score pools, because each pooled effect is given a HUD transform as its flight
 * target. Level builds the camera, ground, turn markers, platform and one monster through Monster
 * and Trigger.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's part of the game: the boot objects, the UI root and one small level, built as the
/// scene files would hold them (objects, components, inspector values). Each root is filled while
/// inactive and then activated, so Awake runs on finished objects as on a scene load.
/// </summary>
public static class ExampleScene
{
	/// <summary>Stands in for the camera's post effects (vignette, bloom): art, not shipped.</summary>
	public class ImageEffect : MonoBehaviour { }

	/// <summary>
	/// Parenting with worldPositionStays false keeps the child at local zero under its parent. A
	/// child created active under an inactive parent is still inactive in the hierarchy, so its
	/// Awake waits until the root is switched on.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component rather than the object; callers reach the object through
	/// .gameObject.
	/// </summary>
	public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component =>
		Make(name, parent, active).AddComponent<T>();

	/// <summary>
	/// Resources.Load returns null when no asset has this path, so a missing clip leaves the field
	/// null.
	/// </summary>
	static T Clip<T>(string name) where T : UnityEngine.Object => Resources.Load<T>(name);

	/// <summary>The boot scene: ConfigManager with the Java interface, the music, and the UI root.</summary>
	public static void Boot()
	{
		// All three mission scene names map to the same builder, so every mission loads this one
		// level.
		foreach (string level in new[] { "game01", "game02", "game03" })
			EngineLoop.Scenes[level] = Level;
		EngineLoop.Scenes["main"] = () => { };

		// The boot root stays inactive until its children and clips are in place, so ConfigManager
		// and the music components wake with their fields already set.
		GameObject boot = Make("GameBoot", null, false);
		boot.AddComponent<ConfigManager>();
		boot.AddComponent<JavaInterface>();
		GameObject music = Make("Music", boot);
		music.AddComponent<AudioSource>().clip = Clip<AudioClip>("bgm");
		music.AddComponent<MusicManager>();
		GameObject effects = Make("MusicEffects", boot);
		effects.AddComponent<AudioSource>();
		effects.AddComponent<AudioSource>();
		// The lower-case musicManager is a separate type from MusicManager above; it holds the
		// three effect clips on the object that has two AudioSources.
		musicManager mm = effects.AddComponent<musicManager>();
		mm.Btnclick = Clip<AudioClip>("click");
		mm.bossWarning = Clip<AudioClip>("bossWarning");
		mm.bossBG = Clip<AudioClip>("bossBG");
		boot.SetActive(true);
		// UIRoot returns its root still inactive; it is switched on only here, after the boot
		// objects.
		UIRoot().SetActive(true);
	}

	static UILabel Label(string name, GameObject parent) => Add<UILabel>(name, parent);

	static GameObject UIRoot()
	{
		GameObject root = Make("UI Root", null, false);
		root.AddComponent<UIManager>();
		// Places the whole UI hierarchy, including its orthographic camera, 1000 units below the
		// world origin.
		root.transform.position = new Vector3(0, -1000, 0);
		Camera uiCamera = Add<Camera>("UICamera", root);
		uiCamera.orthographic = true;
		uiCamera.gameObject.AddComponent<UICamera>();
		// Children of this inactive holder stay inactive in the hierarchy even after the root is
		// switched on, so they serve as templates that never wake themselves.
		GameObject prefabs = Make("Prefabs", root, false);

		PlayUIManager ui = Add<PlayUIManager>("PlayUI", root);
		GameObject playUI = ui.gameObject;
		ui.gameStartPanel = Make("game_START", playUI);
		ui.playPanel = Make("game_running", playUI);
		ui.pausePanel = Make("game_PAUSE", playUI);
		ui.pausePanel.AddComponent<PausePanel>();
		ui.gameCompletePanel = Make("game_COMPLETE", playUI);
		ui.gameOverPanel = Make("DieOverPanel", playUI);
		ui.gameOverPanel2 = Make("DieOver3Panel", playUI);
		ui.demoPanel1 = Make("Demo1", playUI);
		ui.demoPanel2 = Make("Demo2", playUI);
		ui.demoPanel3 = Make("Demo3", playUI);

		GameObject hud = ui.playPanel;
		PlayPanel p = hud.AddComponent<PlayPanel>();
		p.coinLabel = Label("CoinLabel", hud);
		p.nutCountLabel = Label("NutCount", hud);
		p.MagnetCDbutton = Make("MagnetCD", hud);
		p.leftButton = Make("Left", hud);
		p.rightButton = Make("Right", hud);
		p.leftArrow = Make("LeftArrow", hud);
		p.rightArrow = Make("RightArrow", hud);
		p.jumpButton = Make("Jump", hud);
		p.throwButton = Make("Throw", hud);
		p.guideObj = Make("Guide", hud);
		p.esayJoy = Make("Joystick", hud);
		// Each of the three arrays gets exactly three entries, filled by the loop below.
		p.bloods = new GameObject[3];
		p.stars = new GameObject[3];
		p.paopaoList = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			p.bloods[i] = Add<TweenScale>("Heart" + i, hud).gameObject;
			p.stars[i] = Make("Star" + i, hud);
			p.paopaoList[i] = Make("Bubble" + i, hud);
		}
		p.AmourObject = Make("Armor", hud);
		// Each timer label is a child of its button object, so hiding the armor or magnet object
		// also hides its timer.
		p.AmourTime = Label("ArmorTime", p.AmourObject);
		p.MagentTime = Label("MagnetTime", p.MagnetCDbutton);
		p.attackEffect = Make("AttackEffect", hud);
		p.coinSprite = Add<TweenScale>("CoinSprite", hud).gameObject;
		p.tsAttack = Add<TweenScale>("AttackScale", hud);
		p.AttackImage = Add<UISprite>("AttackImage", hud);
		p.AttackCD = Add<UISprite>("AttackCD", hud);
		p.showTextLabel = Label("SpeechText", hud);
		p.hurtEffect = Make("HurtEffect", prefabs);

		// These panels are created inactive, so they stay hidden when the root is switched on.
		Add<LoadingPanel>("Panel_LOADING", root, false);
		PublicMenuPanel menu = Add<PublicMenuPanel>("PublicMenuPanel", root, false);
		menu.goodsShow = new GoodsShow { Coin = Label("Coin", menu.gameObject), Diamond = Label("Diamond", menu.gameObject) };
		RoleRelatePanel role = Add<RoleRelatePanel>("Role_Panel", root, false);
		// LevelAdd starts inactive, while BuyRole starts shown.
		role.payPoint = new PayPoint { BuyRole = Add<UIButton>("BuyRole", role.gameObject), LevelAdd = Add<UIButton>("LevelAdd", role.gameObject, false) };
		Add<GameBoxOpen>("game_BoxOpen2", root, false);
		BuyPanel buy = Add<BuyPanel>("BuyPanel", root, false);
		buy.label = Label("BuyLabel", buy.gameObject);
		petBoxPanel box = Add<petBoxPanel>("PetBox", root, false);
		box.BoxEff = Make("BoxEffect", box.gameObject, false);
		box.GiftParent = Make("Gifts", box.gameObject);
		box.openBox = Clip<AudioClip>("openBox");
		Make("Panel_MISSION_New", root, false);
		Make("BossUI", root, false);
		Add<BossTalkPanel>("BossTalk", root, false);
		UITipsShow tips = Add<UITipsShow>("tips", root);
		tips.label = Label("TipLabel", tips.gameObject);
		GuideControl guide = Add<GuideControl>("Guide_DoubleJump", root);
		guide.guideType = GuideControl.GuideType.DoubleJump;
		guide.guideObj = Make("GuideHand", guide.gameObject, false);
		Add<TutorialItem>("TutorialMarker", root, false).doPause = true;

		// Score pools: each pooled effect flies to its HUD counter.
		ScoreManager score = Add<ScoreManager>("Score", root);
		score.gameObject.AddComponent<ScoreList>();
		score.coinNum = 3;
		score.coinSpace = 1;
		score.coinPrefabParent = Make("Coins", score.gameObject);
		score.scorePrefabParent = Make("Scores", score.gameObject);
		score.heartPrefabParent = Make("Hearts", score.gameObject);
		score.statPrefabParent = Make("Stars", score.gameObject);
		score.nutPrefabParents = Make("Nuts", score.gameObject);
		// The coin effect flies to the coin label, the heart effect to the first heart and the
		// star effect to the first star. This only works because the HUD above was built first.
		score.goldCoinPrefab = Pooled("CoinFx", prefabs, p.coinLabel.transform);
		score.heartGamePrefab = Pooled("HeartFx", prefabs, p.bloods[0].transform);
		score.StatPrefab = Pooled("StarFx", prefabs, p.stars[0].transform);
		score.nutPrefab = Pooled("NutFx", prefabs, p.nutCountLabel.transform);
		// The score label template stays inactive under Prefabs; its UILabel is added after
		// creation, and its object becomes scorePrefab.
		ScoreLabel label = Add<ScoreLabel>("ScoreLabel", prefabs, false);
		label.label = label.gameObject.AddComponent<UILabel>();
		score.scorePrefab = label.gameObject;
		score.coinGamePrefab = Make("WorldCoin", prefabs);
		return root;
	}

	static GameObject Pooled(string name, GameObject prefabs, Transform target)
	{
		// The effect starts inactive under the prefabs holder, so it is hidden until the pool
		// activates and initialises it.
		CoinEffect fx = Add<CoinEffect>(name, prefabs, false);
		fx.target = target;
		return fx.gameObject;
	}

	/// <summary>A level scene: the camera that creates the player, ground, turn markers, a monster and a moving platform.</summary>
	public static void Level()
	{
		// Everything below waits under this inactive root until the final SetActive, so the
		// camera's Awake sees its settings already filled.
		GameObject level = Make("Level", null, false);

		GameObject cam = Make("Main Camera", level);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraControl cc = cam.AddComponent<CameraControl>();
		cc.adjustments = new Vector3(0, 3, -15);
		cc.maxMoveDistance = 20;
		cc.limitY = 2;
		cc.xDamping = 5;
		cc.fixInnerW = 1;
		cc.backToPlayer = true;
		cc.vignet = cam.AddComponent<ImageEffect>();
		cc.bloom = cam.AddComponent<ImageEffect>();

		BoxCollider ground = Add<BoxCollider>("Ground", level);
		// A box 200 wide and 1 high, centred 0.5 below the origin, spans x from -100 to 100 with
		// its top surface at y = 0.
		ground.center = new Vector3(0, -0.5f, 0);
		ground.size = new Vector3(200, 1, 4);

		// Two trigger markers stand at x = -6 and x = 20. They are 4 high and centred at y = 1, so
		// each spans y from -1 to 3, and each is on the turn layer with the turnTag tag.
		foreach (float x in new[] { -6f, 20f })
		{
			BoxCollider marker = Add<BoxCollider>("TurnMarker", level);
			marker.isTrigger = true;
			marker.size = new Vector3(1, 4, 1);
			marker.transform.position = new Vector3(x, 1, 0);
			marker.gameObject.layer = Layer.TurnTriggerIndex;
			marker.tag = "turnTag";
		}

		// The monster starts at x = 12, between the two turn markers.
		Monster(level, new Vector3(12, 0, 0));

		MoveObstacle platform = Add<MoveObstacle>("Platform", level);
		platform.transform.position = new Vector3(30, 3, 0);
		platform.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 0.5f, 2);
		platform.firstDirection = MoveObstacle.MoveDirection.向左;
		platform.moveDistance = 4;
		platform.moveTime = 1;
		platform.delayTimeInLeftOrUp = 0.5f;
		platform.delayTimeInRightOrDown = 0.5f;

		level.SetActive(true);
	}

	/// <summary>A walking monster: body, model with its animator (entering Walk, the controller's default state), a
	/// main trigger and an attack trigger that the player stomps or is hurt by.</summary>
	public static Monster Monster(GameObject parent, Vector3 position)
	{
		// The monster stays inactive while it is configured. Because Level calls this while its
		// own root is inactive, the monster wakes only when the level root is switched on.
		GameObject go = Make("Monster", parent, false);
		go.transform.position = position;
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1);
		// A collider 2 high centred at y = 1 puts its bottom on the pivot, at ground level when y
		// is 0.
		go.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		go.AddComponent<AudioSource>();
		Monster m = go.AddComponent<Monster>();
		m.maxHP = 2;
		m.force = 100;
		// -1 starts the walk to the left, toward the marker at x = -6.
		m.direction = -1;
		// No knockback time: its hand-made gravity needs the ground's collision response, which the plain physics has not.
		m.backTime = 0;
		m.backAddForce = new Vector3(5, 0, 0);
		m.hurtLastTime = 0.5f;
		m.deadFadeTime = 3;
		m.bounceForce = 15;
		m.doTurn = true;
		m.dropBigCoin = true;
		m.monster = Make("Model", go);
		Animator animator = m.monster.AddComponent<Animator>();
		// The state is selected by the hash of its full layer path.
		animator.Play(Animator.StringToHash("Base Layer.Walk"));
		m.bodys = new[] { m.monster };
		m.effect = Make("DeadEffect", go, false);
		m.effectPivotTrans = m.monster.transform;
		m.hurtClip = Clip<AudioClip>("monsterHurt");
		m.deadClip = Clip<AudioClip>("monsterDead");
		m.effectClip = Clip<AudioClip>("monsterHit");
		m.headHitClip = Clip<AudioClip>("monsterHead");
		// The main trigger is 1.2 wide, while the attack trigger is wider at 1.6 but lower at 1.8.
		m.trigger = Trigger("Trigger", go, new Vector3(1.2f, 2, 1));
		m.triggerAttack = Trigger("Attack", go, new Vector3(1.6f, 1.8f, 1));
		// The attack trigger gets a back reference to its monster.
		m.triggerAttack.gameObject.AddComponent<MonsterAttackTrigger>().monster = m;
		go.SetActive(true);
		return m;
	}

	/// <summary>
	/// Centred at y = 1, a box of height h spans y from 1 - h/2 to 1 + h/2; the attack trigger's
	/// 1.8 spans y from 0.1 to 1.9.
	/// </summary>
	static Collider Trigger(string name, GameObject parent, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(name, parent);
		box.isTrigger = true;
		box.center = new Vector3(0, 1, 0);
		box.size = size;
		return box;
	}
}
