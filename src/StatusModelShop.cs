/// <summary>
/// Whether a shop item can be bought: yes, not for the money there is, already bought, its ammo
/// is full, or the player has no such weapon.
/// </summary>
public enum StatusModelShop
{
    CanBuy,
    NoCanBuyForCurrency,
    Bought,
    FullAmmo,
    NotAvailable
}
