using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Opens a shop or the house in the store and home panel, with the controller of the asked part of
/// the catalogue over the player data; the house's head buttons switch between the wardrobe and the
/// garage. At the start it dresses the hero in the clothes he wore.
/// </summary>
public class DataControllersManager : MonoBehaviour 
{
    public UIStoreAndHome StoreAndHome;

    void Start()
    {
        StoreAndHome.HouseHead.Init(id => OpenHouse((CategoryType)id), new string[] {
            GLOBAL_STATIC_INFO.RUL ? "Гардероб" : "Wardrobe", GLOBAL_STATIC_INFO.RUL ? "Гараж" : "Garage" });
        ClothShopModel.Dress();
    }

    public void OpenShop(CategoryType type)
    {
        Open(type, false);
    }

    public void OpenHouse(CategoryType type)
    {
        Open(type, true);
    }

    void Open(CategoryType type, bool house)
    {
        switch (type)
        {
            case CategoryType.CLOTHES:
                Show(new ShopController<ClothInfo, ClothData>(StaticDataObjects.Clothes, type, house, id => new ClothShopModel(id)), house);
                break;
            case CategoryType.CARS:
                Show(new ShopController<CarStatsInfo, CarStatsData>(StaticDataObjects.Cars, type, house, id => new CarShopModel(id)), house);
                break;
            default:
                Show(new ShopController<WeaponInfo, WeaponData>(StaticDataObjects.Weapons, type, house, id => new WeaponShopModel(id)), house);
                break;
        }
    }

    void Show<T, T2>(ShopController<T, T2> control, bool house) where T : IdentifierClass where T2 : TemplateData<T>
    {
        if (house)
        {
            StoreAndHome.SetHouse(control, control);
        }
        else
        {
            StoreAndHome.SetStore(control, control);
        }
    }
}
