using UnityEngine;

/// <summary>
/// Player settings, the row of Resources/Player.
/// </summary>
public class PlayerConfig
{
	public AudioClip[] comboSounds;
}
