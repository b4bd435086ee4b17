/*
 * Serializable pair of float from and to values.
 */
using UnityEngine;

[System.Serializable]
public class TweenA
{
    public float from;
    public float to;
}
