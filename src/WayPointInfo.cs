using UnityEngine;

// Компонент, управляющий путевыми точками.
public class WayPointInfo : MonoBehaviour {
    public float maxSpeed;		// Максимальная скорость транспортного средства в точке.
    public bool trackEnd;		// Путевая точка конца трассы.
}
