/*
 * Plain task record: type, amount needed, and reward type and count.
 */
using ZP.DB;
using UnityEngine;

public class TaskConfig
{
    public int id;
    public int type;
    public int need;
    public int rewardType;
    public int rewardCount;
}
