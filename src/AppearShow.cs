/*
 * Serializable groups filled in from the Inspector for four screens. Each AppearShow class holds
 * float delays and from/to tween values, and each matching AppearControl class holds GameObject
 * fields with the same names.
 */
using UnityEngine;

[System.Serializable]
public class AppearShow
{
    public float outTime1;
    public float outTime2;
    public float outTime3;
    public TweenP bottom;
    public TweenP left;
    public TweenP right;
    public TweenR Title;
    public TweenR Rotate;
}

[System.Serializable]
public class AppearControl
{
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    public GameObject Title;
    /// <summary>
    /// This is an array of objects, while AppearShow has a single TweenR named Rotate.
    /// </summary>
    public GameObject[] Rotate;
}

[System.Serializable]
public class AppearShow_Tool
{
    public float outTime1;
    public float outTime2;
    public float outTime3;
    public float outTime4;
    public TweenP center1;
    public TweenP center2;
    public TweenP center3;
    public TweenP center4;
    public TweenP left;
}

[System.Serializable]
public class AppearControl_Tool
{
    public GameObject center1;
    public GameObject center2;
    public GameObject center3;
    public GameObject center4;
    public GameObject left;
}

[System.Serializable]
public class AppearShow_Lot
{
    public float outTime1;
    public float outTime2;
    /// <summary>
    /// Mixes a float pair (TweenA) with Vector3 pairs (TweenS, TweenR), and rotateBtn reuses the
    /// TweenS shape.
    /// </summary>
    public TweenA centerA;
    public TweenS centerS;
    public TweenR centerR;
    public TweenS rotateBtn;
}

[System.Serializable]
public class AppearControl_Lot
{
    public GameObject centerA;
    public GameObject centerS;
    public GameObject centerR;
    public GameObject rotateBtn;
}

[System.Serializable]
public class AppearShow_Miss
{
    public float outTime1;
    public float outTime2;
    public TweenP left;
    public TweenP top;
    public TweenP center;
    public TweenR title;
}

[System.Serializable]
public class AppearControl_Miss
{
    public GameObject left;
    public GameObject top;
    public GameObject center;
    public GameObject title;
}
