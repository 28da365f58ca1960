// Stand-in for the Unity engine (UnityEngine): camera, renderers, meshes, lights, particles,
// animators and audio. The camera's projection is real; renderers and the rest only hold their
// values, since nothing is drawn. A playing sound lasts its clip's length in unscaled time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public bool isOrthoGraphic;
        public CameraClearFlags clearFlags;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Pixels from the bottom-left corner; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // The projection is always perspective because isOrthoGraphic and orthographicSize are
            // not read, while Unity projects orthographically when the camera is set so.
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float depth = local.z;
            float nx = local.x / (depth * TanHalf * Aspect), ny = local.y / (depth * TanHalf);
            return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, depth);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
            Vector3 dir = transform.rotation * new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
            return new Ray(transform.position, dir);
        }
    }

    public sealed class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
        Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetFloat(string property, float value) { properties[property] = value; }
        public void SetColor(string property, Color value) { properties[property] = value; }
        internal Material Copy()
        {
            var m = (Material)MemberwiseClone();
            m.properties = new Dictionary<string, object>(properties);
            return m;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal Material sharedMaterial = new Material();
        internal Material instanceMaterial;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get { return instanceMaterial ?? (instanceMaterial = sharedMaterial.Copy()); }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];

        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        /// <summary>
        /// These three do nothing in this stub; Unity computes normals and bounds from the vertices
        /// and triangles and reorders the mesh data for rendering.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void Optimize() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public sealed class Light : Behaviour { }

    public sealed class Projector : Behaviour
    {
        public float orthographicSize;
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// The value is only stored in this stub, whereas in Unity the Animator's transitions read
        /// it.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop;
        float startedAt = float.NegativeInfinity;
        bool playing;

        /// <summary>Plays until the clip's length has passed (or until Stop, when looping).</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realTime < startedAt + clip.length); }
        }
        public void Play() { playing = true; startedAt = Time.realTime; }
        public void Stop() { playing = false; }
    }
}
