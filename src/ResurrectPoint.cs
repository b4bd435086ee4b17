using UnityEngine;

/// <summary>
/// Checkpoint: hands itself to every InitReset receiver under its root (GameFallStoneManager),
/// and calls resetAction when the player enters its trigger.
/// </summary>
public class ResurrectPoint : MonoBehaviour
{
    public System.Action resetAction;

    void Start()
    {
        transform.root.BroadcastMessage("InitReset", this);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.playerIndex && resetAction != null)
        {
            resetAction();
        }
    }
}
