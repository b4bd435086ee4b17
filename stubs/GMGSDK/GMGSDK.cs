// Stand-in for the ad and promotion SDK: promotions the host puts, impression logs, and rewarded videos
// that play at once, with a cool-down after each play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GMGSDK
{
	const float CoolDown = 30f;
	static float lastPlay = -CoolDown;
	static readonly List<(int pos, GameShowData data)> promotions = new List<(int pos, GameShowData data)>();

	/// <summary>The game's callback given to Init; the SDK calls it (ShowTips and the rest).</summary>
	internal static SDKCallback Callback { get; private set; }

	/// <summary>Every impression sent with SendGamePromotionLog, in order.</summary>
	internal static readonly List<(int pos, int id)> Impressions = new List<(int pos, int id)>();

	/// <summary>Host side: the SDK as on a new start, with no promotions, impressions or cool-down.</summary>
	internal static void Reset()
	{
		lastPlay = -CoolDown;
		promotions.Clear();
		Impressions.Clear();
	}

	public static void Init(SDKCallback callback)
	{
		Callback = callback;
	}

	internal static void PutPromotion(int pos, GameShowData data)
	{
		promotions.Add((pos, data));
	}

	public static void GetGamePromotionData(bool p0, int pos, Action<List<GameShowData>> callback)
	{
		callback(promotions.Where(p => p.pos == pos).Select(p => p.data).ToList());
	}

	public static void SendGamePromotionLog(int pos, int id)
	{
		Impressions.Add((pos, id));
		Debug.Log("GMGSDK promotion shown: pos " + pos + ", id " + id);
	}

	/// <summary>Plays at once and answers success, except within the cool-down after the last play.</summary>
	public static void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> resultCB)
	{
		float left = lastPlay + CoolDown - Time.realtimeSinceStartup;
		if (left > 0)
		{
			resultCB(false, PushType.rewarded_video, AdPlayResultCode.cooling, Mathf.CeilToInt(left));
			return;
		}
		lastPlay = Time.realtimeSinceStartup;
		resultCB(true, PushType.rewarded_video, AdPlayResultCode.success, 0);
	}
}

public class GameShowData
{
	public int id;
	public string icon;
	public string title;
	public Action<int> clickEvt;
}

public interface SDKCallback
{
	int GetGameLevel(bool isMax);
	int GetMaxScore();
	string GetUserData();
	void JumpPage(string data);
	void OnGotServerData(string data, List<GRewardItem> items);
	void OnMailCountChanged(int count);
	void ShowTips(string tip);
	void UseUIMode(int modeId);
}

public class GRewardItem
{
}

public enum PushType { rewarded_video, interstitial }

public enum AdPlayResultCode { success, cooling }

public enum LTAdPos { Main }
