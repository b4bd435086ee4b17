/*
 * Starts the manager's next stone move once, when a player-layer collider enters while this is the
 * manager's current trigger.
 */
using UnityEngine;

public class GameFallStoneTrigger : MonoBehaviour
{

    [Header("落石控制组件")]
    public GameFallStoneManager fallStone;

    public bool isTriggered;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.playerIndex && !isTriggered && this == fallStone.curTrigger)
        {
            isTriggered = true;
            fallStone.isCurMoveEnd = true;
        }
    }

}
