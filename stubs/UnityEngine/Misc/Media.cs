// Stand-in for the Unity engine (AudioClip, AudioSource, ParticleSystem, Renderer, MeshRenderer,
// SpriteRenderer, Material, Mesh, Texture, RenderTexture, Sprite): plain data holders. Nothing is
// heard or drawn; art that is missing is a blank placeholder.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float pitch = 1f;
        public int priority = 128;
        public float maxDistance = 500f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying becomes true when a clip is set and stays true until Stop, since nothing is
        /// played, while in Unity it turns false by itself once a clip that does not loop has
        /// ended.
        /// </summary>
        public void Play() { isPlaying = clip; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float duration = 5f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    /// <summary> A blank placeholder sprite: its bounds are the host's size, a unit square unless set. </summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0.2f));
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
        public Material() { }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// vertices is a plain field, so changing an element of the array changes this mesh at
        /// once, while Unity's vertices property hands out a copy that takes effect only when it is
        /// assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles;

        /// <summary> The box around the vertices. </summary>
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                var b = new Bounds(vertices[0], Vector3.zero);
                foreach (Vector3 v in vertices) b.Encapsulate(v);
                return b;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_SharedMaterial;
        Material instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; instance = null; } }

        /// <summary> This renderer's own copy of its material, made on first use, as Unity does. </summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = m_SharedMaterial ? new Material(m_SharedMaterial) : new Material();
                return instance;
            }
            set { m_SharedMaterial = value; instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }
}
