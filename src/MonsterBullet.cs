using UnityEngine;

/// <summary>
/// A monster's bullet: flies along the direction set by SetMdir at speed unless a non-kinematic
/// Rigidbody carries it, hurts the player it touches and goes; it also goes after lifeTime seconds.
/// </summary>
public class MonsterBullet : MonoBehaviour
{
    public float speed = 8f;
    public float lifeTime = 5f;
    private Vector3 mdir;
    private Rigidbody body;

    void Start()
    {
        body = GetComponent<Rigidbody>();
        Destroy(gameObject, lifeTime);
    }

    public void SetMdir(int x, int y, int z)
    {
        mdir = new Vector3(x, y, z);
    }

    void Update()
    {
        if (body == null || body.isKinematic)
        {
            transform.position += mdir * speed * Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        PlayerControl player = other.GetComponent<PlayerControl>();
        if (player)
        {
            player.OnHurt((int)mdir.x, false);
            Destroy(gameObject);
        }
    }
}
