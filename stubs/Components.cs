// Stand-in for Unity's built-in components and assets (UnityEngine): rigidbodies on the ground
// plane y = 0, colliders, cameras, particles, animators, audio, materials and textures. No renderer
// is rebuilt: Graphics.Blit records what was drawn where.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float angularDrag;
        public RigidbodyConstraints constraints;
        bool grounded;

        /// <summary>
        /// Gravity, then the velocity moves the body. A falling body stops on the ground and is sent
        /// OnCollisionEnter when it arrives, not again while it rests there.
        /// </summary>
        internal void Step()
        {
            if ((constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition)
                return;
            if (useGravity)
                velocity += Physics.gravity * Time.deltaTime;
            Vector3 p = transform.position + velocity * Time.deltaTime;
            bool arrived = false;
            if (p.y < 0 && velocity.y <= 0)
            {
                p.y = 0;
                velocity.y = 0;
                arrived = !grounded;
                grounded = true;
            }
            else if (p.y > 0)
            {
                grounded = false;
            }
            transform.position = p;
            if (arrived)
                gameObject.SendMessage("OnCollisionEnter", new Collision());
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Objects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Orthographic, looking along +z: the camera's position is the middle of the screen.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            float pixels = Screen.height / (2 * orthographicSize);
            return new Vector3(Screen.width / 2f + p.x * pixels, Screen.height / 2f + p.y * pixels, p.z);
        }

        /// <summary>
        /// Hands a screen-sized image to the camera's OnRenderImage effects, drawn to the screen.
        /// </summary>
        public void Render()
        {
            var source = new RenderTexture(Screen.width, Screen.height, 24);
            foreach (Component c in gameObject.components.ToArray())
                Engine.Send(c, "OnRenderImage", source, null);
        }
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve startSize;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve startSize
            {
                get => system.startSize;
                set => system.startSize = value;
            }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;

            public MinMaxCurve(float min, float max)
            {
                constantMin = min;
                constantMax = max;
            }
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float startTime;

        /// <summary>
        /// Until stopped or, when not looping, until the clip's length has passed.
        /// </summary>
        public bool isPlaying => playing && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Shader : Object
    {
        public bool isSupported = true;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public enum RenderTextureFormat
    {
        Default,
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The temporaries handed out and not yet released.
        /// </summary>
        public static readonly List<RenderTexture> temporaries = new List<RenderTexture>();

        public int width, height;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            var rt = new RenderTexture(width, height, depthBuffer) { format = format };
            temporaries.Add(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            temporaries.Remove(temp);
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        internal readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material(Shader shader)
        {
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }
    }

    /// <summary>
    /// One Graphics.Blit: the source, where it was drawn, and the material with its vectors then.
    /// </summary>
    public class Drawing
    {
        public Texture source;
        public RenderTexture destination;
        public Material material;
        public Dictionary<string, Vector4> vectors;
    }

    public static class Graphics
    {
        public static readonly List<Drawing> drawn = new List<Drawing>();

        public static void Blit(Texture source, RenderTexture dest, Material mat = null)
        {
            drawn.Add(new Drawing { source = source, destination = dest, material = mat, vectors = mat == null ? null : new Dictionary<string, Vector4>(mat.vectors) });
        }
    }

    /// <summary>
    /// Nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum HideFlags
    {
        DontSave = 52,
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
