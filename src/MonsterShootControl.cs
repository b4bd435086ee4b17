using UnityEngine;

/// <summary>
/// The shooting monster: every shootInterval seconds while the player is within shootRange, fires
/// bulletPrefab toward the player. Needs isNeedTurn, which makes MonsterBase track the player's
/// side and distance.
/// </summary>
public class MonsterShootControl : MonsterBase
{
    public GameObject bulletPrefab;
    /// <summary>Bullet spawn offset for a shot to the right; x is mirrored for the left.</summary>
    public Vector3 shootOffset = new Vector3(1f, 1f, 0f);
    public float shootRange = 10f;
    public float shootInterval = 2f;
    private float shootTime;

    void Awake()
    {
        _Awake();
    }

    void Update()
    {
        _Update();
        if (isMonsterDead)
        {
            return;
        }
        shootTime -= Time.deltaTime;
        if (shootTime <= 0 && PlayerControl.self && distanceToPlayer < shootRange)
        {
            shootTime = shootInterval;
            int dir = curMonsterDirection == MonsterDirection.PlayerRight ? 1 : -1;
            Vector3 offset = shootOffset;
            offset.x *= dir;
            GameObject bullet = Instantiate(bulletPrefab, transform.position + offset, Quaternion.identity);
            bullet.GetComponent<MonsterBullet>().SetMdir(dir, 0, 0);
            PlayMonsterMusic(MonsterMusicType.攻击);
        }
    }

    /// <summary>
    /// With isNeedHurtBreak a hit restarts the shot countdown.
    /// </summary>
    public void ShootHurt(bool isStep)
    {
        if (TakeHurt(isStep) && isNeedHurtBreak)
        {
            shootTime = shootInterval;
        }
    }
}
