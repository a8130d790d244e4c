using UnityEngine;
using System;
using System.Collections.Generic;

using Random = UnityEngine.Random;

using System.Xml.Serialization;

// Главный класс Симуляции Трафика.
public class TSMainManager : MonoBehaviour {
	public static TSMainManager Instance;

	// Класс информации Режимов транспортных средств.
    [Serializable] public class VehicleTypePresets {
        public TSLaneInfo.VehicleType vehicleType;	// Перечисление, какие бывают транспортные средства.
        public string name;							// Название типа транспортного средства.
    }

	// Ссылка на пути.
    [XmlArrayItem("Lane")] [XmlArray("Lanes")]
    [SerializeField] public TSLaneInfo[] lanes;		
	
	// Количество полос.
    public int CountLanes;

	// Индекс текущих механизмов.
    public int
    	menuSelection,
        laneMenuSelection,
        connectionsMenuSelection,
        settingsMenuSelection;

	// Общие параметры линий.
    public float
    	visualLinesWidth = 5,
    	resolution = 4,
    	resolutionConnectors = 4,
    	laneCurveSpeedMultiplier = 1,
    	connectorsCurveSpeedMultiplier = 1;

	// Перечисление, которое позволяет редактировать тип транспортных средств в соответствии с типом полосы движения.
    public TSLaneInfo.VehicleType defaultVehicleType = TSLaneInfo.VehicleType.Pedestrians;
    
    // Список описаний типов транспортных средств.
    [SerializeField] public List <VehicleTypePresets> vehicleTypePresets = new List <VehicleTypePresets> ();

    // Подготовка основных переменных, перед началом работы симуляции.
    void Awake() {
        // Only the first manager survives. A duplicate removes just this component, not its
        // GameObject, and skips lane setup.
        if (Instance == null)
            Instance = this;
        else {
            EditorDebugError.DublicateScript (GetType (), Instance.gameObject, gameObject, false);
            Destroy (this);
            return;
        }

        // lanes must be assigned. The counts are cached once here, so later changes to lanes or
        // points are not reflected.
        CountLanes = lanes.Length;

        for (int i = 0; i < CountLanes; i++)
        	lanes[i].CountPoints = lanes[i].points.Length;
    }
}
