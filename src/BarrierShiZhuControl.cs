using UnityEngine;

/// <summary>
/// The stone pillar: moves along moveDirection at speed until a turn marker sends it back.
/// </summary>
public class BarrierShiZhuControl : MonoBehaviour
{
    public Vector3 moveDirection = Vector3.up;
    public float speed = 2f;

    void Update()
    {
        transform.Translate(moveDirection * speed * Time.deltaTime, Space.World);
    }

    public void ShiZhuTrun()
    {
        moveDirection = -moveDirection;
    }
}
