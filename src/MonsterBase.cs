/*
 * Provides shared monster state for subclasses: hp, a hurt cooldown, facing relative to the
 * player, and sound playback. _Awake and _Update are ordinary virtual methods, not Unity messages,
 * so a subclass must call them itself. _Update refreshes the player position and facing, then
 * advances the hurt cooldown that TakeHurt starts.
 */
using UnityEngine;

public class MonsterBase : MonoBehaviour
{
    #region 怪物动画状态方向与距离

    [Header("是否需要判断位置")]
    public bool isNeedTurn;
    /// <summary>
    /// Set to 1 when the monster is right of the player, otherwise 0, cast to MonsterDirection;
    /// updated only with isNeedTurn.
    /// </summary>
    protected MonsterDirection curMonsterDirection;
    protected float distanceToPlayer;

    #endregion

    #region 怪物血量与受伤间隔

    [Header("怪物血量")]
    public int MonsterHP;
    [Header("是否需要受伤倒计时")]
    public bool isNeedHurtCutdonw;
    [Header("怪物受伤间隔")]
    public float monsterHurtDuriton;
    [Header("是否需要怪物受伤打断攻击")]
    public bool isNeedHurtBreak;
    /// <summary>
    /// The original hurt duration, kept so the countdown can be refilled.
    /// </summary>
    private float recordHurtTime;
    protected bool isHutring;
    [Header("怪物死亡后模型消失时间")]
    public float deadDelayTime;
    protected bool isMonsterDead;

    #endregion

    #region 怪物音效播放

    [Header("怪物音效播放器")]
    public AudioSource monsterAdSource;

    [Header("怪物受伤音效")]
    public AudioClip hurtClip;

    [Header("怪物攻击音效")]
    public AudioClip atkClip;

    [Header("怪物死亡音效")]
    public AudioClip deadClip;

    private AudioClip curClip;

    #endregion

    #region 怪物基类方法

    protected Vector3 playerPosition;

    public virtual void _Awake()
    {
        InitBaseMonster();
    }

    public virtual void _Update()
    {
        GetMonsterDirection();
        CutdownHurtTime();
    }

    void InitBaseMonster()
    {
        recordHurtTime = monsterHurtDuriton;
    }



    void GetMonsterDirection()
    {
        if (PlayerControl.self)
        {
            // Updated every _Update whenever a player exists, even when isNeedTurn is off.
            playerPosition = PlayerControl.self.roleSkin.transform.position;//获取玩家角色位置
            if (isNeedTurn)
            {
                // Equal x gives 0.
                curMonsterDirection = (MonsterDirection)(transform.position.x - playerPosition.x > 0 ? 1 : 0);//计算怪物方向
                distanceToPlayer = Vector3.Distance(transform.position, playerPosition);//怪物与玩家的距离
            }
        }


    }

    void CutdownHurtTime()
    {
        if (isNeedHurtCutdonw && isHutring)
        {
            // monsterHurtDuriton itself is the running countdown; a duration of 1 blocks hits for
            // one second of _Update time.
            monsterHurtDuriton -= Time.deltaTime;
            if (monsterHurtDuriton <= 0)
            {
                monsterHurtDuriton = recordHurtTime;
                isHutring = false;
            }
        }
    }

    /// <summary>
    /// Takes one hp unless already hurting or dead, plays the hurt or death sound, and removes the
    /// monster deadDelayTime after death. The hurt window lasts only with isNeedHurtCutdonw.
    /// A stomp (isStep) that is taken bounces the player, as Monster.OnStepHit does.
    /// Returns whether the hit was taken.
    /// </summary>
    protected bool TakeHurt(bool isStep)
    {
        if (isHutring || isMonsterDead)
        {
            return false;
        }
        isHutring = isNeedHurtCutdonw;
        MonsterHP--;
        isMonsterDead = MonsterHP <= 0;
        // On the killing hit, the death sound plays instead of the hurt sound.
        PlayMonsterMusic(isMonsterDead ? MonsterMusicType.死亡 : MonsterMusicType.受伤);
        if (isMonsterDead)
        {
            // With MonsterHP 1, the first hit kills, and the object stays deadDelayTime seconds
            // before removal.
            Destroy(gameObject, deadDelayTime);
        }
        if (isStep)
        {
            PlayerControl.self.ApplyStep();
            PlayerControl.self.OnBounce(PlayerControl.self.jumpSpeed);
        }
        return true;
    }

    #region 怪物音效参数
    protected void PlayMonsterMusic(MonsterMusicType musicType)
    {
        switch (musicType)
        {
            case MonsterMusicType.攻击:
                curClip = atkClip;
                break;
            case MonsterMusicType.受伤:
                curClip = hurtClip;
                break;
            case MonsterMusicType.死亡:
                curClip = deadClip;
                break;
        }
        // Nothing plays when the chosen clip or the audio source is missing.
        if (curClip != null && monsterAdSource)
        {
            GameTools.PlayEff(monsterAdSource, curClip);
        }
    }
    #endregion
    #endregion

}
