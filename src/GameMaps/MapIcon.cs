/*
 * Holds the world-map icon's object, transform, renderer and animator, plus the scaling flag and
 * base scale that MapObject multiplies by the map zoom.
 */
using UnityEngine;
namespace GameMaps
{
	public class MapIcon : MonoBehaviour
	{
		public GameObject GO;
		public Transform Trans;
		public SpriteRenderer Icon;
		public SpriteAnimations AnimControl;
		public bool isScaleable = true;
		public Vector3 baseScale = TransEx.V3One;
	}
}
