/*
 * Serializable pair of Vector3 values, from and to, shaped like TweenR.
 */
using UnityEngine;

[System.Serializable]
public class TweenS
{
    public Vector3 from;
    public Vector3 to;
}
