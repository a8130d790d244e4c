/// <summary>
/// An item of the catalogue in the shop and in the house. Buying goes through its item model, which
/// takes the price; what is bought and what is in use are kept in the player data and saved.
/// </summary>
public abstract class ShopModel : Model, IShopModel, IHouseModel
{
    protected IModel Item;

    protected abstract int Price { get; }

    /// <summary> The player data's record of a purchase. </summary>
    protected abstract void Open();

    /// <summary> Whether the house has this item in use. </summary>
    protected virtual bool InUse
    {
        get { return false; }
    }

    /// <summary> Puts the item to use: the player data's record and the item in the game. </summary>
    protected virtual void Use()
    {
    }

    public override string GetCount()
    {
        string count = string.Empty;
        Item.GetStats(ref count);
        return count;
    }

    public int GetPrice(CurrencyType currency)
    {
        return Price;
    }

    public virtual StatusModelShop GetStatus(CurrencyType currency)
    {
        return Available == 1 ? StatusModelShop.Bought : MoneyStatus();
    }

    protected StatusModelShop MoneyStatus()
    {
        return PlayerController.I.ControlMoney.Money >= Price ? StatusModelShop.CanBuy : StatusModelShop.NoCanBuyForCurrency;
    }

    public bool Buy(CurrencyType currency)
    {
        if (GetStatus(currency) != StatusModelShop.CanBuy)
        {
            return false;
        }
        Item.isBuy = true;
        if (Item.isBuy)
        {
            Open();
            GLOBAL_STATIC_INFO.SavePlayerData();
        }
        return Item.isBuy;
    }

    public StatusModelHouse GetStatus()
    {
        return InUse ? StatusModelHouse.Used : StatusModelHouse.CanUse;
    }

    public bool CanSelect(bool state)
    {
        return state;
    }

    /// <summary>
    /// Only an item that can be used is selected.
    /// </summary>
    public bool Select(bool state)
    {
        if (!state)
        {
            return false;
        }
        Use();
        GLOBAL_STATIC_INFO.SavePlayerData();
        return true;
    }
}
