// Stand-in for the Unity engine: the built-in components that the game's scripts use (colliders,
// rigidbody, renderer and materials, camera, particles, animation, audio, navigation). Not the
// engine; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb)
                        return rb;
                return null;
            }
        }

        /// <summary>
        /// Only two box colliders can overlap here, since this base returns false and BoxCollider's
        /// override returns false for any other kind, whereas Unity tests every collider shape
        /// against every other.
        /// </summary>
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    /// <summary>Overlap tests use the world box that encloses the rotated box.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider box))
                return false;
            var (c1, e1) = WorldBox();
            var (c2, e2) = box.WorldBox();
            return Math.Abs(c1.x - c2.x) <= e1.x + e2.x && Math.Abs(c1.y - c2.y) <= e1.y + e2.y && Math.Abs(c1.z - c2.z) <= e1.z + e2.z;
        }

        (Vector3, Vector3) WorldBox()
        {
            Quaternion q = transform.rotation;
            // The half sizes are used as they are, with no scale from the transform, whereas Unity
            // sizes a box collider by its object's scale.
            Vector3 ax = q * new Vector3(size.x / 2, 0, 0), ay = q * new Vector3(0, size.y / 2, 0), az = q * new Vector3(0, 0, size.z / 2);
            var extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return (transform.position + q * center, extents);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

        internal Material Copy()
        {
            var m = new Material(name);
            foreach (var c in colors)
                m.colors[c.Key] = c.Value;
            return m;
        }
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// This is a plain array field, so reading it hands out the shared materials, unlike Unity,
        /// where reading materials gives this renderer its own instanced copies.
        /// </summary>
        public Material[] materials = new Material[0];

        internal override void Cloned() { materials = materials.Select(m => m.Copy()).ToArray(); }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public class ParticleSystem : Component
    {
        internal bool emitting = true;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        internal override void Cloned() { parameters = new Dictionary<string, object>(parameters); }
    }

    /// <summary>Plays named clips of a given length on scaled time.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, float> clips = new Dictionary<string, float>();
        string playing;
        float playedAt;

        /// <summary>Host side: gives the object a clip of that length in seconds.</summary>
        public void AddClip(string clip, float length) { clips[clip] = length; }

        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation))
                return false;
            playing = animation;
            playedAt = Time.time;
            return true;
        }

        public bool IsPlaying(string name) { return playing == name && Time.time - playedAt < clips[name]; }

        internal override void Cloned() { clips = new Dictionary<string, float>(clips); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>A source without loop stops once its clip's length has passed, in real time.</summary>
    public class AudioSource : Behaviour
    {
        float playedAt = -1f;

        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Nothing here reads this flag, so a source does not start on its own, unlike Unity, which
        /// plays the clip when the source is enabled.
        /// </summary>
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;

        public bool isPlaying { get { return playedAt >= 0 && clip && (loop || EngineHost.realTime - playedAt < clip.length); } }

        public void Play() { playedAt = EngineHost.realTime; }

        public void Stop() { playedAt = -1f; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed and stops at its stopping distance.</summary>
    public class NavMeshAgent : Behaviour
    {
        bool hasPath;
        Vector3 destination;

        public float speed = 3.5f;
        public float stoppingDistance;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            Vector3 toGo = destination - transform.position;
            float remaining = toGo.magnitude - stoppingDistance;
            if (!hasPath || remaining <= 0)
            {
                hasPath = false;
                velocity = Vector3.zero;
                return;
            }
            velocity = toGo.normalized * speed;
            transform.position = transform.position + toGo.normalized * Math.Min(speed * deltaTime, remaining);
        }
    }
}
