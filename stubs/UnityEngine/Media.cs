// Stands in for the Unity engine, which can't be had here: rendering, particles, animation and
// audio only hold their state; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// In this stub any name gives a new shader, while Unity's Shader.Find returns null when it
        /// finds no shader of that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) => this.shader = shader;

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// In this stub this is a plain field that gives back the material as assigned, shared and
        /// with its name unchanged. Unity's Renderer.material makes an instance for the renderer
        /// and adds " (Instance)" to the name.
        /// </summary>
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        readonly Vector3[] positions = new Vector3[2];

        public void SetWidth(float start, float end) => (startWidth, endWidth) = (start, end);
        public void SetColors(Color start, Color end) => (startColor, endColor) = (start, end);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public float time;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        // Moves the system on by t seconds, from 0 when restarting, and leaves it paused.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool loop;
        public float volume = 1.0f;
        bool playing;
        double startTime;

        // From the scheduled start on, until stopped.
        public bool isPlaying => playing && AudioSettings.dspTime >= startTime;

        public void Play() => PlayScheduled(AudioSettings.dspTime);
        public void Stop() => playing = false;

        public void PlayScheduled(double time)
        {
            playing = true;
            startTime = time;
        }
    }
}
