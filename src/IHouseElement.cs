
/// <summary>
/// A part of the house: its items and the messages of their states.
/// </summary>
public interface IHouseElement
{
    IHouseModel GetHouseModel(int categoryId, int type);
    CategoryType GetHouseType();
    string StatusMessage(StatusModelHouse status);
}
