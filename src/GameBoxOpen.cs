using UnityEngine;

/// <summary>
/// The box-open panel ("game_BoxOpen2").
/// </summary>
public class GameBoxOpen : MonoBehaviour
{
	/// <summary>Moves on from the opened box by closing this panel.</summary>
	public void OnJump()
	{
		UIManager.instance.HidePanel("game_BoxOpen2", false);
	}
}
