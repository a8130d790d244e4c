// Stand-in for the Unity engine (UnityEngine.Camera, Canvas): a camera that projects world points
// to the screen with a plain perspective projection; it draws nothing.
namespace UnityEngine.Rendering
{
    public enum OpaqueSortMode { Default = 0, FrontToBack = 1, NoDistanceSort = 2 }
}

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public RenderTexture targetTexture;
        public Rendering.OpaqueSortMode opaqueSortMode;

        /// <summary> The first enabled camera tagged MainCamera. </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary> Pixels from the bottom left, z the depth along the view; behind the camera z is negative. </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float h = Screen.height, w = Screen.width;
            float f = h * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z;
            float d = System.Math.Abs(z) < 1E-6f ? 1E-6f : z;
            return new Vector3(w * 0.5f + local.x * f / d, h * 0.5f + local.y * f / d, z);
        }
    }

    public class Canvas : Behaviour { }
}
