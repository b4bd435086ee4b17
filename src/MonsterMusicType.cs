/// <summary>
/// The sounds MonsterBase.PlayMonsterMusic picks from.
/// </summary>
public enum MonsterMusicType
{
    攻击,
    受伤,
    死亡
}
