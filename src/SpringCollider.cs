/*
 * Holds a sphere radius and draws it as a green wire sphere when selected.
 */
using UnityEngine;

// 球コライダー
public class SpringCollider : MonoBehaviour
{
    public float radius = 0.5f;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(this.transform.position, radius);
    }
}
