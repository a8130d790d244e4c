/// <summary>
/// The categories window of the shop and the house.
/// </summary>
public class UIDataCategoriesWindow
{
    public DataCategory[] Categories;
}
