/*
 * Keeps references to the game scene's panels. Awake publishes the manager through self, unfreezes
 * time, deactivates every direct child and then shows only the start panel. Later calls show the
 * play panel, show the complete panel after a delay, add panel instances as children, or reopen
 * the most recent entry in backPanels.
 */
using UnityEngine;
using System.Collections;

public class PlayUIManager : MonoBehaviour 
{
	public static PlayUIManager self;
	
	public GameObject playPanel;
	public GameObject pausePanel;
	
	public GameObject gameStartPanel;
	
	public GameObject gameOverPanel;
	public GameObject gameOverPanel2;
	public GameObject gameCompletePanel;
	
	public GameObject optionPanel;
	public GameObject demoPanel1;
	public GameObject demoPanel2;
	public GameObject demoPanel3;
	
	public GameObject storePanel;
	
	public System.Collections.Generic.List<GameObject> backPanels;
	
	public float showCompletePanelDelay = 3;
	
	void Awake()
	{
		self = this;
		
		backPanels = new System.Collections.Generic.List<GameObject>();
		Time.timeScale = 1;
		for(int i = 0; i < transform.childCount; i ++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		gameStartPanel.SetActive(true);
	}
	
	public void OnInitOver()
	{
		playPanel.SetActive(true);
	}
	
	public void ShowCompletePanel()
	{
		StartCoroutine(ExeShowCompletePanel());
	}
	
	IEnumerator ExeShowCompletePanel()
	{
		// The delay uses scaled time, so it stalls while the game is frozen.
		yield return new WaitForSeconds(showCompletePanelDelay);
		self.gameCompletePanel.SetActive(true);
	}
	

	
	public GameObject AddPanel(GameObject panel)
	{
		GameObject obj = NGUITools.AddChild(gameObject, panel);
		obj.SetActive(true);
		
		return obj;
	}
	
	void OnBack()
	{
		// Pops the last entry, so at least one panel must have been pushed first.
		GameObject obj = backPanels[backPanels.Count - 1];
		obj.SetActive(true);
		
		backPanels.RemoveAt(backPanels.Count - 1);
	}
}
