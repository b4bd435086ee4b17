/*
 * Data holder linking an attack trigger object to its Monster and ColliderType.
 */
using UnityEngine;

public class MonsterAttackTrigger : MonoBehaviour 
{
	public Monster monster;
	[Header("攻击怪物类型")]
	public ColliderType monsterType;
}
