/*
 * Builds the static weapon catalogue. Init creates one WeaponData per weapon kind, each with a
 * single WeaponInfo, and adds both to the category and item lists. It then loads game and model
 * prefabs for the items. Every category shares one default stats object as its maximum, and the
 * names follow GLOBAL_STATIC_INFO.RUL.
 */
using System.Collections.Generic;

public class WeaponStaticData : TemplateStaticData<WeaponInfo, WeaponData>
// Статические данные о всех предметах экипировки оружия
{
    public WeaponStaticData()
    {

    }

    protected override void Init(out List<WeaponInfo> itemsList, out List<WeaponData> categoryList) // инитим информацию о предметах
    {
        // The COUNT_ELEMS values only presize the lists.
        itemsList = new List<WeaponInfo>((int)WeaponsKinds.COUNT_ELEMS);
        categoryList = new List<WeaponData>((int)WeaponsSubTypes.COUNT_ELEMS);

        // Used as MaxStats for every category: 30 rounds per magazine, 100 damage and range 200
        // are what ViewStats divides by.
        WeaponInfo defaultStats = new WeaponInfo(30, 2000, 100, 100, 5f, 1f, 200);

        // StatsName is static and must be filled before any ViewStats call. Its order matches the
        // three values ViewStats returns.
        WeaponData.StatsName = new string[] { GLOBAL_STATIC_INFO.RUL ? "Урон" : "Damage", GLOBAL_STATIC_INFO.RUL ? "Дальность" : "Range", GLOBAL_STATIC_INFO.RUL ? "Патроны" : "Ammo's" };
        // pistol
        var kind = (int)WeaponsKinds.PISTOL;
        // The item ID is set to the subtype value, overriding the int.MinValue the constructor
        // gives.
        var items = new WeaponInfo[] { new WeaponInfo(17, 1003, 5, 15, 3f, 0.5f, 50) { ID = (int)WeaponsSubTypes.GLOCK, Name = "Glock" } };
        var wd = new WeaponData(kind, defaultStats, items) { Name = GLOBAL_STATIC_INFO.RUL ? "Пистолеты" : "Pistols" };

        categoryList.Add(wd);
        // itemsList keeps the items in category order: pistol, shotgun, rifle, sniper.
        itemsList.AddRange(wd.Items);
        // shotgun
        kind = (int)WeaponsKinds.SHOTGUN;
        items = new WeaponInfo[] { new WeaponInfo(8, 1000, 3, 7, 3f, 1f, 50) { ID = (int)WeaponsSubTypes.SHOTGUN, Name = "Shotgun" } };
        wd = new WeaponData(kind, defaultStats, items) { Name = GLOBAL_STATIC_INFO.RUL ? "Дробовики" : "Shotguns" };

        categoryList.Add(wd);
        itemsList.AddRange(wd.Items);
        // M4
        kind = (int)WeaponsKinds.M4;
        items = new WeaponInfo[] { new WeaponInfo(30, 1020, 5, 15, 3f, 0.05f, 100) { ID = (int)WeaponsSubTypes.M4, Name = "m4" } };
        wd = new WeaponData(kind, defaultStats, items) { Name = GLOBAL_STATIC_INFO.RUL ? "Винтовки" : "Rifles" };

        categoryList.Add(wd);
        itemsList.AddRange(wd.Items);
        // sniper
        kind = (int)WeaponsKinds.SNIPER;
        items = new WeaponInfo[] { new WeaponInfo(5, 1000, 20, 100, 3f, 2f, 200) { ID = (int)WeaponsSubTypes.CARABIN, Name = "Carabin" } };
        wd = new WeaponData(kind, defaultStats, items) { Name = GLOBAL_STATIC_INFO.RUL ? "Снайперки" : "Snipers" };

        categoryList.Add(wd);
        itemsList.AddRange(wd.Items);

        // Prefabs are loaded once all categories are added, from separate resource folders for
        // game and model prefabs.
        InitPrefabs((int)TemplatePrefabKinds.GAME, itemsList, "Weapons/Game/", false);
        InitPrefabs((int)TemplatePrefabKinds.MODEL, itemsList, "Weapons/Models/", true);
    }

    public Stats[] ViewStats(WeaponsKinds elem)
    {
        var info = GetInfo((int)elem);
        // Looks up the item by the numeric value of elem, then the category by that item's Type,
        // and lets that WeaponData scale the stats.
        return GetData(info.Type).ViewStats(info);
    }
}
