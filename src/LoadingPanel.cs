using System.Collections;
using UnityEngine;

/// <summary>
/// The loading screen: once the scene load is done it shows the next panel and hides itself.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
	public void setNextPanel(AsyncOperation op, string nextPanel, bool b, string sceneName)
	{
		StartCoroutine(WaitLoad(op, nextPanel));
	}

	IEnumerator WaitLoad(AsyncOperation op, string nextPanel)
	{
		yield return op;
		UIManager.instance.ShowPanel(nextPanel);
		gameObject.SetActive(false);
	}
}
