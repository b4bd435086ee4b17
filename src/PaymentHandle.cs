/*
 * Applies the outcome of a finished payment. A failure is only logged. A success credits the coins
 * or diamonds named by the charge id, runs the optional callback, then refreshes the public menu
 * if it is active. For Coins_10000, Diamond_200 and Diamond_120, the success path also completes a
 * pending role unlock flagged on RoleRelatePanel.
 */
using UnityEngine;
using UnityEngine.Events;
using ZPStudio;

public class PaymentHandle
{
	public static void OnPaymentFailed(ChargeID chargeId)
	{
		WDebug.WLog ("chargeId:" + chargeId + " fail!");
		// Every case, listed or not, only breaks, so a failure has no effect beyond the log line.
		switch(chargeId){
		case ChargeID.Diamond_50:			
		case ChargeID.Diamond_120:			
		case ChargeID.Diamond_200:			
		case ChargeID.Diamond_300:	
		case ChargeID.Coins_20000:			
		case ChargeID.Coins_10000:	
			break;
		default:
			break;
		}	
	}

	/// <summary>
	/// successCallBack defaults to null, and a charge id outside the listed cases credits nothing
	/// but still runs the callback.
	/// </summary>
	public static void OnPaymentSuccess(ChargeID chargeId, UnityAction successCallBack = null)
	{	
		WDebug.WLog ("chargeId:" + chargeId + " Success!");
		WDebug.WLog ("successCallBack", successCallBack == null);
		// Currency is credited before the callback and the unlock below run, so both see the new
		// balance.
		switch(chargeId){
		case ChargeID.Coins_20000:
			GameRecordUtil.AddCurrency (UICurrencyType.Coin, 20000);
			break;						
		case ChargeID.Coins_10000:
			GameRecordUtil.AddCurrency (UICurrencyType.Coin, 10000);
			break;				
		case ChargeID.Diamond_300:
			GameRecordUtil.AddCurrency (UICurrencyType.Diamond, 300);
			break;			
		case ChargeID.Diamond_200:
			GameRecordUtil.AddCurrency (UICurrencyType.Diamond, 200);
			break;						
		case ChargeID.Diamond_120:
			GameRecordUtil.AddCurrency (UICurrencyType.Diamond, 120);
			break;
		case ChargeID.Diamond_50:
			GameRecordUtil.AddCurrency (UICurrencyType.Diamond, 50);
			break;			
		default:
			break;

		}
		if (successCallBack != null) {
			WDebug.WLog ("计费成功回调");
			successCallBack ();
		}
		// Each case refreshes PublicMenuPanel only when it exists and is active, and a pending
		// unlock is skipped as well when the panel is missing or hidden.
		switch (chargeId) {
		case ChargeID.Coins_20000:
			GameObject pmenu = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu != null && pmenu.activeSelf) {
				PublicMenuPanel pmp = pmenu.GetComponent<PublicMenuPanel> ();
				pmp.UpdateCurrencyCount ();
			}
			break;			
		case ChargeID.Coins_10000:
			GameObject pmenu2 = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu2 != null && pmenu2.activeSelf) {
				PublicMenuPanel pmp = pmenu2.GetComponent<PublicMenuPanel> ();

				// The flag is cleared before spending so the unlock is not repeated. Then buycost
				// is deducted in coins, the role whose id is read from the RoleID record gains 2
				// levels, the panel is notified, and the spend is logged against the role's item
				// id.
				if (RoleRelatePanel.self.winNeedCost) {
					//解锁人物
					int roleId = GameRecordUtil.GetInt ("RoleID");

					RoleRelatePanel.self.winNeedCost = false;
					GameRecordUtil.CostCurrency (UICurrencyType.Coin, RoleRelatePanel.self.buycost);
					GameRecordUtil.AddRoleLevel (roleId, 2);
					RoleRelatePanel.self.OnPaymentResult ();
					LogSender.Instance.sendCurrencyCostLog (UICurrencyType.Coin, RoleRelatePanel.self.buycost, ZPStudio.TSingleton<ItemManager>.Instance.RoleId2ItemId(roleId));
				}
				pmp.UpdateCurrencyCount ();
			}

			break;				
		case ChargeID.Diamond_300:
			GameObject pmenu3 = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu3 != null && pmenu3.activeSelf) {
				PublicMenuPanel pmp = pmenu3.GetComponent<PublicMenuPanel> ();
				pmp.UpdateCurrencyCount ();
			}
			break;			
		case ChargeID.Diamond_200:
			GameObject pmenu4 = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu4 != null && pmenu4.activeSelf) {
				PublicMenuPanel pmp = pmenu4.GetComponent<PublicMenuPanel> ();

				// Same unlock as the coin path, but paid in diamonds and adding 1 level.
				if (RoleRelatePanel.self.winNeedCost) {
					//解锁人物
					int roleId = GameRecordUtil.GetInt ("RoleID");

					RoleRelatePanel.self.winNeedCost = false;
					GameRecordUtil.CostCurrency (UICurrencyType.Diamond, RoleRelatePanel.self.buycost);
					GameRecordUtil.AddRoleLevel (roleId, 1);
					RoleRelatePanel.self.OnPaymentResult ();
					LogSender.Instance.sendCurrencyCostLog (UICurrencyType.Diamond, RoleRelatePanel.self.buycost, ZPStudio.TSingleton<ItemManager>.Instance.RoleId2ItemId(roleId));
				}

				pmp.UpdateCurrencyCount ();
			}

			break;						
		case ChargeID.Diamond_120:
			GameObject pmenu5 = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu5 != null && pmenu5.activeSelf) {
				PublicMenuPanel pmp = pmenu5.GetComponent<PublicMenuPanel> ();

				// Identical to the Diamond_200 unlock.
				if (RoleRelatePanel.self.winNeedCost) {
					//解锁人物
					int roleId = GameRecordUtil.GetInt ("RoleID");

					RoleRelatePanel.self.winNeedCost = false;
					GameRecordUtil.CostCurrency (UICurrencyType.Diamond, RoleRelatePanel.self.buycost);
					GameRecordUtil.AddRoleLevel (roleId, 1);
					RoleRelatePanel.self.OnPaymentResult ();
					LogSender.Instance.sendCurrencyCostLog (UICurrencyType.Diamond, RoleRelatePanel.self.buycost, ZPStudio.TSingleton<ItemManager>.Instance.RoleId2ItemId(roleId));
				}

				pmp.UpdateCurrencyCount ();
			}

			break;			
		// Diamond_50 only refreshes the panel, with no unlock check.
		case ChargeID.Diamond_50:
			GameObject pmenu6 = UIManager.instance.GetPanel("PublicMenuPanel");
			if (pmenu6 != null && pmenu6.activeSelf) {
				PublicMenuPanel pmp = pmenu6.GetComponent<PublicMenuPanel> ();
				pmp.UpdateCurrencyCount ();
			}
			break;			
		default:
			break;
		}

	}

}
