/*
 * Moves an obstacle back and forth along one axis with DOTween tweens, pausing at each end. The
 * first direction picks the axis (x for 向左/向右, y for 向上/向下) and which leg runs first. Update
 * either starts a leg or counts down the pause, and each tween's completion flips the direction
 * and decides whether a pause follows. Each leg is measured from the current position, so two legs
 * bring the obstacle back to where it began.
 */
using DG.Tweening;
using UnityEngine;

public class MoveObstacle:MonoBehaviour
{
    public enum MoveDirection
    {
        向左 = 0,
        向右 = 1,
        向上 = 2,
        向下 = 3
    }
    [Header("移动方向")] public MoveDirection firstDirection;
    [Header("移动距离")] public float moveDistance = 0;
    [Header("移动时间(时间越短速度越快)")] public float moveTime = 0;
    [Header("选择(上下/左右)代表(最上/最左)停滞时间")] public float delayTimeInLeftOrUp = 0;
    [Header("选择(上下/左右)代表(最下/最右)停滞时间")] public float delayTimeInRightOrDown = 0;
    /// <summary>
    /// True means the next leg adds moveDistance to the position; false means it subtracts it.
    /// </summary>
    private bool isMoveLeftOrUp = false;
    private bool isMoving = false;
    /// <summary>
    /// Starts false, so the first Update runs a countdown before any movement.
    /// </summary>
    private bool isCanMove = false;
    /// <summary>
    /// These hold the configured delays, which are restored after each countdown because the live
    /// delay fields are decremented.
    /// </summary>
    private float recordLeftDelayTime = 0;
    private float recordRightDelayTime = 0;
    private bool isMoveLeftRight = false;

    void Start()
    {
        isMoveLeftOrUp = firstDirection == MoveDirection.向左 || firstDirection == MoveDirection.向上;
        isMoveLeftRight = firstDirection == MoveDirection.向左 || firstDirection == MoveDirection.向右;
        recordLeftDelayTime = delayTimeInLeftOrUp;
        recordRightDelayTime = delayTimeInRightOrDown;
    }
    void Update()
    {
        if (isCanMove)
        {
            ObstacleMove();
        }
        else
        {
            CutdownDelayTime();
        }
    }
    /// <summary>
    /// 障碍物运动
    /// </summary>
    private void ObstacleMove()
    {
        // isCanMove stays true while a tween runs. isMoving keeps a new tween from starting every
        // frame until OnComplete clears it.
        if (!isMoving)
        {
            isMoving = true;
            if (isMoveLeftOrUp)
            {
                if (isMoveLeftRight)
                {
                    transform.DOMoveX(transform.position.x + moveDistance, moveTime).OnComplete(() =>
                    {
                        isMoveLeftOrUp = false;
                        isMoving = false;
                        // A zero pause lets the next Update start the return leg at once;
                        // otherwise CutdownDelayTime runs first.
                        isCanMove = delayTimeInLeftOrUp == 0;
                    });
                }
                else
                {
                    transform.DOMoveY(transform.position.y + moveDistance, moveTime).OnComplete(() =>
                    {
                        isMoveLeftOrUp = false;
                        isMoving = false;
                        isCanMove = delayTimeInLeftOrUp == 0;
                    });
                }
            }
            else
            {
                if (isMoveLeftRight)
                {
                    transform.DOMoveX(transform.position.x - moveDistance, moveTime).OnComplete(() =>
                    {
                        isMoveLeftOrUp = true;
                        isMoving = false;
                        isCanMove = delayTimeInRightOrDown == 0;
                    });
                }
                else
                {
                    transform.DOMoveY(transform.position.y - moveDistance, moveTime).OnComplete(() =>
                    {
                        isMoveLeftOrUp = true;
                        isMoving = false;
                        isCanMove = delayTimeInRightOrDown == 0;
                    });
                }
            }
        }
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    private void CutdownDelayTime()
    {
        // isMoveLeftOrUp already points at the next leg here. The right/down delay is counted
        // after the subtracting leg and also before the very first adding leg. Example: a 1 s
        // delay at 60 fps takes about 60 frames of deltaTime, then isCanMove turns true and the
        // delay resets to 1.
        if (isMoveLeftOrUp)
        {
            if (delayTimeInRightOrDown > 0)
            {
                delayTimeInRightOrDown -= Time.deltaTime;
                if (delayTimeInRightOrDown <= 0)
                {
                    isCanMove = true;
                    delayTimeInRightOrDown = recordRightDelayTime;
                }
            }
            else { isCanMove = true; }
        }
        else
        {
            if (delayTimeInLeftOrUp > 0)
            {
                delayTimeInLeftOrUp -= Time.deltaTime;
                if (delayTimeInLeftOrUp <= 0)
                {
                    isCanMove = true;
                    delayTimeInLeftOrUp = recordLeftDelayTime;
                }
            }
            else { isCanMove = true; }
        }
    }
}
