/*
 * Plain record for one level: stars needed to unlock, life, reward, scene name and task id.
 */
using ZP.DB;
using UnityEngine;

public class LevelData
{
    public int id;
    public int unlockStar;//需要几颗星解锁？
    public int star;
    public int life;
    public  int reward;
    public string scname;//场景名字
    public int taskId;
}
