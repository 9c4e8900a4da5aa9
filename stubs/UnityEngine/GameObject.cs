// Stand-in for Unity's UnityEngine GameObject, Component, Behaviour and MonoBehaviour (components, tags, activation, SendMessage, coroutine/Invoke API).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's GameObject, Component, Behaviour and MonoBehaviour on top of a shared
    /// Engine class. Each new object adds itself to Engine.objects and gets its own Transform as
    /// its first component. Component lookups skip components that are marked destroyed. Activation
    /// changes, SendMessage, the MonoBehaviour enable callbacks, coroutines and Invoke are all
    /// handed on to Engine.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;
        internal bool activeSelfRaw = true;
        internal bool isAsset, dontDestroy;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any int is stored as the layer here, whereas Unity accepts only layers 0 to 31 and logs
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and null is turned into Untagged, whereas Unity
        /// throws for a tag that is not defined in its tag list.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        public bool CompareTag(string tag) => tagValue == tag;

        public bool activeSelf => activeSelfRaw;
        public bool activeInHierarchy => activeSelfRaw && (tr.parentRaw == null || tr.parentRaw.gameObject.activeInHierarchy);
        internal bool InScene => !tr.root.gameObject.isAsset;
        // Live = part of the running scene: gets callbacks, is found by Find/FindObjectsOfType.
        internal bool IsLive => !destroyed && activeInHierarchy && InScene;

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            bool was = IsLive;
            activeSelfRaw = value;
            bool now = IsLive;
            if (was != now) { if (now) Engine.Activate(this); else Engine.Deactivate(this); }
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && IsLive) Engine.AwakeAndEnable(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        /// <summary>Depth first: the object itself whatever its active state, then the children not deactivated themselves.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in tr.children.ToArray())
            {
                T found = child.gameObject.activeSelf ? child.gameObject.GetComponentInChildren<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive, false);
            return list.ToArray();
        }
        bool CollectInChildren<T>(List<T> list, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return false;
            foreach (Component c in components)
                if (!c.destroyed && c is T t) { list.Add(t); if (firstOnly) return true; }
            foreach (Transform child in tr.children.ToArray())
                if (child.gameObject.CollectInChildren(list, includeInactive, firstOnly)) return true;
            return false;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentRaw)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            for (Transform t = tr; t != null; t = t.parentRaw)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);

        void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool found = Engine.SendMessage(this, methodName, value, hasValue);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }


        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.IsLive || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.tr;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.gameObject.name == parts[i]; i--) t = t.parentRaw;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.IsLive && go.tagValue == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name
        {
            get => go != null ? go.name : base.name;
            set { if (go != null) go.name = value; else base.name = value; }
        }
        public bool CompareTag(string tag) => go.CompareTag(tag);

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => go.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool enabledRaw = true;
        public bool enabled
        {
            get => enabledRaw;
            set { if (enabledRaw == value) return; enabledRaw = value; OnEnabledChanged(); }
        }
        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void ResetEngineState() { awoken = false; started = false; coroutines = new List<Coroutine>(); }

        internal override void OnEnabledChanged()
        {
            if (go == null || !go.IsLive || !awoken) return;
            var info = Engine.InfoOf(GetType());
            Engine.Call(this, enabled ? info.OnEnable : info.OnDisable);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Engine.CallByName(this, methodName, value, value != null) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method.Name == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
