using UnityEngine;

/// <summary>
/// A bone whose tip (its first child, or boneLength along its local up axis) swings as a damped
/// spring toward the rest direction. The bone keeps its length, stays out of the listed
/// SpringCollider spheres and turns to point at the tip. SpringManager steps it once a frame;
/// springForce, the pull (stiffness) and the velocity kept (1 - drag) act per step.
/// </summary>
public class SpringBone : MonoBehaviour
{
    public Vector3 springForce;
    public float stiffness = 0.05f;
    public float drag = 0.1f;
    public float boneLength = 0.5f;
    public SpringCollider[] colliders = new SpringCollider[0];

    private Quaternion restRotation;
    private Vector3 localTip;
    private float length;
    private Vector3 tip;
    private Vector3 prevTip;

    void Awake()
    {
        restRotation = transform.localRotation;
        localTip = transform.childCount > 0 ? transform.GetChild(0).localPosition : Vector3.up * boneLength;
        tip = prevTip = transform.TransformPoint(localTip);
        length = Vector3.Distance(transform.position, tip);
    }

    public void UpdateSpring()
    {
        transform.localRotation = restRotation;
        Vector3 root = transform.position;
        Vector3 rest = transform.TransformPoint(localTip);
        Vector3 next = tip + (tip - prevTip) * (1f - drag) + (rest - tip) * stiffness + springForce;
        next = root + (next - root).normalized * length;
        for (int i = 0; i < colliders.Length; i++)
        {
            Vector3 centre = colliders[i].transform.position;
            if (Vector3.Distance(next, centre) < colliders[i].radius)
            {
                next = centre + (next - centre).normalized * colliders[i].radius;
                next = root + (next - root).normalized * length;
            }
        }
        prevTip = tip;
        tip = next;
        transform.rotation = Quaternion.FromToRotation(rest - root, tip - root) * transform.rotation;
    }
}
