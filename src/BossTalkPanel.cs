using UnityEngine;

/// <summary>
/// The boss dialogue panel; while it is shown the camera does not bring back the HUD.
/// </summary>
public class BossTalkPanel : MonoBehaviour
{
	public static BossTalkPanel Instance;

	void Awake()
	{
		Instance = this;
	}
}
