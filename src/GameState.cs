/// <summary>
/// State of the level being played; InitPlayer sets it to running.
/// </summary>
public static class GameState
{
    public static eGameState state;
}

public enum eGameState
{
    running,
    dead,
    mission_complete
}
