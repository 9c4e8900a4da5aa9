// Stand-in for Unity's UnityEngine.Object: null-equality of destroyed objects, Instantiate (hierarchy clone with reference remapping), Destroy, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;

        internal void ResetIdentity() { id = ++nextId; destroyed = false; }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // An object with no GameObject is copied field by field here, so private and
                // [NonSerialized] fields keep their values in the copy, whereas Unity builds the
                // copy through serialization and leaves the fields it does not serialize at their
                // defaults.
                Object copy = (Object)original.MemberwiseClone();
                copy.ResetIdentity();
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                RemapFields(copy, map, 0);
                return copy;
            }
            Transform src = srcGo.transform;
            GameObject root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            root.transform.localScale = src.localScale;
            root.transform.position = position ?? src.position;
            root.transform.rotation = rotation ?? src.rotation;
            foreach (object clone in new List<object>(map.Values))
                if (clone is Component c && !(c is Transform)) RemapFields(c, map, 0);
            if (root.IsLive) Engine.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.activeSelfRaw = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component comp in src.components)
            {
                if (comp is Transform) continue;
                // Each component is likewise copied with every field, private and non-serialized
                // ones included, whereas Unity's Instantiate carries over only the fields it
                // serializes.
                var c = (Component)comp.MemberwiseClone();
                c.ResetIdentity();
                c.go = go;
                if (c is MonoBehaviour mb) mb.ResetEngineState();
                go.components.Add(c);
                map[comp] = c;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.AttachRaw(go.transform);
            return go;
        }

        // Fields of a clone that point inside the cloned hierarchy are pointed at the clones; arrays and lists are
        // copied (Unity copies serialized containers), [Serializable] plain classes are deep-copied, delegates dropped.
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Func<object, object> memberwiseClone = (Func<object, object>)Delegate.CreateDelegate(
            typeof(Func<object, object>), typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic));

        static FieldInfo[] FieldsOf(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(Object) && c != typeof(Component)
                 && c != typeof(Behaviour) && c != typeof(MonoBehaviour); c = c.BaseType)
                foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        static void RemapFields(object target, Dictionary<object, object> map, int depth)
        {
            foreach (var f in FieldsOf(target.GetType()))
            {
                object v = f.GetValue(target);
                if (v == null) continue;
                object nv = Remap(v, map, depth);
                if (!ReferenceEquals(nv, v)) f.SetValue(target, nv);
            }
        }

        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string) return v;
            if (v is Object) return map.TryGetValue(v, out var c) ? c : v;
            if (v is Delegate) return null;
            if (depth > 8) return v;
            if (map.TryGetValue(v, out var done)) return done;
            Type t = v.GetType();
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                map[v] = copy;
                if (!t.GetElementType().IsValueType && copy.Rank == 1)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var copy = (IList)Activator.CreateInstance(t, src.Count);
                map[v] = copy;
                foreach (object item in src) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
            {
                // Other generic collections (Dictionary, HashSet...) are copied, keeping their comparer, so clones do not share them.
                object comparer = t.GetProperty("Comparer")?.GetValue(v);
                ConstructorInfo best = null;
                foreach (ConstructorInfo ctor in t.GetConstructors())
                {
                    var ps = ctor.GetParameters();
                    if (ps.Length == 0 || ps.Length > 2 || !ps[0].ParameterType.IsInterface || !ps[0].ParameterType.IsAssignableFrom(t)) continue;
                    if (ps.Length == 2 && comparer != null && ps[1].ParameterType.IsInstanceOfType(comparer)) { best = ctor; break; }
                    if (ps.Length == 1 && best == null) best = ctor;
                }
                if (best != null)
                {
                    object copy = best.Invoke(best.GetParameters().Length == 2 ? new[] { v, comparer } : new[] { v });
                    map[v] = copy;
                    return copy;
                }
                return v;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object copy = memberwiseClone(v);
                map[v] = copy;
                RemapFields(copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.pendingDestroys.Add((obj, Engine.time + Math.Max(0f, t)));
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any GameObject is flagged here, a child as well as a root, whereas Unity applies
            // DontDestroyOnLoad only to root GameObjects and logs a warning for the others.
            if (go != null) go.dontDestroy = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type)
        {
            var all = FindAll(type, true);
            return all.Count > 0 ? all[0] : null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type)
        {
            var all = FindAll(type, false);
            Object[] result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, all.Count) : new Object[all.Count];
            all.CopyTo(result);
            return result;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        static List<Object> FindAll(Type type, bool firstOnly)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.IsLive) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
                if (firstOnly && list.Count > 0) break;
            }
            return list;
        }
    }
}
