
/// <summary>
/// An item in the shop.
/// </summary>
public interface IShopModel
{
    bool Buy(CurrencyType currency);
    Model GetModel { get; }
    int GetPrice(CurrencyType currency);
    StatusModelShop GetStatus(CurrencyType currency);
}
