using UnityEngine;

/// <summary>
/// The demo panels held by PlayUIManager.
/// </summary>
public class DemoPanel : MonoBehaviour
{
	public static bool isInDemo()
	{
		PlayUIManager ui = PlayUIManager.self;
		return ui.demoPanel1.activeSelf || ui.demoPanel2.activeSelf || ui.demoPanel3.activeSelf;
	}
}
