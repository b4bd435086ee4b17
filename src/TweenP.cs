/*
 * Serializable pair of Vector3 positions, from and to.
 */
using UnityEngine;

[System.Serializable]
public class TweenP
{
    public Vector3 from;
    public Vector3 to;
}
