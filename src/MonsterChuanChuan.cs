/// <summary>
/// The skewer monster: walks and turns like the blue fatty, under its own lower-case method names.
/// </summary>
public class MonsterChuanChuan : MonsterLanPangControl
{
    public void monsterTurn()
    {
        MonsterTurn();
    }

    public void monsterHurt(bool isStep)
    {
        PangZiHurt(isStep);
    }
}
