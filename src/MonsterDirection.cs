/// <summary>
/// Where the player is seen from a monster; MonsterBase casts 0 and 1 to it.
/// </summary>
public enum MonsterDirection
{
    PlayerRight = 0,
    PlayerLeft = 1
}
