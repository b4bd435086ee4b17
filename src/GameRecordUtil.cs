using UnityEngine;
using ZPStudio;

/// <summary>
/// The saved player record on PlayerPrefs. Keys: "EffectVolumn", "MusicVolumn" (floats),
/// "Currency_&lt;item id&gt;", "RoleLevel_&lt;role id&gt;", "MissionStar_&lt;mission&gt;".
/// </summary>
public static class GameRecordUtil
{
	public static float EffectVolumn
	{
		get { return PlayerPrefs.GetFloat("EffectVolumn", 1); }
	}

	public static float MusicVolumn
	{
		get { return PlayerPrefs.GetFloat("MusicVolumn", 1); }
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static int GetCurrency(UICurrencyType type)
	{
		return PlayerPrefs.GetInt("Currency_" + (int)type, 0);
	}

	/// <summary>
	/// from names where the currency came from; the record does not keep it.
	/// </summary>
	public static void AddCurrency(UICurrencyType type, int count, UICurrencyType from = UICurrencyType.None)
	{
		PlayerPrefs.SetInt("Currency_" + (int)type, GetCurrency(type) + count);
	}

	public static void CostCurrency(UICurrencyType type, int count)
	{
		AddCurrency(type, -count);
	}

	/// <summary>
	/// Spends nothing: opens the buy dialog ("BuyPanel") offering count of a consumable at one
	/// diamond each.
	/// </summary>
	public static void BuyCurrency(UICurrencyType type, int count, bool useDiamond)
	{
		UIManager.instance.ShowPanel("BuyPanel").GetComponent<BuyPanel>().SetGoods(type, count, useDiamond);
	}

	public static int GetRoleLevel(int roleId)
	{
		return PlayerPrefs.GetInt("RoleLevel_" + roleId, 0);
	}

	public static void AddRoleLevel(int roleId, int count)
	{
		PlayerPrefs.SetInt("RoleLevel_" + roleId, GetRoleLevel(roleId) + count);
	}

	/// <summary>
	/// Walks the roles of the item table (role ids 1, 2, ... while an item has that role).
	/// </summary>
	public static bool IsHasRoleLevelMoreThan2()
	{
		for (int roleId = 1; TSingleton<ItemManager>.Instance.GetItemByTag(ItemManager.TAG_Role, roleId) != null; roleId++)
		{
			if (GetRoleLevel(roleId) > 2)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Mission 1 is always open; a later one once the previous mission has earned a star.
	/// </summary>
	public static bool IsMissionOpen(int mission)
	{
		return mission <= 1 || PlayerPrefs.GetInt("MissionStar_" + (mission - 1), 0) > 0;
	}

	public static int GetTotalMissionStar()
	{
		int total = 0;
		for (int mission = 1; mission <= ConfigManager.Instance.LevelSize; mission++)
			total += PlayerPrefs.GetInt("MissionStar_" + mission, 0);
		return total;
	}
}
