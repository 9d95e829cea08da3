// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and Transform (Unity is not here): objects, hierarchy, lookups, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name { get => mName; set => mName = value ?? ""; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>Like Unity: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a Transform returns here without doing anything or logging, whereas Unity
            // refuses it with a logged error.
            if (IsNull(obj) || obj is Transform) return;
            if (!Engine.PendingDestroy.Contains(obj)) Engine.PendingDestroy.Add(obj);
        }

        /// <summary>Destroys it at the end of the frame once t more seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t) => Engine.TimedDestroy.Add((obj, Time.sTime + t));

        /// <summary>Keeps the object's root (and everything under it) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go)) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T));
            return all.Length > 0 ? (T)all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T));
            var result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>Components (or GameObjects) of the type, base types included, on live active objects.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in Engine.Objects.ToArray())
            {
                if (go.destroyed || !go.IsLive || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default, true);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Clone(original, parent, false, default, default, !worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, null, true, position, rotation, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Clone(original, parent, true, position, rotation, false);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool templateRoot;
        internal bool dontDestroyOnLoad;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            components.Add(mTransform);
            Engine.Objects.Add(this);
        }

        /// <summary>Stand-in only: a prefab template root. What is parented under it is part of the template:
        /// never live (no messages, not found, not unloaded); Instantiate makes live copies.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name) { templateRoot = true };

        public Transform transform => mTransform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag and CompareTag only compares strings, whereas Unity
        /// rejects a tag not defined in its tag list with an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);
        /// <summary>Live: not destroyed and not part of a prefab template.</summary>
        internal bool IsLive => !destroyed && !mTransform.root.gameObject.templateRoot;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() => (T)(object)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (mTransform.GetType() != type) ReplaceTransform((Transform)Activator.CreateInstance(type, true));
                return mTransform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) Engine.Sync(b);
            return c;
        }

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) { b.order = ++Engine.Sequence; Engine.Behaviours.Add(b); }
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = mTransform;
            t.mGameObject = this;
            t.lp = old.lp; t.lr = old.lr; t.ls = old.ls;
            t.mParent = old.mParent;
            if (old.mParent != null) old.mParent.children[old.mParent.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (var child in t.children) child.mParent = t;
            components[components.IndexOf(old)] = t;
            mTransform = t;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (var c in go.components) if (c is T t) list.Add(t);
            foreach (var child in go.mTransform.children.ToArray())
                if (includeInactive || child.gameObject.activeSelfFlag) Collect(child.gameObject, includeInactive, list);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject?.transform;
        public override string name { get => mGameObject != null ? mGameObject.name : base.name; set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }
        public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
        public bool CompareTag(string tag) => mGameObject.tag == tag;
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => mGameObject.GetComponent(type);
        public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => mGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => mGameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get => mEnabled;
            set { if (mEnabled == value) return; mEnabled = value; if (this is MonoBehaviour b) Engine.Sync(b); }
        }
        public bool isActiveAndEnabled => mEnabled && mGameObject != null && mGameObject.activeInHierarchy;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.normalized; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => mParent == null ? lp : mParent.TransformPoint(lp);
            set => lp = mParent == null ? value : mParent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => mParent == null ? lr : mParent.rotation * lr;
            set => lr = (mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value).normalized;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => mParent == null ? ls : Vector3.Scale(mParent.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = lp + lr * Vector3.Scale(ls, p);
            return mParent == null ? q : mParent.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 q = mParent == null ? world : mParent.InverseTransformPoint(world);
            Vector3 v = Quaternion.Inverse(lr) * (q - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => lr = (lr * Quaternion.Euler(eulers)).normalized;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

        public Transform parent { get => mParent; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform other) { for (Transform t = this; t != null; t = t.mParent) if (t == other) return true; return false; }

        public void SetParent(Transform parent) => SetParent(parent, true);
        /// <summary>Moves this object under parent (null: a root). Moving it under a prefab template makes it part of the template.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, mParent)) return;
            if (parent != null && parent.IsChildOf(this)) { Debug.LogError("SetParent: a transform cannot be parented under its own child"); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = mParent == null ? Vector3.one : mParent.lossyScale;
                ls = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            Engine.SyncTree(mGameObject);
        }
        internal void SetParentRaw(Transform parent)
        {
            mParent?.children.Remove(this);
            mParent = parent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// anchoredPosition is only the x and y of localPosition here, with anchors and pivot
        /// ignored and sizeDelta never affecting placement, whereas Unity measures it from the
        /// anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    /// <summary>Instantiate: copies a GameObject hierarchy and its components the way Unity's serializer would.</summary>
    static class Cloner
    {
        const int MaxDepth = 10;
        static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool keepLocal)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An Object with no GameObject gets only a memberwise (shallow) copy, so arrays,
                // lists and other reference fields stay shared with the original, whereas Unity
                // copies such an object's serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.Suspend++;
            try
            {
                root = CopyTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component from && !(from is Transform)) CopyComponent(from, (Component)pair.Value, map);
                Transform t = root.transform, s = src.transform;
                bool local = keepLocal && parent != null;
                if (local) { t.lp = s.lp; t.lr = s.lr; t.ls = s.ls; t.SetParentRaw(parent); }
                else
                {
                    t.lp = s.position; t.lr = s.rotation; t.ls = s.lossyScale;
                    if (parent != null) t.SetParent(parent, true);
                }
                if (setPose) { t.position = pos; t.rotation = rot; }
            }
            finally { Engine.Suspend--; }
            Engine.SyncTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, hideFlags = src.hideFlags };
            go.activeSelfFlag = src.activeSelfFlag;
            Transform st = src.transform;
            if (st.GetType() != typeof(Transform)) go.ReplaceTransform((Transform)Activator.CreateInstance(st.GetType(), true));
            Transform t = go.transform;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            map[src] = go; map[st] = t;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in st.children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParentRaw(t);
            return go;
        }

        static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                 && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
                CopyFields(type, from, to, map, type.Assembly == typeof(Object).Assembly, 0);
        }

        /// <summary>Copies the fields Unity would serialize: public or [SerializeField] (every data field for the engine's own types).</summary>
        static void CopyFields(Type type, object from, object to, Dictionary<object, object> map, bool allFields, int depth)
        {
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!allFields && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                object v = CopyValue(f.GetValue(from), map, depth);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var mapped) ? mapped : uo;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (depth >= MaxDepth) return Skip;
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) { var e = CopyValue(item, map, depth + 1); n.Add(e == Skip ? null : e); }
                return n;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            // [Serializable] classes and structs of the game (not the base library's) are copied field by field.
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType)
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                bool all = t.Assembly == typeof(Object).Assembly;
                for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                    CopyFields(bt, v, n, map, all, depth + 1);
                return n;
            }
            return Skip;
        }
    }
}
