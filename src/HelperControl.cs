/*
 * Drives a helper character that follows the player along x, turns to face it, and throws
 * projectiles at nearby enemies. Each FixedUpdate reads the player's roleSkin position, then
 * IsMove sets the facing sign and decides between walking (FllowerPlayer) and idling (the
 * PlayerIdel coroutine). Turning, attacking and enemy checks wait until InitMove has set isMove,
 * initTime seconds after Start. An attack needs both the interval countdown (AttackCutdown) and an
 * enemy in range (CheckEnemy). It then raises the animator's attack flag, and the projectile is
 * spawned separately through HelperOnAttack. Instance is the shared handle other scripts use to
 * reach this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HelperControl : MonoBehaviour
{

    private static HelperControl instance;

    /// <summary>
    /// Assigned only in InitHelper during Start, so it stays null until this component's Start has
    /// run.
    /// </summary>
    public static HelperControl Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    #region 助战角色动画控制器
    [Header("助战角色动画控制器")]
    public Animator helperAnimator;
    #endregion

    #region 助战角色动画信息控制器
    private AnimatorStateInfo helperAniInfo;
    private bool isInTransition;
    #endregion

    #region 助战角色动画参数
    [Header("移动速度")]
    public float moveSpeed;

    [Header("初始化时间(用于同步入场动作)")]
    public float initTime;

    [Header("距离玩家多少米时跟随玩家")]
    public float moveDistance;
    #endregion

    #region 助战角色攻击动画参数
    [Header("助战角色攻击间隔")]
    public float attackInterval;

    [Header("检测敌人半径")]
    public float checkEnemyRadius;
    [Header("检测敌人的层级")]
    public LayerMask checkLayerMask;

    [Header("助战角色攻击物体预制体")]
    public GameObject attackPrefab;

    [Header("攻击预制体初始生成位置(用于同步攻击动作)")]
    public Vector3 attackFirstPos;

    [Header("攻击预制体发射速度")]
    public Vector3 attackSpeed;
    #endregion

    #region 助战角色跳跃动画参数

    [Header("助战角色在距离玩家Y轴多少距离时跟随玩家跳跃")]
    public float YDistance;

    [Header("助战角色跳跃速度")]
    public float jumpSpeed;
    [Header("是否助战角色在空中")]
    public bool isHelperInAir;


    #endregion

    #region 助战角色动画状态变量

    /// <summary>
    /// +1 when the player is to the right, -1 otherwise; recomputed every physics step and used to
    /// sign movement, rotation and projectile offsets.
    /// </summary>
    private int moveDirction;
    private bool isMove;

    private int recordHelpDirction;
    /// <summary>
    /// True while no turn tween is running; a new half turn can start only after the DOTween
    /// completion callback sets it back.
    /// </summary>
    private bool isRorateDown = true;

    private bool isAttacking;
    /// <summary>
    /// The inspector value of attackInterval, kept so the countdown can be refilled after each
    /// attack.
    /// </summary>
    private float recordAttackInterval;

    private Collider[] checkEnemyList;
    private bool isNeedAttack;

    private Vector3 playerPosition;

    private float preHelpJumpY;
    private bool isHelperJump;
    #endregion

    #region 助战角色动画参数控制哈希
    private int helperMoveHash = Animator.StringToHash("HelperSpeed");
    private int helperAttackHash = Animator.StringToHash("HelperAttack");
    private int helperDeadHash = Animator.StringToHash("HelperDead");
    private int helpJumpHash = Animator.StringToHash("HelperJump");
    #endregion

    /// <summary>
    /// Tracks whether the speed parameter is currently 1, so walk and idle write the animator only
    /// when the state changes.
    /// </summary>
    private bool isSetHelperSpeed;

    # region 助战角色动画控制完成方法

    void Start()
    {
        InitHelper();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        playerPosition = PlayerControl.self.roleSkin.transform.position;
        if (IsMove())
        {
            WDebug.WLog("助战角色移动");
            FllowerPlayer();
        }
        else
        {
            // Started by name so that FllowerPlayer's StopCoroutine("PlayerIdel") can cancel it;
            // it does nothing unless the speed was set.
            StartCoroutine("PlayerIdel");
        }

        // False until InitMove finishes, so the helper neither turns nor attacks during its
        // entrance.
        if (isMove)
        {
            HelperTurn();
            HelperAttack();
            CheckEnemy();

        }
    }
    #endregion

    # region 助战角色动画控制逻辑

    private void InitHelper()
    {
        instance = this;
        moveDirction = 1;
        recordHelpDirction = moveDirction;
        recordAttackInterval = attackInterval;
        StartCoroutine(InitMove());
    }

    private void FllowerPlayer()
    {
        if (!isSetHelperSpeed)
        {
            StopCoroutine("PlayerIdel");
            helperAnimator.SetFloat(helperMoveHash, 1);
            isSetHelperSpeed = true;
        }
        // Not scaled by time: moveSpeed 0.1 with direction -1 moves 0.1 units left per physics
        // step.
        transform.Translate(Vector3.right * moveSpeed * moveDirction, Space.World);
    }

    private IEnumerator PlayerIdel()
    {
        if (isSetHelperSpeed)
        {
            // Delays the reset to a later frame, so a follow in the meantime can stop the
            // coroutine before speed drops to 0.
            yield return new WaitForSeconds(0);
            WDebug.WLog("助战角色待机", transform.position);
            helperAnimator.SetFloat(helperMoveHash, 0);
            isSetHelperSpeed = false;
        }
    }

    private IEnumerator InitMove()
    {
        yield return new WaitForSeconds(initTime);
        isMove = true;
        WDebug.WLog("助战角色死亡动画控制参数_" + helperDeadHash);
    }

    private bool IsMove()
    {
        float distance = Vector3.Distance(playerPosition, transform.position);
        // The sign is updated even when the method returns false; equal x gives -1.
        moveDirction = playerPosition.x > transform.position.x ? 1 : -1;
        // 3D distance. With moveDistance 2, a player 3 units away makes it follow, 1.5 units makes
        // it idle.
        return isMove && distance >= moveDistance;

    }

    private bool CheckPlayerJump()
    {
        // True when the player stands at least YDistance higher than the helper.
        return isMove && playerPosition.y - transform.position.y >= YDistance;
    }

    private void HelperTurn()
    {
        // recordHelpDirction is updated before the tween starts, so each change of side triggers
        // exactly one turn.
        if (isRorateDown && recordHelpDirction != moveDirction)
        {

            WDebug.WLog("助战角色转弯", recordHelpDirction, moveDirction);
            isRorateDown = false;
            recordHelpDirction = moveDirction;


            // Adds ±180 to the current yaw over one second; either sign gives a half turn.
            transform.DORotate(new Vector3(0, this.transform.rotation.eulerAngles.y + moveDirction * 180, 0), 1)
            .OnComplete(delegate
                {
                    isRorateDown = true;
                });
        }

    }

    private void HelperAttack()
    {
        AttackCutdown();
        // isNeedAttack comes from the CheckEnemy call of the previous physics step, because
        // CheckEnemy runs after this in FixedUpdate.
        if (isAttacking && isNeedAttack && !helperAnimator.GetBool(helperAttackHash))
        {
            // The HelperAttack flag stays on until the coroutine clears it with isAttacking one
            // second later, so one coroutine runs per throw.
            StartCoroutine(AnimatorHelper());
        }
    }

    IEnumerator AnimatorHelper()
    {
        helperAnimator.SetBool(helperAttackHash, true);
        yield return new WaitForSeconds(1);
        helperAnimator.SetBool(helperAttackHash, false);
        // Clearing isAttacking resumes the interval countdown in AttackCutdown.
        isAttacking = false;
    }

    public void HelperOnAttack()
    {
        // Mirrors the offset toward the facing side, e.g. x 0.5 with direction -1 becomes -0.5.
        // Abs keeps the stored field stable across calls.
        attackFirstPos.x = Mathf.Abs(attackFirstPos.x) * moveDirction;
        GameObject attackObj = Instantiate(attackPrefab, transform.position + attackFirstPos, transform.rotation);
        Rigidbody attackRigidbody = attackObj.GetComponent<Rigidbody>();
        // Only a non-kinematic rigidbody gets a launch velocity; otherwise the projectile is
        // spawned in place.
        if (attackRigidbody && !attackRigidbody.isKinematic)
        {
            attackSpeed.x = Mathf.Abs(attackSpeed.x) * moveDirction;
            attackRigidbody.velocity = attackSpeed;
        }


    }

    private void AttackCutdown()
    {
        if (!isAttacking)
        {
            WDebug.WLog("开始攻击倒计时");
            // Inside FixedUpdate, deltaTime is the fixed step. An interval of 3 is ready after 3
            // seconds of counting, and counting pauses while isAttacking.
            attackInterval -= Time.deltaTime;
            if (attackInterval <= 0)
            {
                isAttacking = true;
                attackInterval = recordAttackInterval;
            }


        }

    }

    private void CheckEnemy()
    {
        // Any collider on checkLayerMask within checkEnemyRadius counts as an enemy.
        checkEnemyList = Physics.OverlapSphere(transform.position, checkEnemyRadius, checkLayerMask);
        if (checkEnemyList.Length > 0)
        {
            WDebug.WLog("检测到周围有敌人");
            if (!isNeedAttack)
            {
                isNeedAttack = true;
            }
        }
        else
        {
            if (isNeedAttack)
            {
                isNeedAttack = false;
            }
        }
    }

    private void HelperJump()
    {
        WDebug.WLog("助战角色跳跃");
        if (!isHelperJump)
        {
            isHelperJump = true;
        }
        // preHelpJumpY holds the height before this call's lift, which CheckPlayerOnAir compares
        // against.
        if (preHelpJumpY != transform.position.y)
        {
            preHelpJumpY = transform.position.y;
        }
        helperAnimator.SetBool(helpJumpHash, true);
        // Lifts jumpSpeed units per call, not scaled by time.
        transform.Translate(Vector3.up * jumpSpeed, Space.World);

    }

    private void CheckPlayerOnAir()
    {
        if (isHelperJump)
        {
            // The helper counts as airborne while above the height recorded at the last
            // HelperJump; at or below it, the jump flag clears.
            isHelperInAir = transform.position.y > preHelpJumpY;
            if (!isHelperInAir)
            {
                helperAnimator.SetBool(helpJumpHash, false);
                isHelperJump = false;
            }
        }
    }
    #endregion
}
