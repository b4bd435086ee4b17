using UnityEngine;

/// <summary>
/// The menu bar that shows the player's coins and diamonds.
/// </summary>
public class PublicMenuPanel : MonoBehaviour
{
	public GoodsShow goodsShow;

	public void UpdateCurrencyCount()
	{
		goodsShow.Coin.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin).ToString();
		goodsShow.Diamond.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond).ToString();
	}
}
