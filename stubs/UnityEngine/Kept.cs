// Stand-in for the Unity engine: parts that draw or play, which only keep the state they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Only records the name in this stub, unlike Unity, where a trigger also drives the
        /// animator's state machine.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>The clips PlayOneShot was given, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// A plain field in this stub, unlike Unity, where reading material gives a copy made for
        /// this renderer.
        /// </summary>
        public Material material;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get => points.Count;
            set
            {
                while(points.Count < value) points.Add(Vector3.zero);
                if(points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public Image image;
    }
}
