/// <summary>
/// Physics layers: indices compare with GameObject.layer, player is the mask of the player layer.
/// </summary>
public static class Layer
{
    public const int playerIndex = 8;
    public const int player = 1 << playerIndex;
    public const int TurnTriggerIndex = 9;
}
