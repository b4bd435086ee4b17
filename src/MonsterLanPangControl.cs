using UnityEngine;

/// <summary>
/// The blue fatty (and the skewer monster that derives from it): walks along direction at speed and
/// turns back at turn markers.
/// </summary>
public class MonsterLanPangControl : MonsterBase
{
    public float speed = 2f;
    /// <summary>1 walks right, -1 left.</summary>
    public int direction = 1;

    void Awake()
    {
        _Awake();
    }

    void Update()
    {
        _Update();
        if (!isMonsterDead)
        {
            transform.Translate(Vector3.right * direction * speed * Time.deltaTime, Space.World);
        }
    }

    public void MonsterTurn()
    {
        direction = -direction;
    }

    public void PangZiHurt(bool isStep)
    {
        TakeHurt(isStep);
    }
}
