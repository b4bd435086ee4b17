/*
 * Runs the pause menu: each button leaves the pause state by restoring Time.timeScale to 1, which
 * PlayPanel.OnPause set to 0, and then resumes play, restarts the current mission's scene behind a
 * loading panel, or returns to a main-menu panel. The static Instance points at this panel only
 * while it is enabled.
 */
using UnityEngine;
using ZPStudio;

public class PausePanel : MonoBehaviour
{
	public static PausePanel Instance;
	
	private bool isExistBossUi;
	void Update()
	{
		// Update still runs while timeScale is 0, so Escape can resume the game while it is
		// paused.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnResume();
		}
	}
	public void OnBackToMain()
	{
		Time.timeScale = 1;
		
		gameObject.SetActive(false);
		
		UIManager.instance.Back2MainUI("Role_Panel", true);
	}
	
	public void OnRestart()
	{
		// The scene load starts before the loading panel is shown so that the AsyncOperation can
		// be handed to it. Per-run state is then cleared: tutorial triggers, the pooled score
		// effects and the temporary record for this mission.
		LevelData ldat = ConfigManager.Instance.GetLevelConfig(TSingleton<TmpRecordMgr>.Instance.CurrentMission);
		
		AsyncOperation ao = Application.LoadLevelAsync(ldat.scname);
		
		GameObject staticLoading = UIManager.instance.ShowPanel("Panel_LOADING", 500, true);
		
		staticLoading.GetComponent<LoadingPanel>().setNextPanel(ao, "game_START", false, ldat.scname);
		Time.timeScale = 1;
		
		gameObject.SetActive(false);
		
		TutorialTrigger.RemoveAll();
		ScoreList.ResetAll();
		TSingleton<TmpRecordMgr>.Instance.Reset(TSingleton<TmpRecordMgr>.Instance.CurrentMission);
	}
	
	public void OnResume()
	{
		Time.timeScale = 1;

		UIManager.instance.HidePanel("game_PAUSE", false);
		UIManager.instance.ShowPanel("game_running", 0, true);
	}
	
	public void OnStore()
	{
		gameObject.SetActive(false);
		
		Time.timeScale = 1;
		
		UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
	}
	
	void OnEnable()
	{
		Instance = this;
	}
	
	void OnDisable()
	{
		Instance = null;
	}
}
