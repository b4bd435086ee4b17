/*
 * Runs a patrolling, chasing or shooting enemy from FixedUpdate. Motion is written to the
 * rigidbody only while the Animator is in the Walk state. Knockback decays after a hit, the hurt
 * state flashes by toggling body objects, and the model turns smoothly. Hits arrive through OnHit,
 * OnStepHit, HeadHit and the OnExplode overloads; each takes one hp unless hurtTime is still
 * running. At zero hp, OnDead disables the colliders and awards score; FixedUpdate then hides the
 * model, drops a coin and destroys the object after deadFadeTime. Shooting monsters cycle through
 * OnAttack, a windup countdown and Shoot. Adsorption and an init delay freeze FixedUpdate
 * entirely, and ResetState restores the monster for a replay.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every monster: false stops patrol and chase walking for all of
    /// them at once.
    /// </summary>
    public static bool isCanWalk = true;
    public int maxHP = 100;
    private int hp;
    public float force = 0;
    /// <summary>
    /// float.MinValue means no knockback. OnHit sets it to 0, and FixedUpdate advances it until it
    /// reaches backTime.
    /// </summary>
    private float curBackTime = float.MinValue;
    public float backTime;
    public Vector3 backAddForce = new Vector3(0, 0, 0);
    public int direction = 1;
    public float deadFadeTime = 10;
    public int score = 10;
    public int bounceForce = 30;
    public bool doTurn;
    public bool isAttack = false;
    private bool isDead;
    private bool isDeadShown;
    public float watchRadius = 5f;
    /// <summary>
    /// Starts at 0.5, so hits are refused until FixedUpdate has counted this down; each accepted
    /// hit refills it from hurtLastTime.
    /// </summary>
    private float hurtTime = 0.5f;
    public float hurtLastTime = 5f;
    public float hurtflashStopTime;
    public float hurtflashFadeTime = 0.2f;
    public Collider trigger;
    public Collider triggerAttack;
    public GameObject monster;
    public GameObject effect;
    public Transform effectPivotTrans;
    public Vector3 huetBackVec = new Vector3(10, 0, 0);//受到攻击后的击飞角度
    public AudioClip deadClip;
    public AudioClip hurtClip;
    public AudioClip headHitClip;
    public AudioClip effectClip;
    public AudioClip walkClip;
    /// <summary>
    /// Runs from 0 to 1: 1 means settled facing direction 1, 0 means settled facing -1. Values in
    /// between mean mid-turn.
    /// </summary>
    private float turnTime = 0;
    private int hitLeftHash = Animator.StringToHash("IsHitLeft");
    private int hitRightHash = Animator.StringToHash("IsHitRight");
    private int hurtHash = Animator.StringToHash("IsHurt");
    private int deadHash = Animator.StringToHash("IsDead");
    private int directionHash = Animator.StringToHash("Direction");
    /// <summary>
    /// Full-path hashes, compared against fullPathHash and passed to Animator.Play.
    /// </summary>
    private int walkHash = Animator.StringToHash("Base Layer.Walk");
    private int hurtStateHash = Animator.StringToHash("Base Layer.Hurt");
    private int attackHash = Animator.StringToHash("Base Layer.Attack");
    private int idleHash = Animator.StringToHash("Base Layer.Idle");
    public float attackRange = 10f;
    Animator animator;
    Vector3 startPosition;
    public bool doChase = false;
    [Header("是否需要小怪移动")]
    public bool needMonsterWalk = true;
    private bool isHurt;
    private bool isFind;
    public bool dropBigCoin;
    public GameObject[] bodys;
    //=====
    /// <summary>
    /// 是否是射击小怪
    /// </summary>
    public bool isShootMonster;
    /// <summary>
    /// 射击CD
    /// </summary>
    public float shootCD;
    /// <summary>
    /// 计算攻击cd
    /// </summary>
    private float mShootCD;
    /// <summary>
    /// 开始攻击时间，从开始攻击到真正出射击子弹的时间
    /// </summary>
    public float startAttackTime;
    /// <summary>
    /// 计算真正开始攻击时间
    /// </summary>
    private float mStartAttTime;
    /// <summary>
    /// 攻击方向，
    /// </summary>
    private int mAttackDir = 0;
    /// <summary>
    /// 射击出来的子弹，出生点偏移
    /// </summary>
    public Vector3 shootSwift;
    /// <summary>
    /// 射击子弹方向
    /// </summary>
    public Vector3 shootDirection;
    /// <summary>
    /// 射击力量
    /// </summary>
    public float shootForce;
    /// <summary>
    /// 射击声音
    /// </summary>
    public AudioClip shootSound;
    /// <summary>
    /// 射击子弹Prefab
    /// </summary>
    public GameObject shootPrefab;
    /// <summary>
    /// 攻击点预制体
    /// </summary>
    public GameObject hitPoint;
    /// <summary>
    /// 怪物刚体
    /// </summary>
    public Rigidbody mRigidbody;//GetComponent比较慢，这里直接声明

    #region 怪物受到爆炸初始化
    /// <summary>
    /// Set by SetMonsterInitTime; while positive, FixedUpdate only counts it down and does nothing
    /// else.
    /// </summary>
    [Header("初始化时间用于怪物初始化")]
    private float initTime;
    #endregion

    #region 怪物受到爆炸吸取
    /// <summary>
    /// Set by InitAdsored; while true, FixedUpdate returns at once.
    /// </summary>
    private bool isAdsorbed;
    #endregion

    
    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        startPosition = transform.position;
        mRigidbody = GetComponent<Rigidbody>();
        isFind = false;
        // The walk loop starts only if a clip is set and effect volume is above 0 when Awake runs.
        if ((walkClip != null) && GameRecordUtil.EffectVolumn > 0)
        {
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().clip = walkClip;
            GetComponent<AudioSource>().Play();
        }
        hp = maxHP;
        isAttack = false;
    }


    /// <summary>
    /// Reports false only when turnTime is within 1e-6 of the end matching the current direction,
    /// e.g. direction 1 with turnTime 0.9999995.
    /// </summary>
    bool isInTurning()
    {
        if (direction == 1)
        {
            if (Mathf.Abs(turnTime - 1) < 0.000001f)
            {
                return false;
            }
        }
        if (direction == -1)
        {
            if (Mathf.Abs(turnTime) < 0.000001f)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 怪物自己写的物理运动和动画播放
    /// </summary>
    void FixedUpdate()
    {
		#region 怪物爆炸后初始化时间
		// deltaTime is the fixed step here, so a delay of 1 freezes the monster for one second of
		// physics time.
		if(initTime > 0)
        {
            initTime -= Time.deltaTime;
            return;
        }
        #endregion
        #region 怪物吸附过程
        if (isAdsorbed)
        {
            return;
        }
        #endregion
        // The shooter logic runs only while the body trigger is enabled and hp is positive.
        if (isShootMonster && trigger.enabled && this.hp > 0)
        {
            //射击小怪Alien
            if (PlayerControl.self && Mathf.Abs(PlayerControl.self.transform.position.x - this.transform.position.x) < attackRange && !isHurt)
            {
                //当玩家在射击小怪警戒线以内,并且射击小怪不是处于被击打状态
                if ((PlayerControl.self.transform.position.x - this.transform.position.x) * direction >= 0)
                {
                    //并且玩家的X方向和射击小怪面的方向一致则可以开始射击准备，不一致则转身到正确方向的。
                    if (this.mShootCD <= 0)
                    {
                        // With shootCD 2 and startAttackTime 0.5, Shoot fires 0.5 s after this,
                        // and the next attack comes no sooner than 2 s later.
                        OnAttack();
                        mStartAttTime = this.startAttackTime;
                        this.mShootCD = shootCD;
                    }
                }
                else
                {
                    //玩家不在警戒线前方，需要转身
                    if (!isInTurning())
                    {
                        // The monster turns only after the previous turn has settled; otherwise it
                        // would flip direction on every step while the player is behind it.
                        isAttack = false;
                        this.animator.Play(walkHash);
                        doChase = false;
                        OnTurn();
                    }

                }
            }
            else
            {
                // The player is out of range or the monster is hurt, so it drops out of any attack
                // back to walking.
                if (isAttack)
                {
                    isAttack = false;
                    this.animator.Play(walkHash);
                    doChase = false;
                }
            }
        }
        #region 游戏结束杀死所有怪物
        // Deactivates the object, but the rest of this step still runs.
        if (GameState.state == eGameState.mission_complete)
        {
            this.gameObject.SetActive(false);
        }
        #endregion


        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
        // A disabled trigger marks a dead or absorbed monster; only the death and fade handling
        // below runs.
        if (!trigger.enabled)
        {
            if (animState.IsTag("Dead") || isDead)
            {
                // For a Dead-tagged state or once isDead is set, the model hides when the current
                // state's normalizedTime passes 0.8. isDeadShown makes this happen once.
                if (animState.normalizedTime > 0.8f && !isDeadShown)
                {
                    isDeadShown = true;
                    monster.SetActive(false);
                    CreateBigCoin();
                    if (effect)
                    {
                        effect.transform.position = effectPivotTrans.position;
                        effect.SetActive(true);
                    }
                }

            }
            // Counts from the moment the trigger is disabled; with the default of 10, the object
            // is destroyed 10 seconds later.
            deadFadeTime -= Time.deltaTime;
            if (deadFadeTime < 0)
            {
                Destroy(this.gameObject);
            }
            return;
        }

        CheckPlayer();

        // The knockback phase, active only after OnHit sets curBackTime to 0 and backTime is
        // positive.
        if (curBackTime >= 0 && backTime > 0)
        {
            curBackTime += Time.deltaTime;


            // Lerps the current velocity rather than the starting one, so x decays faster than
            // linearly. With backTime 0.5 and a 0.02 step, t rises by 0.04 per step.
            float curVX = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            // Gravity of 9.8 is applied by hand here, and z is zeroed to keep movement on the
            // plane.
            float newVy = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(curVX, newVy, 0);
            if (curBackTime >= backTime)
            {
                curBackTime = float.MinValue;
            }
        }
        else if (doChase && !isHurt)
        {
            // Direct chase applies once the player has been spotted, the Walk state is playing and
            // no attack is in progress. Rotation eases toward the 2D direction to the player.
            if (isFind && animState.fullPathHash == walkHash && !isAttack)
            {
                Vector3 dir = PlayerControl.self.transform.position - transform.position;
                dir.z = 0;
                dir.Normalize();
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 5);
                // force is multiplied by the step, so force 100 with a 0.02 step gives 2 units per
                // second.
                mRigidbody.velocity = dir * force * Time.deltaTime;
            }
            else
            {
                if (animState.fullPathHash == walkHash && isCanWalk)//并且不是人物攻击状态
                {
                    if (!isAttack && needMonsterWalk)
                    {
                        // y velocity is kept so gravity still acts while patrolling.
                        mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
                    }
                }
            }

        }
        else
        {

            if (animState.fullPathHash == walkHash && isCanWalk)//并且不是人物攻击状态
            {
                if (!isAttack && needMonsterWalk)
                {
                    mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
                }
            }
        }


        hurtTime -= Time.deltaTime;
        if (isHurt && hurtTime > 0)
        {
            // The flash clock runs from positive down to -hurtflashFadeTime and then jumps back to
            // hurtflashFadeTime. Bodies are visible while it is above 0, so a fade time of 0.2
            // gives 0.2 s shown and 0.2 s hidden.
            hurtflashStopTime -= Time.deltaTime;
            if (hurtflashStopTime < -hurtflashFadeTime)
            {
                hurtflashStopTime = hurtflashFadeTime;
            }

            OnFlash(hurtflashStopTime > 0);
        }
        else
        {

            // Outside the hurt window, bodies are forced visible.
            OnFlash(true);
            isHurt = false;
        }

        // A monster at zero hp that still has its trigger (the delayed death in OnHit) skips
        // turning and shooting.
        if (hp <= 0)
        {
            return;
        }

        if (doTurn)
        {
            // The model has yaw 180 at turnTime 0 and 0 at turnTime 1, easing 5×deltaTime of the
            // way toward the target each step.
            turnTime = Mathf.Clamp(turnTime, 0f, 1f);
            animator.transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(180, 0, turnTime), 0);
            turnTime = Mathf.Lerp(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * 5);
        }


        #region 射击小怪
        //计算射击小怪射击CD
        mShootCD -= Time.deltaTime;
        // Keeps the cooldown at 0 once it expires, so the check at the attack start sees it as
        // ready.
        if (mShootCD < 0)
        {
            mShootCD = 0;//射击CD控制在0内
        }
        if (isAttack && isShootMonster)
        {//射击准备
            // The windup set in OnAttack's caller counts down only while isAttacking.
            mStartAttTime -= Time.deltaTime;
            if (mStartAttTime < 0)
            {//射击
                Shoot();
                // MaxValue blocks a second shot until the next attack start resets the windup.
                mStartAttTime = float.MaxValue;
            }

        }
        #endregion
    }

    /// <summary>
    /// Only runs while chasing and not yet found. Once a player-layer collider falls within
    /// watchRadius, isFind stays set.
    /// </summary>
    void CheckPlayer()
    {
        if (!doChase)
        {
            return;
        }
        if (isFind)
        {
            return;
        }
        //检测到主角进入射击小怪警戒线，并开始射击
        Collider[] players = Physics.OverlapSphere(transform.position, watchRadius, Layer.player);
        if (players.Length > 0)
        {
            isFind = true;
        }
    }

    /// <summary>
    /// Turn triggers flip only patrolling monsters; a chasing monster ignores them.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (doChase)
        {
            return;
        }
        if (other.gameObject.layer == Layer.TurnTriggerIndex)
        {
            OnTurn();
        }
    }

    public void OnTurn()
    {
        this.direction = this.direction == 1 ? -1 : 1;
    }

    #region 怪物转身方法
    public void OnReset()
    {
        this.animator.Play(walkHash);
        isAttack = false;

    }
    #endregion

    #region 怪物受伤方法

    public void OnHit()
    {
        WDebug.WLog(ColorDebug.橙, "小怪受伤", transform.name);
        // A hit counts only while the body trigger is on and the hurt window has ended.
        if (trigger.enabled && hurtTime <= 0)
        {
            hp--;
            hurtTime = hurtLastTime;
            isHurt = true;
            curBackTime = 0;
            // Knockback x follows the player's Direction, so the monster flies the way the player
            // faces; curBackTime 0 starts the decay in FixedUpdate.
            mRigidbody.velocity = new Vector3(PlayerControl.self.Direction * backAddForce.x, backAddForce.y, 0);
            if (hp <= 0)
            {
                // The attack trigger goes off at once, but the body trigger stays on until OnDead
                // runs in the delayed callback.
                triggerAttack.enabled = false;
                // Death waits a quarter of the knockback time.
                BackgroundWorker.Instance.Play(0.25f * backTime, delegate
                {
                    // Picks the hit-side flag from the facing; OnDead(true) then skips the death
                    // animation and sound.
                    if (direction == 1)
                    {
                        animator.SetBool(hitLeftHash, true);
                    }
                    else
                    {
                        animator.SetBool(hitRightHash, true);
                    }
                    GameTools.PlayEff(GetComponent<AudioSource>(), effectClip);

                    OnDead(true);
                });

            }
        }


    }

    private void OnRoundBall()
    {
        OnSpinBall();
    }

    private void OnSpinBall()
    {
        // Once the trigger is off (dead or absorbed), spin-ball hits are ignored.
        if (!trigger.enabled)
        {
            return;
        }
        OnHit();
    }

    public void OnExplode()
    {
        OnExplode(null);
    }

    public void OnExplode(ExplodeType et)
    {
        OnExplode(null);
    }

    public void OnExplode(GameObject hitParitcle)
    {
        WDebug.WLog("怪物受到爆炸引起的伤害");
        OnHit();
        // A particle spawns only when a prefab is passed and hitPoint is set.
        if (hitParitcle != null && hitPoint != null)
        {
            Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
        }
    }

    public void OnThrowHit()
    {
        // Counts as a hit without bouncing the player.
        OnStepHit(false);
    }

    public void HeadHit()
    {
        // Damages without bouncing the player, then pops the monster upward with bounceForce as
        // its y velocity.
        OnStepHit(false);
        OnHeadHit();
    }

    public void OnAttack()
    {
        // Skips Play when the attack state is already current, so its animation does not restart.
        if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash != attackHash)
        {
            animator.Play(attackHash);
        }
        isAttack = true;
        doChase = true;
        // The facing at attack start, later handed to the bullet.
        mAttackDir = direction;
    }
    /// <summary>
    /// 结束小怪的攻击
    /// </summary>
    public void EndAttack()
    {
        isAttack = false;
        this.animator.Play(walkHash);
        doChase = false;
    }

    /// <summary>
    /// 小怪被主角跺脚攻击
    /// </summary> 
    public void OnStepHit(bool isStep = true)
    {
        // Uses the same guard as OnHit, but applies no knockback.
        if (!trigger.enabled || hurtTime > 0)
        {
            return;
        }
        hp--;
        if (hp > 0)
        {
            // A non-lethal stomp plays the hurt animation; a lethal one goes through
            // OnDead(false), which plays the death animation and sound.
            animator.SetBool(hurtHash, true);
            hurtTime = hurtLastTime;
            isHurt = true;
            GameTools.PlayEff(GetComponent<AudioSource>(), hurtClip);
        }
        else
        {
            triggerAttack.enabled = false;//can't use trigger or this.collider
            OnDead(false);
        }
        if (isStep)
        {
            // Only a real stomp bounces the player, using this monster's bounceForce.
            PlayerControl.self.ApplyStep();
            PlayerControl.self.OnBounce(bounceForce);
        }
    }

    public void OnFlash(bool isShow)
    {
        for (int i = 0; i < bodys.Length; i++)
        {
            // Null entries in bodys are skipped.
            if (null != bodys[i])
            {
                bodys[i].SetActive(isShow);
            }
        }
    }

    public void OnFallBack()
    {
    }

    public void OnHeadHit()
    {
        mRigidbody.velocity = new Vector3(mRigidbody.velocity.x, bounceForce, mRigidbody.velocity.z);
        GameTools.PlayEff(GetComponent<AudioSource>(), headHitClip);
    }

    /// <summary>
    /// 怪物死亡入口
    /// </summary>
    /// <param name="isDirectDie">Boolean直接死亡</param>
    public void OnDead(bool isDirectDie)
    {
        // Disables the body trigger and collider and makes the rigidbody kinematic, so the corpse
        // neither hurts nor moves. FixedUpdate takes over from here.
        trigger.enabled = false;
        this.GetComponent<Collider>().enabled = false;//死亡后不在有碰撞伤害
        mRigidbody.isKinematic = true;
        PlayerConfig player = ConfigManager.Instance.GetConfig<PlayerConfig>("Player");
        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Score += score;
        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Enemy++;
        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Soul++;
        PlayerControl.self.comboCount++;
        // The combo index is clamped to the sound list, e.g. 5 sounds and comboCount 8 gives index
        // 4.
        GameTools.PlayEff(GetComponent<AudioSource>(), player.comboSounds[Mathf.Clamp(PlayerControl.self.comboCount, 0, player.comboSounds.Length - 1)]);
        if (!isDirectDie)
        {
            animator.SetBool(deadHash, true);
            GameTools.PlayEff(GetComponent<AudioSource>(), deadClip);
        }
        PlayPanel.self.attackEffect.SetActive(false);
        // isDead is set half a second later, which the death branch of FixedUpdate waits for
        // unless the state is tagged Dead.
        BackgroundWorker.Instance.Play(0.5f, delegate
        {
            isDead = true;
        });
    }

    private void CreateBigCoin()
    {
        if (!dropBigCoin)
        {
            return;
        }
        MonsterConfig mc = ConfigManager.Instance.GetConfig<MonsterConfig>("MonsterConfig");
        // The coin spawns at the position plus the config offset and is activated explicitly.
        GameObject go = Instantiate(mc.bigCoin, transform.position + mc.bigCoinShift, Quaternion.identity);
        go.SetActive(true);
    }
    /// <summary>
    /// 游戏重玩重置此小怪的属性，回到初始点
    /// </summary>
    public void ResetState()
    {
        // Restores position, visibility, colliders, physics and the death flags; deadFadeTime
        // returns to its field default of 10.
        transform.position = startPosition;
        gameObject.SetActive(true);
        monster.SetActive(true);
        animator.SetBool(deadHash, false);
        animator.Play(walkHash);
        trigger.enabled = true;
        triggerAttack.enabled = true;
        this.GetComponent<Collider>().enabled = true;
        mRigidbody.isKinematic = false;
        deadFadeTime = 10;
        isDead = false;
        isDeadShown = false;

    }
    #endregion

    /// <summary>
    /// Refills hp to the new maximum.
    /// </summary>
    public void SetHp(int newMaxHP)
    {
        maxHP = newMaxHP;
        hp = maxHP;
    }
    #region 射击小怪方法
    /// <summary>
    /// 小怪射击开始
    /// </summary>
    public void Shoot()
    {
        //1、射击，两种情况，射击子弹realisely，若射击子弹为空，则直接减主角的生命
        if (shootPrefab != null)
        {
            // Works on a local copy, so the field is not changed; shootSwift.x 1 with direction -1
            // spawns 1 unit to the left.
            Vector3 origin = this.shootSwift;
            origin.x *= direction;
            GameObject bullet = Instantiate(shootPrefab, transform.position + origin, shootPrefab.transform.rotation);
            bullet.GetComponent<MonsterBullet>().SetMdir(mAttackDir, 0, 0);
            // A left-facing monster yaws its bullet by 180 degrees.
            if (direction < 0)
            {
                bullet.transform.eulerAngles = bullet.transform.eulerAngles + new Vector3(0, 180.0f, 0);
            }
            // Velocity is shootDirection×shootForce with x mirrored; the shot sound plays only in
            // this case.
            if (null != bullet.GetComponent<Rigidbody>() && !bullet.GetComponent<Rigidbody>().isKinematic)
            {
                Vector3 dir = shootDirection * shootForce;
                dir.x *= direction;
                bullet.GetComponent<Rigidbody>().velocity = dir;
                GameTools.PlayEff(GetComponent<AudioSource>(), shootSound);
            }
        }
        else//2、直接减主角的生命，但是不建议没有子弹，因为射击小怪
        {
            //检测主角是否在eyes的attackRange内，而且还在攻击前方，并且y轴必须持平
            if (Mathf.Abs(PlayerControl.self.transform.position.x - this.transform.position.x) < attackRange)
            {
                //检测是y轴的判定
                if (Mathf.Abs(PlayerControl.self.transform.position.y - this.transform.position.y) < 3)
                {
                    //如果主角和怪物是反方向，则主角受伤
                    if ((PlayerControl.self.transform.position.x - this.transform.position.x) * direction >= 0)
                    {
                        // Without a bullet prefab the shot hits instantly: the player must be
                        // within attackRange in x, within 3 units in y, and in front.
                        PlayerControl.self.OnHurt(direction, false);
                    }
                }
            }

        }
    }
    #endregion

    #region 怪物吸附触发
    /// <summary>
    /// Deactivates both trigger objects and stops the body in place without gravity; isAdsorbed
    /// then freezes FixedUpdate.
    /// </summary>
    public void InitAdsored()
    {
        isAdsorbed = true;
        trigger.gameObject.SetActive(false);
        triggerAttack.gameObject.SetActive(false);
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.useGravity = false;
     
    }
    #endregion

    #region 怪物吸附吸完
    /// <summary>
    /// Disables the monster the same way OnDead does, but awards no score, counters or combo.
    /// </summary>
    public void FinishAdsorbed()
    {
        trigger.enabled = false;
        this.GetComponent<Collider>().enabled = false;//死亡后不在有碰撞伤害
        mRigidbody.isKinematic = true;
        monster.SetActive(false);
    }
    #endregion

    #region 怪物设置初始化时间
    /// <summary>
    /// The default of 0 means no freeze.
    /// </summary>
    public void SetMonsterInitTime(float delayTime = 0)
    {
        initTime = delayTime;
    }
	#endregion
}
