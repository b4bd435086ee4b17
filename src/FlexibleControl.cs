/*
 * Cycles an object between a short and a long state without end, as Update either runs a DOTween
 * move or counts down a pause, switching through isCanFlexing. In single mode the host's own X
 * scale tweens between its start value and flexLength. Otherwise flexLength copies of needFlexObj
 * spread out sideways and then return to the center. Each completed tween flips isExtend, and
 * MoveUpOrDown can shift the host vertically alongside every move.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class FlexibleControl : MonoBehaviour {

    
    [Header("true/false_单个物体进行伸缩/多个物体进行展开)")]
    public bool isSingleFlex;
    [Header("是否需要在左右伸缩时上下移动")]
    public bool isNeedMoveUp;
    [Header("需要伸缩的物体")]
    public GameObject needFlexObj;
    [Header("isSingleFlex(True/False_伸缩长度/几个物体展开)")]
    public float flexLength;
    [Header("伸缩时间(时间越短速度越快)")]
    public float flexTime;
    [Header("在最长处的停滞时间")]
    public float extendStayTime;
    [Header("在最短处的停滞时间")]
    public float shortenStayTime;
    [SerializeField]
    [HideInNormalInspector]
    private bool firstUpOrDown;
    [SerializeField]
    [HideInNormalInspector]
    private float upDistance;

    /// <summary>
    /// FirstUpOrDown is read only once, in InitFlexible, so changing it after Start has no effect;
    /// UpDistance is read at every move.
    /// </summary>
    public bool FirstUpOrDown
    {
        get
        {
            return firstUpOrDown;
        }

        set
        {
            firstUpOrDown = value;
        }
    }

    public float UpDistance
    {
        get
        {
            return upDistance;
        }

        set
        {
            upDistance = value;
        }
    }

    private float recordOldScaleX;
    /// <summary>
    /// True means the next move extends; it starts true, so the first cycle waits shortenStayTime
    /// and then extends.
    /// </summary>
    private bool isExtend = true;
    private List<GameObject> neenFlexibleChildList = new List<GameObject>();
    private bool isCanFlexing;
    /// <summary>
    /// Set while a tween runs so that later Update calls don't start another one before OnComplete
    /// clears it.
    /// </summary>
    private bool isflexing;
    private float recordExtendStayTime;
    private float recordShortenStayTime;
    private Vector3 childSize;
    private int recordRemainder;
    private int recordInt;
    private bool recordFirstDiretion;

    // Use this for initialization
    void Start () {
        InitFlexible();
    }

    // Update is called once per frame
    void Update () {
        // isCanFlexing starts false, so the first frame goes to CutdownTime.
        if (isCanFlexing)
        {
            Flexible();
        }
        else
        {
            CutdownTime();
        }
    }

    void InitFlexible()
    {
        recordOldScaleX = transform.localScale.x;
        recordExtendStayTime = extendStayTime;
        recordShortenStayTime = shortenStayTime;
        // The stay times are copied so CutdownTime can restore them after counting down; the
        // direction goes into a working flag that MoveUpOrDown toggles.
        recordFirstDiretion = firstUpOrDown;
        CreatFlexObj();
    }

    void CreatFlexObj()
    {
        if (!isSingleFlex)
        {
            // Many mode needs a BoxCollider on needFlexObj; its size.x sets the spacing between
            // spread copies.
            childSize = needFlexObj.GetComponent<BoxCollider>().size;
            for (int i = 0; i < flexLength; i++)
            {
                GameObject childObj = Instantiate(needFlexObj);
                childObj.transform.SetParent(transform);
                childObj.transform.localPosition = Vector3.zero;
                childObj.transform.localScale = Vector3.one;
                neenFlexibleChildList.Add(childObj);
            }
        }
        else
        {
            // In single mode the copy is a child, so scaling the host's X stretches it too; it is
            // not added to the list.
            GameObject childObj = Instantiate(needFlexObj);
            childObj.transform.SetParent(transform);
            childObj.transform.localPosition = Vector3.zero;
            childObj.transform.localScale = Vector3.one;
        }
    }

    void Flexible()
    {
        if (isSingleFlex)
        {
            SingleFlexible();
        }
        else
        {
            ManyExpansion();
        }
    }

    void SingleFlexible()
    {
        if (!isflexing)
        {
            isflexing = true;
            if (isExtend)
            {
                MoveUpOrDown();
                transform.DOScaleX(flexLength, flexTime).OnComplete(() =>
                {
                    isExtend = false;
                    isflexing = false;
                    // Without a pause the next Update flexes again at once; otherwise CutdownTime
                    // runs the pause first.
                    isCanFlexing = extendStayTime == 0;
                });
            }
            else
            {
                MoveUpOrDown();
                transform.DOScaleX(recordOldScaleX, flexTime).OnComplete(() =>
                {
                    isExtend = true;
                    isflexing = false;
                    isCanFlexing = shortenStayTime == 0;
                });
            }
        }
    }

    void ManyExpansion()
    {
        if (!isflexing)
        {
            isflexing = true;
            if (isExtend)
            {
                MoveUpOrDown();
                for (int i = 1; i < flexLength; i++)
                {
                    recordRemainder = i % 2;
                    recordInt = i / 2;
                    // Copies alternate sides at growing distances; with childSize.x = 2, i=1 goes
                    // to 2, i=2 to -2, i=3 to 4 and i=4 to -4, while copy 0 is never moved and
                    // stays centered.
                    float x = recordRemainder == 0 ? recordInt * -childSize.x : (recordInt + 1) * childSize.x;
                    // Every copy's tween sets the same flags on completion, and since all share
                    // flexTime they finish together.
                    neenFlexibleChildList[i].transform.DOLocalMoveX(x, flexTime).OnComplete(() =>
                    {
                        isExtend = false;
                        isflexing = false;
                        isCanFlexing = extendStayTime == 0;
                    });

                }
            }
            else
            {
                MoveUpOrDown();
                for (int i = 1; i < flexLength; i++)
                {
                    neenFlexibleChildList[i].transform.DOLocalMoveX(0, flexTime).OnComplete(() =>
                    {
                        isExtend = true;
                        isflexing = false;
                        isCanFlexing = shortenStayTime == 0;
                    });
                }
            }
        }
    }

    void MoveUpOrDown()
    {
        if (isNeedMoveUp)
        {
            // The direction flips at every move, so an extend and the following shorten go
            // opposite ways and the host returns to its starting height.
            if (recordFirstDiretion)
            {
                recordFirstDiretion = false;
                transform.DOMoveY(transform.position.y + upDistance, flexTime);
            }
            else
            {
                recordFirstDiretion = true;
                transform.DOMoveY(transform.position.y - upDistance, flexTime);
            }
        }
    }

    /// <summary>
    /// After a shorten (isExtend true) it counts shortenStayTime, after an extend it counts
    /// extendStayTime; a stay time of zero skips the wait, and a finished countdown is reset from
    /// the recorded value for the next cycle.
    /// </summary>
    void CutdownTime()
    {
        if (isExtend)
        {
            if (shortenStayTime != 0)
            {
                shortenStayTime -= Time.deltaTime;
                if (shortenStayTime <= 0)
                {
                    isCanFlexing = true;
                    shortenStayTime = recordShortenStayTime;
                }
            }
            else
            {
                isCanFlexing = true;
            }
        }
        else
        {
            if (extendStayTime != 0)
            {
                extendStayTime -= Time.deltaTime;
                if (extendStayTime <= 0)
                {
                    isCanFlexing = true;
                    extendStayTime = recordExtendStayTime;
                }
            }
            else
            {
                isCanFlexing = true;
            }
        }
    }
}
