using UnityEngine;
using ZPStudio;

/// <summary>
/// The buy dialog ("BuyPanel") that GameRecordUtil.BuyCurrency opens, offering a count of a consumable
/// at one diamond each. Its buttons call OnBuy and OnClose.
/// </summary>
public class BuyPanel : MonoBehaviour
{
	public UILabel label;

	UICurrencyType type;
	int count;
	bool useDiamond;

	public void SetGoods(UICurrencyType type, int count, bool useDiamond)
	{
		this.type = type;
		this.count = count;
		this.useDiamond = useDiamond;
		label.text = TSingleton<ItemManager>.Instance.GetItem((int)type).name + " x" + count + ": " + count + " diamonds";
	}

	/// <summary>
	/// With useDiamond and enough diamonds, pays and closes. Otherwise starts the Diamond_50 purchase,
	/// whose success pays and closes; a refused purchase leaves the dialog open.
	/// </summary>
	public void OnBuy()
	{
		if (useDiamond && GameRecordUtil.GetCurrency(UICurrencyType.Diamond) >= count)
			Pay();
		else
			TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.Diamond_50, null, null, Pay);
	}

	void Pay()
	{
		GameRecordUtil.CostCurrency(UICurrencyType.Diamond, count);
		GameRecordUtil.AddCurrency(type, count, UICurrencyType.Diamond);
		LogSender.Instance.sendCurrencyCostLog(UICurrencyType.Diamond, count, type);
		OnClose();
	}

	/// <summary>Hides the dialog and lets time run again, whether or not anything was bought.</summary>
	public void OnClose()
	{
		UIManager.instance.HidePanel("BuyPanel", false);
		Time.timeScale = 1;
	}
}
