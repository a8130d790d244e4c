/// <summary>
/// Currencies prices are paid in.
/// </summary>
public enum CurrencyType
{
    MONEY
}
