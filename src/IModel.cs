
/// <summary>
/// An item model of the shop.
/// </summary>
public interface IModel
{
}
