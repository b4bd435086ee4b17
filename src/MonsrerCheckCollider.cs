/*
 * Forwards trigger contacts and explosion notices from a collider object to the AI script on
 * monsterAIObj, choosing the script by monsterType. Each type maps to a different component, and
 * types without a case are ignored.
 */
using UnityEngine;

public class MonsrerCheckCollider : MonoBehaviour 
{
	[Header("检测碰撞体类型")]
	public ColliderType monsterType;//ShootMonster,LanPang,ShiZhu
	[Header("挂载检测怪物AI脚本的控件")]
    public GameObject monsterAIObj;

    private Collider oldCollider;
    private void OnTriggerEnter(Collider other)
    {
        // Only turnTag colliders count. The same collider twice in a row is ignored, so one turn
        // marker cannot flip the monster twice.
        if (other.gameObject.tag == "turnTag" && oldCollider != other)
        {
            oldCollider = other;
            switch (monsterType)
            {
                case ColliderType.蓝胖子怪物:
                    monsterAIObj.GetComponent<MonsterLanPangControl>().MonsterTurn();
                    break;
                case ColliderType.串串怪物:
                    monsterAIObj.GetComponent<MonsterChuanChuan>().monsterTurn();
                    break;
                case ColliderType.石柱障碍物:
                    monsterAIObj.GetComponent<BarrierShiZhuControl>().ShiZhuTrun();
                    break;

            }

        }
    }

    /// <summary>
    /// Each case passes false to the hurt method; the pillar type has no case here and only reacts
    /// to turn markers.
    /// </summary>
    public void OnExplode()
    {
        switch (monsterType)
        {
            case ColliderType.蓝胖子怪物: 
				monsterAIObj.GetComponent<MonsterLanPangControl>().PangZiHurt(false);
                break;
			case ColliderType.串串怪物:
                monsterAIObj.GetComponent<MonsterChuanChuan>().monsterHurt(false);
                break;
            case ColliderType.射击怪物:
                monsterAIObj.GetComponent<MonsterShootControl>().ShootHurt(false);
                break;
        }
    }
}
