/*
 * Drives falling stones, one stage per stoenList entry. Start instantiates every stone at its
 * startPoint height. A GameFallStoneTrigger sets isCurMoveEnd, and the next Update calls StepMove
 * for the current stone. StepMove tweens it through each stayPoint with pauses, then to enePoint,
 * and hands curTrigger to the next stage. ResetGameFallStone returns everything to the first
 * stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class GameFallStoneManager : MonoBehaviour
{

    [Header("移动石块")]
    public FallStoneControl[] stoenList;

    [HideInInspector]
    public float moveDistace;
    [HideInInspector]
    public bool isCurMoveEnd;
    [HideInInspector]
    public GameFallStoneTrigger curTrigger;

    private List<GameObject> moveObjList = new List<GameObject>();
    private int curIndex = 0;
    private int surStepIndex = 0;

    // Use this for initialization
    void Start()
    {
        InitStone();
    }

    // Update is called once per frame
    void Update()
    {
        // Consuming the flag here means one trigger starts exactly one StepMove.
        if (isCurMoveEnd)
        {
            isCurMoveEnd = false;
            StepMove();
        }
    }

    void StepMove()
    {
        WDebug.WLog("当前大阶段: " + curIndex, "名称: " + moveObjList[curIndex].name, "移动时间: " + stoenList[curIndex].moveTime[surStepIndex]);
        moveObjList[curIndex].transform.DOMoveY(stoenList[curIndex].stayPoint[surStepIndex], stoenList[curIndex].moveTime[surStepIndex]).OnComplete(() =>
        {
            WDebug.WLog("进入移动");
            surStepIndex = surStepIndex + 1;
            if (stoenList[curIndex].stayPoint.Length > surStepIndex)
            {
                WDebug.WLog("分布移动延迟下落_", "步数：" + surStepIndex, "移动时间：" + stoenList[curIndex].moveTime[surStepIndex]);
                // Started by name so ResetGameFallStone can stop it with
                // StopCoroutine("delayMove").
                StartCoroutine("delayMove", stoenList[curIndex].stayTime[surStepIndex - 1]);
            }
            else
            {
                WDebug.WLog("分布移动完毕开始最终移动", "步数：" + surStepIndex, "移动时间：" + stoenList[curIndex].moveTime[surStepIndex]);
                // The final leg reads moveTime at index stayPoint.Length, so moveTime needs one
                // more entry than stayPoint; with two stay points the moves use moveTime[0], [1]
                // and [2] and the pauses stayTime[0] and [1].
                moveObjList[curIndex].transform.DOMoveY(stoenList[curIndex].enePoint, stoenList[curIndex].moveTime[surStepIndex]).SetDelay(stoenList[curIndex].stayTime[surStepIndex - 1]).OnComplete(() =>
                {
                    curIndex = curIndex + 1;
                    // After the last stage curTrigger keeps the last, already triggered trigger,
                    // so no further stage starts.
                    if (stoenList.Length > curIndex)
                    {
                        WDebug.WLog("当前大阶段移动完毕开始下一阶段移动");
                        surStepIndex = 0;
                        curTrigger = stoenList[curIndex].trigger;
                    }
                    else
                    {
                        WDebug.WLog("所有移动结束");
                    }
                });
            }
        });
    }

    IEnumerator delayMove(float secoends)
    {
        yield return new WaitForSeconds(secoends);
        StepMove();
    }
    void InitStone()
    {
        // Stage 0's trigger is the first one the player can activate.
        curTrigger = stoenList[curIndex].trigger;
        for (int i = 0; i < stoenList.Length; i++)
        {
            GameObject stone = Instantiate(stoenList[i].stoneObj, new Vector3(transform.position.x, stoenList[i].startPoint, 0), stoenList[i].stoneObj.transform.rotation);
            stone.name = "Stone_" + i;
            moveObjList.Add(stone);
        }
    }
    void InitReset(ResurrectPoint rp)
    {
        WDebug.WLog("重置落石");
        rp.resetAction += new System.Action(ResetGameFallStone);
    }

    public void ResetGameFallStone()
    {
        // Tweens are killed before positions are set so an unfinished tween can't move a stone
        // afterwards; clearing each isTriggered lets the stages run again.
        StopCoroutine("delayMove");
        for (int i = 0; i < moveObjList.Count; i++)
        {
            moveObjList[i].transform.DOKill();
            moveObjList[i].transform.position = new Vector3(transform.position.x, stoenList[i].startPoint, 0);
            stoenList[i].trigger.isTriggered = false;
        }
        curIndex = 0;
        surStepIndex = 0;
        curTrigger = stoenList[curIndex].trigger;
    }
}
