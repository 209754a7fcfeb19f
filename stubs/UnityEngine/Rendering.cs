// Stand-ins for UnityEngine's rendering types: assets and components that hold their state
// (textures, sprites, materials, renderers, cameras, canvases); nothing is drawn.

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 256, height = 256;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Sprite : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader with that name in this stub, unlike Unity, which returns
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
    }
    public class Mesh : Object { }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        /// <summary>
        /// Both accessors work on the shared array here, unlike Unity, where reading materials
        /// gives copies owned by this renderer.
        /// </summary>
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }
    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}
