using UnityEngine;

/// <summary>
/// Monster settings, the row of Resources/MonsterConfig.
/// </summary>
public class MonsterConfig
{
	public GameObject bigCoin;
	public Vector3 bigCoinShift;
}
