/// <summary>
/// Whether a shop item can be bought.
/// </summary>
public enum StatusModelShop
{
    CanBuy,
    NoCanBuyForCurrency
}
