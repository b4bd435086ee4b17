/// <summary>
/// Kind of explosion passed to Monster.OnExplode, which treats every kind alike.
/// </summary>
public enum ExplodeType
{
    Normal
}
