using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Empty component; EnterToHousePanel uses only whether one is assigned.
/// </summary>
public class DataControllersManager : MonoBehaviour 
{
    
}
