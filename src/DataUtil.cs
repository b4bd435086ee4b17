using UnityEngine;

/// <summary>
/// Key-value ints on PlayerPrefs (the same store as GameRecordUtil), e.g. "Armor".
/// </summary>
public static class DataUtil
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
