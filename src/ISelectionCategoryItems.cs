
/// <summary>
/// What a shop or house offers: its categories.
/// </summary>
public interface ISelectionCategoryItems
{
    DataCategory[] GetCategories();
}
