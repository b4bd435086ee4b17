/*
 * Holds one assignable Transform, JumpPos, and has no behaviour.
 */
using UnityEngine;

public class JumpTarget : MonoBehaviour {
    public Transform JumpPos;
}
