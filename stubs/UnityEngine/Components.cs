// Stand-in for Unity's UnityEngine built-in components and physics: they hold their values (a playing animation clip sends its events); Physics2D queries find nothing, no collision is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    // ---- physics ----
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => default(RaycastHit2D);
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => new RaycastHit2D[0];
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => new Collider2D[0];
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { }
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore) { }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider => null;
        public Vector2 normal { get; set; }
        public float distance { get; set; }
    }

    public class Rigidbody : Component
    {
        const float mass = 1f;
        public Vector3 velocity { get; set; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        const float mass = 1f;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
        public void AddRelativeForce(Vector2 relativeForce) => AddRelativeForce(relativeForce, ForceMode2D.Force);
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) => AddForce(transform.rotation * (Vector3)relativeForce, mode);
        public void AddTorque(float torque) => AddTorque(torque, ForceMode2D.Force);
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (isKinematic) return;
            angularVelocity += torque * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        protected virtual Vector2 LocalSize => Vector2.zero;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        protected override Vector2 LocalSize => size;
    }

    // Collision data: never produced by the engine (no collision is simulated); settable so a host can build one.
    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }
    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
    }
    public class Collision
    {
        public GameObject gameObject { get; set; }
        public Transform transform => gameObject?.transform;
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }
    public class Collision2D
    {
        public GameObject gameObject { get; set; }
        public Transform transform => gameObject?.transform;
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
    }

    // ---- particles ----
    public class ParticleSystem : Component
    {
        MinMaxCurve rateCurve = new MinMaxCurve(10f);
        bool playing;
        int count;

        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public int particleCount => count;
        public bool isPlaying => playing;
        public EmissionModule emission => new EmissionModule(this);
        public void Play() => playing = true;
        // Particles are not simulated: those emitted live until the system stops (the game waits on particleCount after Stop).
        public void Stop() { playing = false; count = 0; }
        public void Emit(int n) => count += n;

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rate { get => system.rateCurve; set => system.rateCurve = value; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { constantMax = constant; }
            public float constantMax { get; set; }
        }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents?.Clear();
            return 0;
        }
    }

    // ---- animation ----
    public class AnimationClip : Object
    {
        /// <summary>Seconds; 0 (the default) means the clip ends on the frame after it starts.</summary>
        public float length { get; set; }
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public AnimationEvent[] events => eventList.ToArray();
        public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    /// <summary>
    /// A clip playing on an object: as the clip's time passes each event, the event's function is
    /// sent to the object's scripts. The time is the game time since the start, or the state's time
    /// when a script sets it further. It ends with the clip, or when the object or player stops.
    /// </summary>
    internal sealed class ClipPlayer
    {
        readonly Behaviour owner;
        readonly AnimationClip clip;
        readonly AnimationState state;
        readonly System.Func<ClipPlayer> current;
        readonly double start = Engine.time;
        float last = -1f;

        ClipPlayer(Behaviour a_owner, AnimationClip a_clip, AnimationState a_state, System.Func<ClipPlayer> a_current)
        {
            owner = a_owner; clip = a_clip; state = a_state; current = a_current;
        }

        internal static ClipPlayer Start(Behaviour a_owner, AnimationClip a_clip, AnimationState a_state, System.Func<ClipPlayer> a_current)
        {
            var player = new ClipPlayer(a_owner, a_clip, a_state, a_current);
            if (a_clip.events.Length > 0) Engine.clipPlayers.Add(player);
            return player;
        }

        bool Live => current() == this && !owner.destroyed && owner.enabled && owner.gameObject != null && owner.gameObject.IsLive;

        /// <summary>False once it has ended.</summary>
        internal bool Step()
        {
            if (!Live) return false;
            float t = (float)(Engine.time - start);
            if (state != null && state.time > t) t = state.time;
            foreach (AnimationEvent e in clip.events)
            {
                if (e.time <= last || e.time > t) continue;
                owner.gameObject.SendMessage(e.functionName);
                if (!Live) return false;
            }
            last = t;
            return t < clip.length;
        }
    }

    public class Animation : Behaviour
    {
        string current;
        bool playing;
        double startTime;
        int startFrame;
        float length;

        AnimationState state;
        ClipPlayer player;

        public AnimationClip clip { get; set; }
        /// <summary>When set, the default clip plays each time the object becomes active.</summary>
        public bool playAutomatically { get; set; } = true;
        /// <summary>The state of the clip of that name (only the default clip is known), else null.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (clip == null || clip.name != name) return null;
                if (state == null || state.clip != clip || state.owner != this) state = new AnimationState { clip = clip, owner = this };
                return state;
            }
        }
        public bool isPlaying => playing && (Time.frameCount <= startFrame || Engine.time - startTime < length);

        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            current = animation;
            playing = true;
            length = clip != null && clip.name == animation ? clip.length : 0f;
            if (this[animation] != null) state.time = 0f;
            Rewind();
            player = this[animation] != null ? ClipPlayer.Start(this, clip, state, () => player) : null;
            return true;
        }
        public void Rewind() { startTime = Engine.time; startFrame = Engine.frameCount; }
        public void Stop() { playing = false; player = null; }
        internal void Activated() { if (playAutomatically && clip != null) Play(); }
    }

    public sealed class AnimationState
    {
        internal AnimationClip clip;
        internal Animation owner;
        public string name => clip.name;
        public float length => clip.length;
        public float time { get; set; }
    }

    /// <summary>The controller asset: here only its clips, each played by the trigger of its name.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        ClipPlayer player;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetTrigger(string name)
        {
            AnimationClip clip = runtimeAnimatorController == null ? null : System.Array.Find(runtimeAnimatorController.animationClips, c => c.name == name);
            if (clip != null) player = ClipPlayer.Start(this, clip, null, () => player);
        }
        public void ResetTrigger(string name) { }
    }

    // ---- audio ----
    public class AudioSource : Behaviour
    {
        bool playing;
        int startFrame;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        /// <summary>No clip data: a sound plays for the frame it starts in.</summary>
        public bool isPlaying => playing && Time.frameCount <= startFrame;
        public void Play() { playing = true; startFrame = Engine.frameCount; }
        public void Stop() => playing = false;
    }

    // ---- camera, light, rendering ----
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The first enabled live Camera tagged MainCamera, else the first enabled live Camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.objects.ToArray())
                {
                    if (!go.IsLive) continue;
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled && !cam.destroyed)
                        {
                            if (go.CompareTag("MainCamera")) return cam;
                            if (first == null) first = cam;
                        }
                }
                return first;
            }
        }

        // Orthographic mapping, camera looking along its forward axis.
        float HalfWidth => orthographicSize * pixelWidth / Mathf.Max(1, pixelHeight);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var local = new Vector3((v.x - 0.5f) * 2f * HalfWidth, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (2f * HalfWidth) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
    }

    public class Material : Object
    {
        internal Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }
    public class TrailRenderer : Renderer { }
    public class GUIText : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) { parameters.TryGetValue(name, out value); return true; }
    }
}
