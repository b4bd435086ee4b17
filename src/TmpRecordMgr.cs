using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The record of the current run: mission, stars picked up, player stats and items used.
/// </summary>
public class TmpRecordMgr : ZPStudio.TSingleton<TmpRecordMgr>
{
	public int CurrentMission;
	private int star;
	public PlayerStat playerStat = new PlayerStat();
	private Dictionary<int, int> costItems = new Dictionary<int, int>();

	/// <summary>
	/// Stars picked up in this run, at most 3.
	/// </summary>
	public int Star
	{
		get { return star; }
		set { star = Mathf.Min(value, 3); }
	}

	/// <summary>
	/// Starts a new run of the mission; the same playerStat object is cleared in place, so its
	/// statEvent subscribers stay.
	/// </summary>
	public void Reset(int mission)
	{
		CurrentMission = mission;
		Star = 0;
		costItems.Clear();
		playerStat.NutCount = 0;
		playerStat.Score = 0;
		playerStat.Enemy = 0;
		playerStat.Soul = 0;
		playerStat.gameTime = Time.time;
	}

	public void AddCostItem(int itemId, int count)
	{
		int old;
		costItems.TryGetValue(itemId, out old);
		costItems[itemId] = old + count;
	}
}

/// <summary>
/// Stats of the current run; statEvent is raised whenever one of them changes.
/// </summary>
public class PlayerStat
{
	public event System.Action statEvent;
	public float gameTime;
	private int nutCount, score, enemy, soul;

	public int NutCount { get { return nutCount; } set { Set(ref nutCount, value); } }
	public int Score { get { return score; } set { Set(ref score, value); } }
	public int Enemy { get { return enemy; } set { Set(ref enemy, value); } }
	public int Soul { get { return soul; } set { Set(ref soul, value); } }

	private void Set(ref int stat, int value)
	{
		if (stat == value)
			return;
		stat = value;
		if (statEvent != null)
			statEvent();
	}
}
