using UnityEngine;

/// <summary>
/// One stone of GameFallStoneManager: heights are world y values; moveTime needs one entry more
/// than stayPoint (the final drop to enePoint uses the last).
/// </summary>
[System.Serializable]
public class FallStoneControl
{
    public GameObject stoneObj;
    public float startPoint;
    public float[] stayPoint;
    public float[] moveTime;
    public float[] stayTime;
    public float enePoint;
    public GameFallStoneTrigger trigger;
}
