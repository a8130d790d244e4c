/*
 * Builds the static clothing catalogue in the same pattern as the car data: one category, with id
 * 1, holds four head-slot masks that share a max-stats entry, and two prefab sets are loaded from
 * the Game and Models head paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClothStaticData : TemplateStaticData<ClothInfo, ClothData> {

    protected override void Init(out List<ClothInfo> itemsList, out List<ClothData> categoryList) {
		itemsList = new List<ClothInfo>(4);
		categoryList = new List<ClothData>(3);

		ClothData cat;
		var slot = ClothesSlotType.HEAD;
		var maxStats = new ClothInfo(slot, int.MinValue);
		cat = new ClothData(1, maxStats, new ClothInfo[]{
			new ClothInfo(slot, 0){Name = "Jason D"},
			new ClothInfo(slot, 1){Name = "Wild Tiger"},
			new ClothInfo(slot, 3){Name = "Panda"},
			new ClothInfo(slot, 2){Name = "Grin"},
		}){Name = GLOBAL_STATIC_INFO.RUL ? "Маски" : "Masks"};
		categoryList.Add(cat);
		itemsList.AddRange(cat.Items);
		InitPrefabs(0, itemsList, "Clothes/Game/Head/", false);
		InitPrefabs(1, itemsList, "Clothes/Models/Head/", false);
	}

	public Stats[] ViewStats(ClothKinds elem) {
		var inf = GetInfo((int)elem);
		return GetData(inf.Type).ViewStats(inf);
	}
}

public class ClothData : TemplateData<ClothInfo> {
    public ClothData(int id, ClothInfo maxStats, ClothInfo[] items) {
        Init(id, maxStats, items);
    }

    /// <summary>
    /// Clothing has no stat bars, so this returns an empty array rather than null.
    /// </summary>
    public override Stats[] ViewStats(ClothInfo info) {
		return new Stats[0];
	}
}

public class ClothInfo : IdentifierClass {
	public ClothesSlotType SlotType = ClothesSlotType.BODY;

	/// <summary>
	/// The BODY default never takes effect, because the only constructor assigns the given slot.
	/// </summary>
	public ClothInfo(ClothesSlotType slotType, int id = int.MinValue) {
        ID = id;
		Type = int.MinValue;
		SlotType = slotType;
    }
}
