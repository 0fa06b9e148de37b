// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's "== null" for destroyed
// objects, Destroy, DontDestroyOnLoad, Instantiate (a clone of a whole hierarchy) and finding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.Later(t, () => DestroyImmediate(obj));
        }
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // An object anywhere in a hierarchy keeps its whole root, while Unity applies
            // DontDestroyOnLoad only to root objects and warns for others.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject>() returns an empty
            // array here, though Unity returns the active objects.
            return Engine.objects.Where(g => g.activeInHierarchy && !g.IsAsset)
                .SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Clone(original, null);
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            // Clone has already run Awake and OnEnable through Engine.Activate, so they see the
            // original's position, while Unity places the copy before Awake.
            t.position = position;
            t.rotation = rotation;
            return o;
        }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>Copies the whole hierarchy; references inside it are pointed at the copies.</summary>
        static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map, parent);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields((Component)pair.Value, c, map);
            copy.name = src.name + "(Clone)";
            Engine.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.activeSelfValue = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform st = src.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            if (st is RectTransform r) { var gr = (RectTransform)go.transform; gr.sizeDelta = r.sizeDelta; gr.anchoredPosition = r.anchoredPosition; gr.pivot = r.pivot; }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.AddComponentRaw(c.GetType());
            }
            foreach (Transform child in st.children.ToList())
                CopyTree(child.gameObject, map, go.transform);
            return go;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal static IEnumerable<FieldInfo> SceneFields(Type t)
        {
            for (; t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void CopyFields(Component dst, Component src, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
            // Every instance field below the engine base types is copied, private ones too, where
            // Unity copies only serialized fields. Remap returns other class and dictionary values
            // unchanged, so both objects share them.
            foreach (var f in SceneFields(src.GetType()))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }
    }
}
