/// <summary>
/// Currencies and owned items; each value is the item id in Resources/items_quatanex.
/// </summary>
public enum UICurrencyType
{
	None = 0,
	Coin = 1,
	Diamond = 2,
	HeroXD = 3,
	Tools2_Magnet = 4
}
