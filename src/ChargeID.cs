/// <summary>
/// Charge points of the billing SDK; each value is the SDK's charge index and the id of the
/// row in Resources/PayCost.
/// </summary>
public enum ChargeID
{
	None = 0,
	Diamond_50 = 1,
	Diamond_120 = 2,
	Diamond_200 = 3,
	Diamond_300 = 4,
	Coins_10000 = 5,
	Coins_20000 = 6
}
