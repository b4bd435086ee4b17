using UnityEngine;

/// <summary>
/// The role panel. winNeedCost and buycost describe a role unlock waiting for a purchase.
/// </summary>
public class RoleRelatePanel : MonoBehaviour
{
	public static RoleRelatePanel self;

	public bool winNeedCost;
	public int buycost;
	public PayPoint payPoint;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Once the selected role ("RoleID") has a level, its buy button gives way to the level button.
	/// </summary>
	public void OnPaymentResult()
	{
		if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) > 0)
		{
			payPoint.BuyRole.gameObject.SetActive(false);
			payPoint.LevelAdd.gameObject.SetActive(true);
		}
	}
}
