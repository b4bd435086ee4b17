using UnityEngine;
using ZPStudio;

/// <summary>
/// The player: runs by MoveController's buttons, jumps, falls under its own gravity onto the
/// first solid collider below it, stomps or is hurt by monsters, and throws nuts. Its pivot is
/// at its feet.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl self;

    public float speed = 8f;
    public float jumpSpeed = 18f;
    public float gravity = 50f;
    public float hurtInvincibleTime = 1f;
    public Vector3 hurtBackSpeed = new Vector3(8f, 8f, 0f);
    public float hurtBackTime = 0.3f;
    public float throwRange = 15f;
    public LayerMask groundMask = ~Layer.player;

    public GameObject roleSkin;
    public Transform headTransform;
    public PlayerFlight flight = new PlayerFlight();
    public bool isWeightlessnessBounce;
    public bool isGrounded;
    public bool isPlayerDead;
    public int comboCount;
    public float wantedJumpTime;
    public float invincibleStopTime;
    public float magnetTime;
    public float slideStopTime;

    /// <summary>Facing kept from the last move: 1 right, -1 left.</summary>
    public int Direction { get; private set; } = 1;
    public Vector3 MoveSpeed { get; private set; }
    public int UIHP { get; private set; }

    private int startHP;
    private float hurtTime;

    void Awake()
    {
        self = this;
        LevelData level = ConfigManager.Instance.GetLevelConfig(TSingleton<TmpRecordMgr>.Instance.CurrentMission);
        UIHP = startHP = level != null ? level.life : 3;
    }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        invincibleStopTime = Mathf.Max(0f, invincibleStopTime - dt);
        magnetTime = Mathf.Max(0f, magnetTime - dt);
        slideStopTime = Mathf.Max(0f, slideStopTime - dt);
        hurtTime = Mathf.Max(0f, hurtTime - dt);
        if (isPlayerDead)
        {
            MoveSpeed = Vector3.zero;
            return;
        }

        PlayerMoveControl move = MoveController.self.playerMoveControl;
        int input = move == PlayerMoveControl.Left ? -1 : move == PlayerMoveControl.Right ? 1 : 0;
        if (input != 0)
        {
            Direction = input;
        }
        Vector3 v = MoveSpeed;
        // The knockback keeps its own speed for hurtBackTime, then the buttons steer again.
        if (hurtTime <= hurtInvincibleTime - hurtBackTime)
        {
            v.x = input * speed;
        }
        if (wantedJumpTime > 0 && isGrounded && isCanJumpOrThrow())
        {
            v.y = jumpSpeed;
            wantedJumpTime = 0;
        }
        wantedJumpTime = Mathf.Max(0f, wantedJumpTime - dt);
        if (v.y > 0)
        {
            isGrounded = false;
        }
        if (!isGrounded)
        {
            v.y -= gravity * dt;
        }
        // The ground ray runs from half a unit above the old feet to just below the new ones;
        // triggers and monster bodies are not ground.
        Vector3 from = transform.position + Vector3.up * 0.5f;
        transform.position += v * dt;
        RaycastHit hit;
        isGrounded = false;
        if (v.y <= 0 && Physics.Raycast(from, Vector3.down, out hit, 0.55f - v.y * dt, groundMask)
            && !hit.collider.isTrigger && hit.collider.GetComponent<Monster>() == null)
        {
            transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
            v.y = 0;
            isGrounded = true;
            comboCount = 0;
        }
        MoveSpeed = v;
    }

    /// <summary>
    /// A falling player above the monster stomps it; any other touch of its attack trigger hurts
    /// the player. A trigger with no Monster stomps the AI script of its monsterType on the monster
    /// that holds it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        MonsterAttackTrigger attack = other.GetComponent<MonsterAttackTrigger>();
        if (attack == null || isPlayerDead)
        {
            return;
        }
        MonsterBase ai = other.GetComponentInParent<MonsterBase>();
        if (attack.monster && MoveSpeed.y < 0 && transform.position.y > attack.monster.transform.position.y)
        {
            attack.monster.OnStepHit();
        }
        else if (!attack.monster && ai && MoveSpeed.y < 0 && transform.position.y > ai.transform.position.y)
        {
            switch (attack.monsterType)
            {
                case ColliderType.蓝胖子怪物:
                    ai.GetComponent<MonsterLanPangControl>().PangZiHurt(true);
                    break;
                case ColliderType.串串怪物:
                    ai.GetComponent<MonsterChuanChuan>().monsterHurt(true);
                    break;
                case ColliderType.射击怪物:
                    ai.GetComponent<MonsterShootControl>().ShootHurt(true);
                    break;
            }
        }
        else
        {
            OnHurt(transform.position.x >= other.transform.position.x ? 1 : -1, false);
        }
    }

    public void OnBounce(float force)
    {
        MoveSpeed = new Vector3(MoveSpeed.x, force, 0);
        isGrounded = false;
    }

    /// <summary>
    /// After a stomp: the player leaves the ground and a pending jump request is dropped, so the
    /// bounce decides the height.
    /// </summary>
    public void ApplyStep()
    {
        isGrounded = false;
        wantedJumpTime = 0;
    }

    /// <summary>
    /// Costs one heart and knocks the player along direction. The second argument is not used.
    /// </summary>
    public void OnHurt(int direction, bool unused)
    {
        if (isPlayerDead || invincibleStopTime > 0 || hurtTime > 0)
        {
            return;
        }
        UIHP--;
        hurtTime = hurtInvincibleTime;
        MoveSpeed = new Vector3(direction * hurtBackSpeed.x, hurtBackSpeed.y, 0);
        isGrounded = false;
        PlayPanel.self.UpdateBlood(true);
        if (UIHP <= 0)
        {
            isPlayerDead = true;
            GameState.state = eGameState.dead;
            PlayPanel.self.GameOver();
        }
    }

    public void OnHeal(int count)
    {
        UIHP = Mathf.Min(UIHP + count, startHP);
    }

    public bool isCanJumpOrThrow()
    {
        return !isPlayerDead && !flight.flightEnable;
    }

    /// <summary>
    /// Throws a nut along the facing from the body's centre (the skin). NutCount -999 means
    /// unlimited and is never counted down.
    /// </summary>
    public void ApplyThrow()
    {
        var stat = TSingleton<TmpRecordMgr>.Instance.playerStat;
        if (stat.NutCount <= 0 && stat.NutCount != -999)
        {
            return;
        }
        if (stat.NutCount != -999)
        {
            stat.NutCount--;
        }
        RaycastHit hit;
        if (Physics.Raycast(roleSkin.transform.position, Vector3.right * Direction, out hit, throwRange, ~Layer.player))
        {
            for (Transform t = hit.collider.transform; t != null; t = t.parent)
            {
                Monster monster = t.GetComponent<Monster>();
                if (monster)
                {
                    monster.OnThrowHit();
                    return;
                }
            }
        }
    }
}

public class PlayerFlight
{
    public bool flightEnable;
    public bool isFlightPressed;
}
