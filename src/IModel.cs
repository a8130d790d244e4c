
/// <summary>
/// An item model of the shop: buying it takes its price, and it tells its stats.
/// </summary>
public interface IModel
{
    bool isBuy { get; set; }
    void GetStats(ref string outText);
}
