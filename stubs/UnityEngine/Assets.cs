// Stands in for the engine's plain assets: text, textures, sprites, materials, shaders, fonts and sounds (all blank but text).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] content;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] content)
        {
            this.content = content;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(content); }
        }

        public byte[] bytes
        {
            get { return content; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    // A texture that keeps its pixels, so what the code writes it can read back.
    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color32[width * height];
        }

        public TextureFormat format { get; private set; }

        public void SetPixels32(Color32[] colors)
        {
            // Copies as many colours as fit; Unity instead reports an error when the array length
            // differs from width times height.
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        // Reads from the screen, which draws nothing: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public byte[] EncodeToJPG()
        {
            // Always an empty array here; Unity returns the JPG-encoded image.
            return new byte[0];
        }

    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            // depth is ignored; Unity keeps it as the depth buffer's bit count.
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public Rect rect { get; internal set; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // Every shader name is known: a blank shader of that name.
        public static Shader Find(string name)
        {
            // Unity, by contrast, returns null for a shader name it cannot find.
            if (!shaders.TryGetValue(name, out Shader shader))
                shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    // A material that keeps the colours, numbers and textures set on it.
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            // True only for properties set on this material; Unity's answer comes from the shader,
            // whether the property was set or not.
            return properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color color)
        {
            properties[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return properties.TryGetValue(propertyName, out object value) && value is Color color ? color : Color.white;
        }

        public void SetFloat(string propertyName, float value)
        {
            properties[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            properties[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            return properties.TryGetValue(propertyName, out object value) ? value as Texture : null;
        }

        internal override Object CloneObject()
        {
            return new Material(this) { name = name };
        }

        public float GetFloat(string propertyName)
        {
            return properties.TryGetValue(propertyName, out object value) && value is float number ? number : 0f;
        }
    }

    public class Font : Object
    {
    }

    // A sound that keeps its samples, so what the code writes it can read back.
    public class AudioClip : Object
    {
        float[] data = new float[0];

        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length > 0)
                Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }
    }
}
