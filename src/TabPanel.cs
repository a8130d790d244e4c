/*
 * Marks a panel with the shop category it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TabPanel : MonoBehaviour
{
    public CategoryType PanelType;
}
