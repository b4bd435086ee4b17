/// <summary>
/// Which monster AI script a MonsrerCheckCollider or MonsterAttackTrigger belongs to.
/// </summary>
public enum ColliderType
{
    蓝胖子怪物,
    串串怪物,
    石柱障碍物,
    射击怪物
}
