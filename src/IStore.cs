
/// <summary>
/// A shop category: its items and the messages of their states.
/// </summary>
public interface IStore
{
    IShopModel GetShopModel(int categoryId, int type);
    string StatusMessage(StatusModelShop status);
}
