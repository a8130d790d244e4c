/*
 * Holds the minimap icon's object, rect transform, image and canvas animator for AnimationIcon and
 * MapObject.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GameMaps
{
	public class MiniMapIcon : MonoBehaviour
	{
		public GameObject GO;
		public RectTransform Trans;
		public Image Icon;
		public SelfAnimCanvas AnimControl;
	}
}
