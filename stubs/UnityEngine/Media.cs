// Stand-in for the Unity engine: sound (silent placeholders that keep time) and rendering (no pixels;
// materials keep the values they are given).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples;
        int frequency;

        public float length { get { return (float)samples / frequency; } }

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        float playedTime;

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            playedTime = 0;
            isPlaying = true;
            // Unlike Unity, which writes nothing to the console when a source plays, this stub
            // prints the clip's name, and the tests look for that line to tell which sounds
            // played.
            System.Console.WriteLine("♪ " + (clip == null ? "" : clip.name));
        }

        public void Stop() { isPlaying = false; }

        /// <summary>Moves the play head; a non-looping source stops at the clip's end.</summary>
        internal void Advance(float dt)
        {
            if (!isPlaying || clip == null)
                return;
            playedTime += dt * pitch;
            if (playedTime < clip.length)
                return;
            if (loop)
                playedTime = clip.length > 0 ? playedTime % clip.length : 0;
            else
                isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class RenderTexture : Texture
    {
        public TextureWrapMode wrapMode;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { }

        public Color color { get; set; }

        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float value; floats.TryGetValue(property, out value); return value; }
        public void SetTexture(string property, Texture value) { textures[property] = value; }
        public Texture GetTexture(string property) { Texture value; textures.TryGetValue(property, out value); return value; }
    }

    public static class Graphics
    {
        /// <summary>
        /// This stub draws nothing, while Unity renders source into destination through the
        /// material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture destination, Material material) { }
    }
}
