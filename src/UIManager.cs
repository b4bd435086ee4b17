using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the UI root, which it keeps across scenes. Panels are descendants of the root, found by
/// GameObject name whether active or not. The depth and bool arguments of the call sites are ignored.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>Activates the named panel and returns it, or null when the root has none.</summary>
	public GameObject ShowPanel(string name, int depth = 0, bool b = true)
	{
		GameObject panel = GetPanel(name);
		if (panel != null)
		{
			panel.SetActive(true);
		}
		return panel;
	}

	public void HidePanel(string name, bool b)
	{
		GameObject panel = GetPanel(name);
		if (panel != null)
		{
			panel.SetActive(false);
		}
	}

	public GameObject GetPanel(string name)
	{
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			if (t.name == name)
			{
				return t.gameObject;
			}
		}
		return null;
	}

	/// <summary>Loads the main scene, then shows the given panel.</summary>
	public void Back2MainUI(string panel, bool b)
	{
		StartCoroutine(ShowAfterLoad(Application.LoadLevelAsync("main"), panel));
	}

	IEnumerator ShowAfterLoad(AsyncOperation op, string panel)
	{
		yield return op;
		ShowPanel(panel);
	}

	public void ShowBossUI()
	{
		ShowPanel("BossUI");
	}

	public void HideBossUI()
	{
		HidePanel("BossUI", false);
	}
}
