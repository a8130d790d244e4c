using System;
using UnityEngine;

/// <summary>
/// An enemy of the hallway shootout.
/// </summary>
public class EnemyHallway : MonoBehaviour
{
}
