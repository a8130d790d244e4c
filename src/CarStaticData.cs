/*
 * Builds the static car catalogue. Init fills three categories of car stat entries that share one
 * maximum-stats object, adds each entry to a flat item list, and registers three prefab sets per
 * item. ViewStats turns a car kind into stat bars scaled by its category maximum.
 * CreateGameCarByIDAtPosition spawns a playable car from prefab set 2. StatsName must be set, as
 * Init does, before any ViewStats call.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InitData {
    public Vector3 Position, Rotation, Scale;
}

public class CarStaticData : TemplateStaticData<CarStatsInfo, CarStatsData> {

    protected override void Init(out List<CarStatsInfo> itemsList, out List<CarStatsData> categoryList) {
		itemsList = new List<CarStatsInfo>(18);
		categoryList = new List<CarStatsData>(5);

		// The ceilings are 100 durability, 160 speed and 100 control, so Dominator, the fastest
		// car, fills the speed bar.
		var maxStats = new CarStatsInfo(100, 160, 100, int.MinValue);
		// The labels are chosen once from RUL, so changing RUL later doesn't relabel them until
		// Init runs again.
		CarStatsData.StatsName = new string[]{GLOBAL_STATIC_INFO.RUL ? "Прочность" : "Durability", GLOBAL_STATIC_INFO.RUL ? "Скорость" : "Speed", GLOBAL_STATIC_INFO.RUL ? "Управляемость" : "Control"};
		CarStatsData cat = new CarStatsData(0, maxStats, new CarStatsInfo[]{
			new CarStatsInfo(70,  80, 80, 0){Name = "Alfa Town"},
			new CarStatsInfo(70,  80, 60, 1){Name = "Green Sun"},
			new CarStatsInfo(70,  70, 80, 3){Name = "Family Part"},
			new CarStatsInfo(90,  120, 70, 4){Name = "Big Jim"},
			new CarStatsInfo(70,  120, 80, 6){Name = "Solo"},
			new CarStatsInfo(100,  100, 60, 8){Name = "Motor X"},
			new CarStatsInfo(90,  90, 70, 12){Name = "Storm Rider"},
			new CarStatsInfo(70,  90, 70, 13){Name = "Blues"},
		}){Name = GLOBAL_STATIC_INFO.RUL ? "Обычные" : "Custom"};
		categoryList.Add(cat);
		// Items enter the flat list in category order, not ID order: Melon S, with ID 2, comes
		// after Blues, with ID 13.
		itemsList.AddRange(cat.Items);
		cat = new CarStatsData(1, maxStats, new CarStatsInfo[]{
			new CarStatsInfo(70,  120, 70, 2){Name = "Melon S"},
			new CarStatsInfo(70,  120, 80, 5){Name = "Alfa Town Sport"},
			new CarStatsInfo(70,  160, 70, 7){Name = "Dominator"},
			new CarStatsInfo(70,  140, 80, 10){Name = "Discharge"},
		}){Name = GLOBAL_STATIC_INFO.RUL ? "Спорткары" : "SportCars"};
		categoryList.Add(cat);
		itemsList.AddRange(cat.Items);
		cat = new CarStatsData(2, maxStats, new CarStatsInfo[]{
			new CarStatsInfo(90,  120, 80, 11){Name = "AmbulanceCar"},
			new CarStatsInfo(80,  100, 80, 17){Name = "Police2"},
			new CarStatsInfo(100,  70, 80, 14){Name = "Bank Car"},
			new CarStatsInfo(90,  60, 80, 15){Name = "Little Cargo"},
		}){Name = GLOBAL_STATIC_INFO.RUL ? "Спец.Транспорт" : "Special"};
		categoryList.Add(cat);
		itemsList.AddRange(cat.Items);

		// The first argument is the prefab set index; set 2, loaded from Cars/Game/, is the one
		// CreateGameCarByIDAtPosition instantiates.
		InitPrefabs(0, itemsList, "Cars/Models/M_", false);
		InitPrefabs(2, itemsList, "Cars/Game/", false);
		InitPrefabs(1, itemsList, "Cars/Wrecked/W_", false);
	}

	public Stats[] ViewStats(CarsKinds elem) {
		// The enum value is used as the car ID, and the item's Type selects the category whose
		// maximums scale its stats.
		var inf = GetInfo((int)elem);
		return GetData(inf.Type).ViewStats(inf);
	}

	public CarInfo CreateGameCarByIDAtPosition(int ID, Vector3 pos, Quaternion qua, Color color) {
		var tmp = GameObject.Instantiate(GetPrefab(ID, 2), pos, qua);
		var inf = tmp.GetComponent<CarInfo>();
		inf.Details.SetColor(color);
		// Both the navigation and traffic AI components are switched off, so neither runs on the
		// new car; a prefab lacking either one throws here.
		tmp.GetComponent<TSNavigation>().enabled = tmp.GetComponent<VehicleTrafficAI>().enabled = false;
		return inf;
	}
}

public class CarStatsData : TemplateData<CarStatsInfo> {
    public static string[] StatsName;

    public CarStatsData(int id, CarStatsInfo maxStats, CarStatsInfo[] items) {
        Init(id, maxStats, items);
    }
    /// <summary>
    /// Each value is a ratio to the category maximum and falls back to 0 when that maximum isn't
    /// positive; Big Jim's speed of 120 against 160 gives 0.75.
    /// </summary>
    public override Stats[] ViewStats(CarStatsInfo info) {
		return new Stats[] {
            new Stats () { Name = StatsName[0], Value = MaxStats.MaxHealth > 0 ? info.MaxHealth / MaxStats.MaxHealth : 0f },
			new Stats () { Name = StatsName[1], Value = MaxStats.MaxSpeed > 0 ? info.MaxSpeed / MaxStats.MaxSpeed : 0f },
			new Stats () { Name = StatsName[2], Value = MaxStats.MaxControl > 0 ? info.MaxControl / MaxStats.MaxControl : 0f }
		};
    }
}

public class CarStatsInfo : IdentifierClass {
    public float MaxHealth = 500;
    public float MaxSpeed = 100;
    public float MaxControl = 1;

	/// <summary>
	/// Both constructors set Type to int.MinValue and overwrite the field defaults.
	/// </summary>
	public CarStatsInfo(float health, float speed, float control, int id = int.MinValue) {
        ID = id;
		Type = int.MinValue;
        MaxHealth = health;
        MaxSpeed = speed;
        MaxControl = control;
    }
    public CarStatsInfo() {
        ID = int.MinValue;
		Type = int.MinValue;
        MaxHealth = 100;
        MaxSpeed = 100;
        MaxControl = 0.5f;
    }
}
