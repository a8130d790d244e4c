using System;
using System.Collections.Generic;

/// <summary>
/// One part of the catalogue as a shop or the house shows it: its categories with the IDs of their
/// items, each item's model and the messages of their states. The house lists only what is owned.
/// </summary>
public class ShopController<T, T2> : ISelectionCategoryItems, IStore, IHouseElement
    where T : IdentifierClass where T2 : TemplateData<T>
{
    readonly TemplateStaticData<T, T2> data;
    readonly CategoryType kind;
    readonly bool house;
    readonly Func<int, ShopModel> create;

    public ShopController(TemplateStaticData<T, T2> data, CategoryType kind, bool house, Func<int, ShopModel> create)
    {
        this.data = data;
        this.kind = kind;
        this.house = house;
        this.create = create;
    }

    /// <summary>
    /// A category is available when it has an item to show.
    /// </summary>
    public DataCategory[] GetCategories()
    {
        var categories = new DataCategory[data.Categories.Length];
        for (int i = 0; i < categories.Length; i++)
        {
            T2 category = data.Categories[i];
            var types = new List<int>(category.Items.Length);
            foreach (T item in category.Items)
            {
                if (!house || create(item.ID).Available == 1)
                {
                    types.Add(item.ID);
                }
            }
            categories[i] = new DataCategory { ID = category.ID, Name = category.Name, Types = types.ToArray(), Available = types.Count > 0 };
        }
        return categories;
    }

    public IShopModel GetShopModel(int categoryId, int type)
    {
        return create(type);
    }

    public IHouseModel GetHouseModel(int categoryId, int type)
    {
        return create(type);
    }

    public CategoryType GetHouseType()
    {
        return kind;
    }

    public string StatusMessage(StatusModelShop status)
    {
        switch (status)
        {
            case StatusModelShop.Bought:
                return GLOBAL_STATIC_INFO.RUL ? "Куплено" : "Bought";
            case StatusModelShop.FullAmmo:
                return GLOBAL_STATIC_INFO.RUL ? "Полный боезапас" : "Full ammo";
            case StatusModelShop.NotAvailable:
                return GLOBAL_STATIC_INFO.RUL ? "Нет оружия" : "No weapon";
            case StatusModelShop.NoCanBuyForCurrency:
                return GLOBAL_STATIC_INFO.RUL ? "Не хватает денег" : "Not enough money";
            default:
                return GLOBAL_STATIC_INFO.RUL ? "Купить" : "Buy";
        }
    }

    public string StatusMessage(StatusModelHouse status)
    {
        if (status == StatusModelHouse.Used)
        {
            return GLOBAL_STATIC_INFO.RUL ? "Выбрано" : "Selected";
        }
        return GLOBAL_STATIC_INFO.RUL ? "Выбрать" : "Select";
    }
}
