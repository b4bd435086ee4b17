/// <summary>
/// Writes the payment and currency-spending logs, with what the player holds, through WDebug.
/// </summary>
public class LogSender
{
	public static readonly LogSender Instance = new LogSender();

	public void sendPaymentLog(ChargeID chargeId)
	{
		WDebug.WLog("PaymentLog{" + GameTools.LOGFORMAT("chargeId", (int)chargeId) + GameTools.LOGFORMAT("items", GameTools.getItemList(), true) + "}");
	}

	public void sendCurrencyCostLog(UICurrencyType currency, int cost, UICurrencyType item)
	{
		WDebug.WLog("CurrencyCostLog{" + GameTools.LOGFORMAT("currency", (int)currency) + GameTools.LOGFORMAT("cost", cost) + GameTools.LOGFORMAT("item", (int)item) + GameTools.LOGFORMAT("items", GameTools.getItemList(), true) + "}");
	}
}
