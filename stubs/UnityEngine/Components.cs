// Stand-in for Unity's UnityEngine built-in components and physics: they hold their values (a playing animation clip sends its events); Physics2D answers ray and circle queries from the scene's 2D box colliders and, each fixed step, moves non-kinematic bodies by velocity and gravity until they meet a solid collider and raises the trigger and collision-enter callbacks; a body stopped on a collider loses sideways speed to the default material's friction (no joints, bounce or rotation).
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

    /// <summary>
    /// 2D physics over the live, enabled Collider2D of the scene, as axis-aligned boxes (world bounds
    /// from transform, offset and size): ray and circle queries (triggers included), and each fixed
    /// step the non-kinematic bodies' motion and the trigger and collision callbacks.
    /// </summary>
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        const float Touching = 0.01f;
        // The default material's friction, met by a body stopped on a collider below or above it.
        const float Friction = 0.4f;
        /// <summary>The project's 2D gravity (Unity's default until the host sets it).</summary>
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        /// <summary>Whether a ray that starts inside a collider hits it (Unity's default: true).</summary>
        public static bool queriesStartInColliders { get; set; } = true;

        // Pairs by instance ids (a destroyed object equals null).
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static (int, int, int) gathered = (-1, -1, -1);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>Every collider the ray crosses within distance, nearest first; one it starts in is hit at distance 0, if queriesStartInColliders.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !Cross(origin, dir, c.bounds, out float t, out Vector2 normal) || t > distance
                    || (t == 0f && !queriesStartInColliders)) continue;
                hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, normal = normal, distance = t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && ((Vector2)c.bounds.ClosestPoint(point) - point).sqrMagnitude <= radius * radius).ToArray();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore) ignored.Add(Pair(collider1, collider2));
            else ignored.Remove(Pair(collider1, collider2));
        }

        static (int, int) Pair(Collider2D a, Collider2D b) => a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());

        // Slab test: the entry distance along dir (0 from inside) and the face's normal.
        static bool Cross(Vector2 o, Vector2 dir, Bounds b, out float t, out Vector2 normal)
        {
            float near = 0f, far = float.PositiveInfinity;
            normal = -dir;
            t = 0f;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(da) < 1e-7f)
                {
                    if (oa <= lo || oa >= hi) return false; // along a face is no hit
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (Mathf.Min(t1, t2) > near)
                {
                    near = Mathf.Min(t1, t2);
                    normal = axis == 0 ? new Vector2(-Sign(da), 0f) : new Vector2(0f, -Sign(da));
                }
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }

        // The scene's colliders and bodies, gathered again each fixed step, each frame and when objects are added.
        static List<Collider2D> Live()
        {
            var key = (Engine.frameCount, Engine.fixedStepCount, Engine.objects.Count);
            if (key != gathered)
            {
                gathered = key;
                colliders.Clear();
                bodies.Clear();
                foreach (GameObject go in Engine.objects)
                    if (go.IsLive)
                        foreach (Component c in go.components)
                        {
                            if (c is Collider2D col) colliders.Add(col);
                            else if (c is Rigidbody2D body) bodies.Add(body);
                        }
            }
            return colliders.FindAll(c => c.enabled && !c.destroyed && c.go.activeInHierarchy);
        }

        static float Sign(float f) => f >= 0f ? 1f : -1f;
        static bool Dynamic(Rigidbody2D body) => body != null && !body.isKinematic;
        static bool Touch(Bounds a, Bounds b) =>
            a.min.x <= b.max.x + Touching && b.min.x <= a.max.x + Touching && a.min.y <= b.max.y + Touching && b.min.y <= a.max.y + Touching;

        /// <summary>
        /// The fixed step: bodies move, then contacts that begin, go on and end are reported: a trigger
        /// and a solid collider, or two solid ones of which one is on a non-kinematic body, touching,
        /// at least one with a body, not of the same body.
        /// </summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> live = Live();
            var attached = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in live) attached[c] = c.GetComponentInParent<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
                if (!body.destroyed && !body.isKinematic && body.go.activeInHierarchy) Move(body, dt, live, attached);

            live.Sort((a, b) => a.bounds.min.x.CompareTo(b.bounds.min.x));
            Bounds[] boxes = live.ConvertAll(c => c.bounds).ToArray();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count && boxes[j].min.x <= boxes[i].max.x + Touching; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = attached[a], rb = attached[b];
                    if ((ra == null && rb == null) || ra == rb || (a.isTrigger && b.isTrigger) || !Touch(boxes[i], boxes[j]) || ignored.Contains(Pair(a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger || Dynamic(ra) || Dynamic(rb)) now[Pair(a, b)] = (a, b, trigger);
                }
            var before = contacts;
            contacts = now;
            foreach (var contact in now)
            {
                bool began = !before.ContainsKey(contact.Key);
                if (contact.Value.trigger) Both(contact.Value, began ? "OnTriggerEnter2D" : "OnTriggerStay2D", attached);
                else if (began) Both(contact.Value, "OnCollisionEnter2D", attached);
            }
            foreach (var contact in before)
                if (contact.Value.trigger && !now.ContainsKey(contact.Key)) Both(contact.Value, "OnTriggerExit2D", attached);
        }

        // Along x, then y: the body's solid colliders stop at the first solid collider of another object ahead.
        static void Move(Rigidbody2D body, float dt, List<Collider2D> live, Dictionary<Collider2D, Rigidbody2D> attached)
        {
            body.velocity += gravity * body.gravityScale * dt;
            List<Collider2D> own = live.FindAll(c => !c.isTrigger && attached[c] == body);
            List<Collider2D> solid = live.FindAll(c => !c.isTrigger && attached[c] != body && !own.Exists(o => ignored.Contains(Pair(o, c))));
            Vector2 step = body.velocity * dt;
            for (int axis = 0; axis < 2; axis++)
            {
                float travel = axis == 0 ? step.x : step.y, allowed = Mathf.Abs(travel);
                if (travel == 0f) continue;
                bool stopped = false;
                foreach (Collider2D o in own)
                {
                    Bounds ob = o.bounds;
                    foreach (Collider2D s in solid)
                    {
                        Bounds sb = s.bounds;
                        bool side = axis == 0 ? ob.min.y < sb.max.y && sb.min.y < ob.max.y : ob.min.x < sb.max.x && sb.min.x < ob.max.x;
                        float gap = axis == 0 ? (travel > 0 ? sb.min.x - ob.max.x : ob.min.x - sb.max.x) : (travel > 0 ? sb.min.y - ob.max.y : ob.min.y - sb.max.y);
                        if (side && gap >= -Touching && gap < allowed) { allowed = Mathf.Max(0f, gap); stopped = true; }
                    }
                }
                float moved = Sign(travel) * allowed;
                body.transform.position += axis == 0 ? new Vector3(moved, 0f, 0f) : new Vector3(0f, moved, 0f);
                // The stop's impulse bounds the friction's: a landing takes much of the sideways speed, resting takes gravity's share each step.
                float friction = Friction * Mathf.Abs(body.velocity.y);
                if (stopped) body.velocity = axis == 0 ? new Vector2(0f, body.velocity.y) : new Vector2(body.velocity.x - Mathf.Clamp(body.velocity.x, -friction, friction), 0f);
            }
        }

        // To each collider's object and its body's object: the other collider, or the collision with it.
        static void Both((Collider2D a, Collider2D b, bool trigger) pair, string message, Dictionary<Collider2D, Rigidbody2D> attached)
        {
            Send(pair.a, pair.b, message, attached);
            Send(pair.b, pair.a, message, attached);
        }

        static void Send(Collider2D self, Collider2D other, string message, Dictionary<Collider2D, Rigidbody2D> attached)
        {
            object arg = other;
            if (message == "OnCollisionEnter2D")
            {
                Bounds a = self.bounds, b = other.bounds;
                float dx = Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x), dy = Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y);
                Vector2 normal = dx < dy ? new Vector2(Sign(a.center.x - b.center.x), 0f) : new Vector2(0f, Sign(a.center.y - b.center.y));
                var point = new Vector2((Mathf.Max(a.min.x, b.min.x) + Mathf.Min(a.max.x, b.max.x)) / 2f, (Mathf.Max(a.min.y, b.min.y) + Mathf.Min(a.max.y, b.max.y)) / 2f);
                attached.TryGetValue(other, out Rigidbody2D otherBody);
                arg = new Collision2D { gameObject = otherBody != null ? otherBody.gameObject : other.gameObject, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
            }
            attached.TryGetValue(self, out Rigidbody2D body);
            foreach (GameObject go in body != null && body.gameObject != self.gameObject ? new[] { self.gameObject, body.gameObject } : new[] { self.gameObject })
            {
                if (!go.IsLive) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    System.Reflection.MethodInfo m = System.Array.Find(Engine.MethodsNamed(mb.GetType(), message), x => x.GetParameters().Length == 0 || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
                    if (m != null) Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
                }
            }
        }

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
            queriesStartInColliders = true;
            ignored.Clear();
            contacts.Clear();
            gathered = (-1, -1, -1);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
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

    // Collision data: Physics2D builds the 2D one for OnCollisionEnter2D; settable so a host can build one.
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
