
/// <summary>
/// A house category: its items and the messages of their states.
/// </summary>
public interface IHouseElement
{
    IHouseModel GetHouseModel(int categoryId, int type);
    int GetHouseType();
    string StatusMessage(StatusModelHouse status);
}
