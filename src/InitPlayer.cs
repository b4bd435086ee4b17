using UnityEngine;

/// <summary>
/// Builds the player for a level; the level's CameraControl calls it from Awake.
/// </summary>
public static class InitPlayer
{
    /// <summary>The touch-control object holding MoveController; PlayPanel shows and hides it.</summary>
    public static GameObject touch;

    /// <summary>
    /// Creates the touch control and, at the origin on the player layer, the "Player" object: a
    /// trigger box two units tall standing on its pivot, with a "RoleSkin" child at the body's
    /// centre and a "Head" child on top.
    /// </summary>
    public static void initPlayer()
    {
        touch = new GameObject("Touch");
        touch.AddComponent<MoveController>();

        GameObject player = new GameObject("Player");
        player.layer = Layer.playerIndex;
        BoxCollider box = player.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        GameObject skin = new GameObject("RoleSkin");
        skin.transform.SetParent(player.transform, false);
        skin.transform.localPosition = new Vector3(0, 1, 0);
        Transform head = new GameObject("Head").transform;
        head.SetParent(player.transform, false);
        head.localPosition = new Vector3(0, 2, 0);

        PlayerControl control = player.AddComponent<PlayerControl>();
        control.roleSkin = skin;
        control.headTransform = head;
        // The HUD is kept across levels: redraw its hearts for the new player.
        if (PlayPanel.self)
        {
            PlayPanel.self.initBtnEnable();
        }
        GameState.state = eGameState.running;
        CameraControl.self.SetTarget(player);
    }
}
