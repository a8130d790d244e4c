/*
 * Component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModelsContainer : MonoBehaviour
{
    
}
