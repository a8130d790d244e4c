
/// <summary>
/// An item in the house.
/// </summary>
public interface IHouseModel
{
    Model GetModel { get; }
    StatusModelHouse GetStatus();
    bool Select(bool state);
    bool CanSelect(bool state);
}
