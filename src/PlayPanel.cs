/*
 * Drives the in-game HUD: coin and nut labels, one heart per HP point, level stars, and the magnet
 * and armor timers; it also forwards button presses to PlayerControl and MoveController. Awake
 * publishes the panel through the static self, subscribes UpdateUI to the player stat event and
 * draws the first state, so PlayerControl.self must already exist at that point. Update handles
 * Escape-to-pause, and FixedUpdate refreshes the timers and stars. Pausing freezes time and hides
 * this panel in favour of "game_PAUSE", and OnResume reverses both. Timed counters also drive a
 * speech-bubble effect: its bubbles pop in one after another, then showText is typed out one
 * character at a time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using ZPStudio;

public class PlayPanel : MonoBehaviour 
{
    public  float flashTime = 0.5f;
    public Color flashColor = Color.yellow;
	/// <summary>
	/// Set in Awake; ScoreManager reaches the HUD through it to refresh hearts and counters.
	/// </summary>
	public static PlayPanel self;
	public UILabel coinLabel;
	public UILabel nutCountLabel;
	public GameObject  MagnetCDbutton;
	
	
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject jumpButton;
	public GameObject throwButton;

	public GameObject guideObj;

	/// <summary>
	/// One object per HP point: index i is visible while i is less than PlayerControl.self.UIHP.
	/// </summary>
	public GameObject[] bloods;
	
	public LayerMask layerMask;
	
	public GameObject[] stars;
	
	public UILabel MagentTime;
	public UILabel AmourTime;
	public GameObject AmourObject;
	
	private float speed;
	
	private bool isMoving = false;
	
	public float delayStartTime;
	public float delayStopTime;
	
	public GameObject attackEffect;
	public GameObject coinSprite;
	/// <summary>
	/// Cached in Awake from coinSprite; UpdateUI replays it only when isCoinUp is set.
	/// </summary>
	private TweenScale ts;
	
	/// <summary>
	/// One-shot flag: UpdateUI plays the coin pop and then clears it, so it must be set again
	/// before each update that should animate.
	/// </summary>
	public bool isCoinUp;
	
	public GameObject hurtEffect;
	public TweenScale tsAttack;
	
	public GameObject esayJoy;

	public UISprite AttackImage;
	public UISprite AttackCD;

	private TmpRecordMgr recoardManager;
	
	/// <summary>
	/// 显示字体
	/// </summary>
	[Header("展示的文字")]
	public string showText ="I Think";
	
	[Header("展示文字控件")]
	public UILabel showTextLabel;

	[Header("展示文字速度")]
	public float showTextDuration=0.3f;
	
	[Header("弹出泡泡速度")]
	public float showPaoDuration=0.5f;
	
	private int curIndex=0;
	
	private bool isNext=false;
	
	[Header("静止时间(静止多长时间人物冒泡)")]
	public float staticTime = 10f;
	
	/// <summary>
	/// Holds the configured per-character delay so that CutDownShow can restart the countdown after
	/// each character.
	/// </summary>
	private float recordShowTextDuration;
	
	private bool isCanShow;
	/// <summary>
	/// 泡泡
	/// </summary>
	[Header("弹出的泡泡")]
	public GameObject[] paopaoList;
	
	private int curPaoIndex;
	
	/// <summary>
	/// Holds the configured idle time so that TriggerShow can restore staticTime after it runs out.
	/// </summary>
	private float recoreStaticTime;

	/// <summary>
	/// The heart chosen by UpdateBlood(true); UpdateEffect and destoryEffect read it after the
	/// animation delay.
	/// </summary>
	private GameObject changeHeart=null;

	private bool toggleTxt;
	
	void Awake()
	{
		self = this;
		recoardManager = TSingleton<TmpRecordMgr>.Instance;	
		recoardManager.playerStat.statEvent += UpdateUI ;
		UpdateUI();
		UpdateBlood(false);
        // UpdateUI above uses ts only when isCoinUp is true, so that flag must stay false until
        // this assignment has run.
        ts = coinSprite.GetComponent<TweenScale>();
		InitStaticEffect();
	}
	public void ChangeAttackImage()
	{
		AttackImage.spriteName = "榛果";
		AttackImage.MakePixelPerfect();
	}
	/// <summary>
	/// 是否显示发射按钮
	/// </summary>
	public void initBtnEnable()
	{
        // In a test game the throw button is left as it is and the hearts are not redrawn.
        if (CameraControl.self != null && CameraControl.self.IsTestGame)
        {
            return;
        }
		LevelData ldat = ConfigManager.Instance.GetLevelConfig(recoardManager.CurrentMission);
		// On these two scenes the throw button appears only when no "GuideAttack" object exists or
		// GuideControl reports an active demo control; on every other scene it is always shown.
		if (ldat.scname == "test1" ||  ldat .scname =="game02" )
		{
			GameObject guideAttack = GameObject.Find("GuideAttack");
			throwButton.SetActive(guideAttack == null || GuideControl.GetInDemoControl()!=null);
		}
		else
		{
			throwButton.SetActive(true);
		}
		UpdateBlood(false);
	}
	void OnEnable()
	{
		InitPlayer.touch.SetActive(true);
		// Resets the first three stars only, so stars needs at least three entries; UpdateGrid
		// turns them back on up to the earned count.
		for (int i = 0; i < 3; i++ )
		{
			stars[i].SetActive(false);
		}
		coinLabel.text = "X " + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
		
		UpdateUI();
		// The boss UI is shown while this panel is enabled and hidden again in OnDisable.
		UIManager.instance.ShowBossUI();

		ChangeAttackImage();
	}
	
	void OnDisable()
	{
		if(InitPlayer.touch != null)
		{
			InitPlayer.touch.SetActive(false);
		}
		
		UIManager.instance.HideBossUI();
		// Releasing movement here stops the player from walking on in the last held direction
		// while the HUD is hidden, for example during a pause.
		OnControlButtonRelease();
	}
	
	void Update () 
	{
		UpdateControl();
		UpdateAttackCD();
	}
	
	private void UpdateAttackCD()
	{
		// While a player exists, the attack cooldown sprite stays hidden and the nut label is
		// forced visible on every frame.
		if (PlayerControl.self)
		{
			AttackCD.gameObject.SetActive(false);
			
			if (nutCountLabel.gameObject.activeSelf == false)
				nutCountLabel.gameObject.SetActive(true);
		}
	}
	
	void FixedUpdate () 
	{
		UpdateGrid();
	}
    
	void UpdateControl()
	{
        // All control input is ignored while a slide is in progress or while time is frozen.
        if (PlayerControl.self.slideStopTime != 0) return;
        if (Time.timeScale == 0) return;
		
		isMoving = false;
				
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			WDebug.WLog("Input.GetKeyDown");
            // Escape does not pause while the death panel is showing or a demo is running.
            if (UIManager.instance.GetPanel("DieOverPanel") != null && UIManager.instance.GetPanel("DieOverPanel").activeSelf)
            {
                return;
            }

            if (DemoPanel.isInDemo())
            {
                return;
            }
			OnPause();
		}
		
		PhyCollder();
	}

	void PhyCollder()
	{
        // Casts from the UI camera through the pointer position; a running demo skips the test.
        Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;

        if (DemoPanel.isInDemo()) return;

        if (Physics.Raycast(ray, out hit))
        {
			if(hit.collider.gameObject == leftButton)
			{
				isMoving = true;
			}
			else if(hit.collider.gameObject == rightButton)
			{
				isMoving = true;
			}
			else if(hit.collider.gameObject == jumpButton)
			{
				//如果没产生飞行状态，不需要触发按钮
				if(!PlayerControl.self.flight.flightEnable)
				{
					return;
				}
			}
			else if(hit.collider.gameObject == throwButton)
			{
				
			}
        }
	}
	
	public void UpdateBlood(bool isHurt)
	{
		// Example: with three hearts and UIHP dropping to 2, a hurt call picks bloods[2] (the
		// heart just lost) and animates it before UpdateEffect redraws the row. A coroutine cannot
		// start on an inactive object, so an inactive panel, a non-hurt call or an out-of-range hp
		// simply sets hearts 0..hp-1 visible.
		int hp = PlayerControl.self.UIHP;
		if(isHurt == true && hp<bloods.Length && transform.gameObject.activeSelf)
		{
			changeHeart= bloods[hp];
			StartCoroutine(UpdateEffect());
		}
		else
		{
			for(int i = 0; i < bloods.Length; i ++)
			{
				bloods[i].SetActive((i < hp));
			}
		}
	}
	
	public void UpdateBlood()
	{
		// This overload hides every heart, whatever the HP.
		for(int i = 0; i < bloods.Length; i ++)
		{
			bloods[i].SetActive(false);
		}
	}

    IEnumerator UpdateEffect()
    {
        // Replays the heart's scale tween from its start and waits 0.5 s of scaled time. Unless
        // the player died during the wait, it then redraws the hearts from the current UIHP and
        // spawns the hurt effect at the lost heart.
        TweenScale t = changeHeart.GetComponent<TweenScale>();
        t.enabled = true;
        t.ResetToBeginning();
        t.PlayForward();
		yield return new WaitForSeconds(0.5f);

		if( PlayerControl.self.isPlayerDead ==false)
		{

	        for (int i = 0; i < bloods.Length; i++)
	        {
	            bloods[i].SetActive((i < PlayerControl.self.UIHP));
	        }
        	destoryEffect();
		}
    }
	
	private void destoryEffect()
	{
        GameObject go = Instantiate(hurtEffect, changeHeart.transform.position, Quaternion.identity);
        // The spawned effect is destroyed after one second.
        DestroyObject(go, 1f);
    }
	
	public void OnJump()
	{
		// When jumping is allowed, a 0.1 jump request goes through wantedJumpTime. Otherwise, if
		// flight is enabled, the press holds flight and enters the double-jump guide.
		if(PlayerControl.self.isCanJumpOrThrow())
		{
			WDebug.WLog("玩家跳跃");
			PlayerControl.self.wantedJumpTime = 0.1f;
		}
		else
		{
			if(PlayerControl.self.flight.flightEnable)
			{
				WDebug.WLog("触发jumpButton");
				PlayerControl.self.flight.isFlightPressed = true;
				GuideControl.Enter(GuideControl.GuideType.DoubleJump);
			}
		}
	}
	
	public void OnJumpRelese()
	{
		if(PlayerControl.self.flight.flightEnable)
		{
			PlayerControl.self.flight.isFlightPressed = false;
		}
	}
	
	public void OnThrow()
	{
		if(PlayerControl.self.isCanJumpOrThrow())
		{
			PlayerControl.self.ApplyThrow();
		}

	}

	public void OnPause()
	{
        // Pausing is refused while the player is dead, and for 5 seconds after
        // playerStat.gameTime: with gameTime 10, a press at Time.time 14 is ignored and one at
        // 15.1 pauses.
        if (GameState.state == eGameState.dead)
        {
            return;
        }

		if((Time.time - recoardManager.playerStat.gameTime) > 5)
		{
            // Prevents a second pause when time is already frozen.
            if (Time.timeScale == 0) return;
            Time.timeScale = 0;
			
			// The HUD hides itself; OnResume, here or in PausePanel, shows "game_running" again.
			gameObject.SetActive(false);
			
			UIManager.instance.ShowPanel("game_PAUSE", 100, true);
		}
	}
	
	public void OnResume()
	{
		Time.timeScale = 1;
		UIManager.instance.HidePanel("game_PAUSE", false);
		UIManager.instance.ShowPanel("game_running", 0, true);
	}
	
	public void GameOver()
	{
		UIManager.instance.HidePanel("game_running", false);
		
		// When IsHasRoleLevelMoreThan2 returns false, DieOver3Panel opens at depth 0; otherwise
		// DieOverPanel opens at depth 100.
		if (GameRecordUtil.IsHasRoleLevelMoreThan2() == false)
		{
            WDebug.WLog("第一次");
			UIManager.instance.ShowPanel("DieOver3Panel",0, true);
		}
		else
		{
			UIManager.instance.ShowPanel("DieOverPanel", 100, true);
		}
	}
	
	public void InitOver()
	{
		gameObject.SetActive(true);
	}
	
	public void GameComplete()
	{
		UIManager.instance.HidePanel("game_running", false);
		UIManager.instance.ShowPanel("game_COMPLETE", 100, true);
	}
	
	public void UpdateUI()
	{
		if(isCoinUp)
		{
		  ts.ResetToBeginning();
		  ts.PlayForward();
		}
        coinLabel.text = "X " + GameRecordUtil.GetCurrency(UICurrencyType.Coin);

		// A NutCount of -999 blanks the label; any other value is shown as its number.
		if (recoardManager.playerStat.NutCount == -999)
			nutCountLabel.text = string.Empty;
		else
        	nutCountLabel.text = string.Empty + recoardManager.playerStat.NutCount;
		isCoinUp = false;
	}
	
	public void ActiveArmor()
	{
		// Gives 5 seconds of invincibility, shown by UpdateGrid, and lowers the saved "Armor"
		// count by one.
		PlayerControl.self.invincibleStopTime = 5;
		DataUtil.SetInt("Armor",DataUtil.GetInt("Armor")-1);
		UpdateUI();
	}
	
	public void ActiveMagnet()
	{
		// With a magnet in stock, it grants 5 seconds of magnet, spends one and records it as a
		// cost item. Otherwise it starts a purchase of 10 magnets and freezes time 0.1 s later;
		// Invoke counts scaled time, so the freeze happens only while time is running.
		if ( GameRecordUtil.GetCurrency(UICurrencyType.Tools2_Magnet ) > 0)
		{
			PlayerControl.self.magnetTime = 5;
			GameRecordUtil.AddCurrency(UICurrencyType.Tools2_Magnet, -1, UICurrencyType.None);
			recoardManager.AddCostItem((int)UICurrencyType.Tools2_Magnet, 1);
			UpdateUI();
		}
		else
		{
			Invoke("SetTimePause",0.1f);
			GameRecordUtil.BuyCurrency(UICurrencyType.Tools2_Magnet, 10, true);
		}
	}
	
	
	
	public void SetTimePause()
	{
		Time.timeScale = 0;
	}
	
	public void OnPetSkill()
	{
		
	}
	
	void UpdateGrid()
	{
		MagnetCDbutton.SetActive( PlayerControl.self.magnetTime > 0 );
		
		// The armor text always pads to one digit: 4.7 seconds shows "00:04". The magnet text pads
		// below 10: 12.3 shows "00:12" and 7.9 shows "00:07".
		int t = (int)PlayerControl.self.invincibleStopTime;

		AmourObject.SetActive(t>0);
		
		if(AmourTime.gameObject.activeSelf)
		{
			AmourTime.text="00:0"+t;
		}
		
		if(MagentTime.gameObject.activeSelf)
		{
			int  m= (int)PlayerControl.self.magnetTime ;
			if(m >=10)
			{
				MagentTime.text ="00:"+m.ToString();
			}else
			{
				MagentTime.text ="00:0"+m.ToString();
			}
		}
		
		// Stars are only switched on here, never off, and Star must not exceed stars.Length.
		for(int i = 0; i < recoardManager.Star; i ++)
		{
			stars[i].SetActive(true);
		}
	}
	public void CheckBoss(Transform bossTrans)
	{
	}
    public void DisableUI()
    {
        PlayerControl.self.speed = 0;
        PlayerControl.self.flight.isFlightPressed = false;
        gameObject.SetActive(false);

		// Also cancels any pending heart or coin-flash coroutine.
		StopAllCoroutines();
    }
    public void flshLabel()
    {
        StartCoroutine(flash());
    }
    public IEnumerator flash()
    {
        // Three cycles of flashColor then white, each phase lasting flashTime; with the default
        // 0.5 the flash lasts 3 seconds of scaled time.
        for (int i = 0; i < 3; i++)
        {
            coinLabel.color = flashColor;
            yield return new WaitForSeconds(flashTime);
            coinLabel.color = Color.white;
            yield return new WaitForSeconds(flashTime);
        }
    }

    public void ShowUIJoyStick(bool pShow)
    {
    }

    public void OnGUI()
	{
	}
    public void OnRightButtonPress()
    {
        // Pressing a side button sets the move direction; OnControlButtonRelease returns it to
        // Stop.
        MoveController.self.isInMove = true;
        MoveController.self.playerMoveControl = PlayerMoveControl.Right;
    }
    public void OnControlButtonRelease()
    {
        MoveController.self.isInMove = false;
        MoveController.self.playerMoveControl = PlayerMoveControl.Stop;
    }
    public void OnLeftButtonPress()
    {
        MoveController.self.isInMove = true;
        MoveController.self.playerMoveControl = PlayerMoveControl.Left;
    }

	/// <summary>
	/// 打字文字效果
	/// </summary>
	private void InitStaticEffect()
	{
		// Saves the configured timings so that the countdowns can be restored after they run down.
		recoreStaticTime = staticTime; 
		recordShowTextDuration = showTextDuration;
	}
	
	private bool isShowOver=false;

	/// <summary>
	/// 静止状态显示
	/// </summary>
	private void ShowStaticEffctt()
	{
		// Each call either counts down the per-character delay or, once it has elapsed, appends
		// the next character of showText. After the last character it stops and sets isShowOver
		// until ShowPaoPao's completion enables it again. Example: "I Think" has 7 characters, so
		// at 0.3 s each the typing takes about 2.1 s of calls.
		if(isCanShow==false)
		{
			return;
		}
		if (isNext)
		{
			WDebug.WLog(curIndex, showText.ToCharArray().Length, isNext);
			if (curIndex < showText.ToCharArray().Length)
			{
				showTextLabel.text += showText.ToCharArray()[curIndex];
				curIndex++;
				isNext = false;
			}
			else
			{
				isCanShow=false;
				isNext=false;
				isShowOver = true;
				WDebug.WLog("展示完毕");
			}


		}
		else
		{
			CutDownShow();
		}
	}
	/// <summary>
	/// 倒计时函数
	/// </summary>
	private void CutDownShow()
	{
		WDebug.WLog("读写文字倒计时");
		// When the countdown reaches zero it marks the next character as due and restarts at the
		// full delay.
		showTextDuration -= Time.deltaTime;
		if (showTextDuration <= 0)
		{
			isNext=true;
			showTextDuration=recordShowTextDuration;
		}
	}
	
	bool haveTriggered=false;
	
	/// <summary>
	/// 触发展示
	/// </summary>
	private void TriggerText()
	{
		// Clears the text and collapses every bubble to zero scale, so the pop-in always starts
		// from nothing.
		curPaoIndex=0;
		showTextLabel.text=string.Empty;
		for(int i=0;i<paopaoList.Length;i++)
		{
			paopaoList[i].transform.localScale=Vector3.zero;
		}
		ShowPaoPao();
	}
	
	private void ShowPaoPao()
	{
		
		WDebug.WLog("ShowPaoPao");
		// Each bubble scales from 0 to 1 with a bounce, and its completion starts the next one.
		// After the third, typing is enabled from the first character, so paopaoList needs at
		// least three entries.
		paopaoList [curPaoIndex].transform.DOScale (1f, showPaoDuration).SetEase (Ease.OutBounce).OnComplete (delegate {
			curPaoIndex++;
			if(curPaoIndex<3)
			{
				ShowPaoPao();
			}
			else
			{
				isCanShow=true;
				curIndex=0;
			}
		});
	}
	private bool IsPlayerMove()
	{
		// True only when a player exists and its MoveSpeed is not zero.
		if(PlayerControl.self && PlayerControl.self.MoveSpeed!= Vector3.zero)
		{
			return true;
		}
		return false;
	}
	void TriggerShow()
	{
		// Idle time is counted down only while the player stands still, and it is not reset by
		// movement: with staticTime 10, standing 6 s, moving, then standing 4 s more fires the
		// bubbles. On the first moving frame the bubbles and text are hidden once; haveTriggered
		// stops that from repeating every frame.
		if(IsPlayerMove()==false)
		{
			haveTriggered=false;
			staticTime -=Time.deltaTime;
			if(staticTime<=0)
			{
				staticTime = recoreStaticTime;
				TriggerText();
			}
		}
		else if(haveTriggered==false)
		{
			haveTriggered =true;
			curPaoIndex=0;
			for(int i=0;i<paopaoList.Length;i++)
			{
				paopaoList[i].transform.localScale=Vector3.zero;
			}
			showTextLabel.text=string.Empty;
		}
	}
	
	
    
    
}
