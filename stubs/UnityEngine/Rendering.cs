// Stand-in for UnityEngine's rendering types: renderers, meshes, materials, shaders, textures, sprites, fonts, GUI events, render settings, gizmos. Plain holders; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderer derives from Behaviour in this stub, while in Unity it derives from Component and
    /// declares its own enabled property.
    /// </summary>
    public class Renderer : Behaviour
    {
        Material mShared;
        [NonSerialized] bool mInstanced;

        // The first read gives this renderer its own copy of the shared material (a default one when there is none).
        public Material material
        {
            get
            {
                if (!mInstanced)
                {
                    mShared = mShared != null ? new Material(mShared) { name = mShared.name + " (Instance)" } : new Material(Shader.Find("Standard"));
                    mInstanced = true;
                }
                return mShared;
            }
            set { mShared = value; mInstanced = value != null; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];

        public int positionCount { get { return mPositions.Length; } set { Array.Resize(ref mPositions, value); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
        public Vector3 GetPosition(int index) { return mPositions[index]; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        internal Mesh Copy() { return new Mesh { name = name + " Instance", vertices = (Vector3[])vertices.Clone(), colors = (Color[])colors.Clone() }; }
    }

    public class MeshFilter : Component
    {
        Mesh mShared;
        [NonSerialized] bool mInstanced;

        // The first read gives this filter its own copy of the shared mesh (a new empty one when there is none).
        public Mesh mesh
        {
            get
            {
                if (!mInstanced) { mShared = mShared != null ? mShared.Copy() : new Mesh(); mInstanced = true; }
                return mShared;
            }
            set { mShared = value; mInstanced = value != null; }
        }
    }

    public class Shader : Object
    {
        internal Shader() { }
        /// <summary>
        /// Always gives a new shader carrying the name, unlike Unity, which gives null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mColors = new Dictionary<string, Color>(source.mColors);
            mFloats = new Dictionary<string, float>(source.mFloats);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
            mOffsets = new Dictionary<string, Vector2>(source.mOffsets);
        }

        public Shader shader { get; set; }
        // A colour never set reads as white.
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color value) { mColors[propertyName] = value; }
        public Color GetColor(string propertyName) { return mColors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
        public void SetFloat(string propertyName, float value) { mFloats[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { mTextures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return mTextures.TryGetValue(propertyName, out Texture t) ? t : null; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return mOffsets.TryGetValue(propertyName, out Vector2 o) ? o : Vector2.zero; }
    }

    public class Texture : Object
    {
        internal int mWidth, mHeight;

        internal Texture() { }
        public virtual int width { get { return mWidth; } }
        public virtual int height { get { return mHeight; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { mWidth = width; mHeight = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored here, while Unity uses them to choose the
        /// texture's pixel storage and mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>
        /// Both bodies are empty, so no pixels are read or uploaded, unlike Unity, where ReadPixels
        /// copies from the active render target and Apply sends changes to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        // The pixels are blank, so the encoders give a small fixed image header's worth of bytes.
        public byte[] EncodeToJPG() { return new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { mWidth = width; mHeight = height; }
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
        public Texture2D texture { get; internal set; }
    }

    public class Font : Object { }

    [Serializable]
    public class GUIStyle { }

    public class Event
    {
        // GUI coordinates run downward from the top-left, so y is flipped from Input.mousePosition.
        public static Event current { get { return new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) }; } }
        public Vector2 mousePosition { get; set; }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Draws nothing here, while Unity draws the sphere as a gizmo in the editor.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
