/*
 * Serializable pair of Vector3 values, from and to, shaped like TweenP.
 */
using UnityEngine;

[System.Serializable]
public class TweenR
{
    public Vector3 from;
    public Vector3 to;
}
