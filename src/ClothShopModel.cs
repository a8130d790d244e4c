using UnityEngine;

/// <summary>
/// Clothes in the clothes shop and in the wardrobe. The player data keeps each bought item as 1 and,
/// per slot, the ID of what the hero wears; wearing one puts it on the hero's head.
/// </summary>
public class ClothShopModel : ShopModel
{
    static readonly GameObject[] worn = new GameObject[4];

    readonly ClothModel2 cloth;
    readonly ClothesSlotType slot;

    public ClothShopModel(int id)
    {
        ClothInfo info = StaticDataObjects.Clothes.GetInfo(id);
        cloth = new ClothModel2 { ID = id, Name = info.Name, Kind = (ClothKinds)id, SubType = (ClothesSubTypes)info.Type };
        slot = info.SlotType;
        Item = cloth;
        Init();
    }

    public override void Init()
    {
        ID = cloth.ID;
        Name = cloth.Name;
        SubType = (int)cloth.SubType;
        Available = (byte)(GLOBAL_STATIC_INFO.PD.Clothes[ID] != -1 ? 1 : 0);
    }

    protected override int Price
    {
        get { return cloth.price; }
    }

    protected override bool InUse
    {
        get { return GLOBAL_STATIC_INFO.PD.ClothesOnHero[(int)slot] == ID; }
    }

    public override GameObject GetObject()
    {
        return Object.Instantiate(StaticDataObjects.Clothes.GetPrefab(ID, 1));
    }

    public override Stats[] ViewStats()
    {
        return StaticDataObjects.Clothes.ViewStats(cloth.Kind);
    }

    protected override void Open()
    {
        GLOBAL_STATIC_INFO.PD.Clothes[ID] = 1;
    }

    protected override void Use()
    {
        GLOBAL_STATIC_INFO.PD.ClothesOnHero[(int)slot] = ID;
        Dress();
    }

    /// <summary>
    /// Dresses the hero in what the player data keeps on him, in place of what he wore.
    /// </summary>
    public static void Dress()
    {
        Transform head = Player.Info.Anim.GetBoneTransform(HumanBodyBones.Head);
        foreach (var onHero in GLOBAL_STATIC_INFO.PD.ClothesOnHero)
        {
            if (worn[onHero.Key])
            {
                Object.Destroy(worn[onHero.Key]);
            }
            if (onHero.Value != -1)
            {
                worn[onHero.Key] = Object.Instantiate(StaticDataObjects.Clothes.GetPrefab(onHero.Value, 0), head, false);
            }
        }
    }
}
