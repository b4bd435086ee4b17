using UnityEngine;

/// <summary>
/// The touch control: PlayPanel's left, right and release buttons set it, and the player reads
/// playerMoveControl every physics step.
/// </summary>
public class MoveController : MonoBehaviour
{
    public static MoveController self;
    public bool isInMove;
    public PlayerMoveControl playerMoveControl;

    void Awake()
    {
        self = this;
    }
}

public enum PlayerMoveControl
{
    Stop,
    Left,
    Right
}
